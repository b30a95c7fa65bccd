/*
 * Gives the object an empty collision callback, so collisions do nothing here.
 */
using UnityEngine;

[System.Serializable]
public class destroyAble : MonoBehaviour
{
    public new void OnCollisionEnter(Collision collision)
    {
    }
}
