/*
 * Logs the object's name and the current game time each time it is enabled.
 */
using UnityEngine;

[System.Serializable]
public class enableTest : MonoBehaviour
{

    public new void OnEnable()
    {
        print(gameObject.name + " - " + Time.time);
    }
}
