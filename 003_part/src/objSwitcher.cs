/*
 * Flips waterPlanes between active and inactive on every frame.
 */
using UnityEngine;

[System.Serializable]
public class objSwitcher : MonoBehaviour
{
    public GameObject waterPlanes;



    public new void Update()
    {
        if (waterPlanes.active == true)
            waterPlanes.active = false;
        else
            waterPlanes.active = true;
    }
}
