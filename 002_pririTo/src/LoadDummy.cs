using UnityEngine;
using System.Collections.Generic;

public class LoadDummy : AssetString
{
    public GameObject parent;                           // parent of the new added gameObjects
    public SetRenderLayer srl;                          // script to set the render layer of the new obj and its childs
    public float scaleLongerThanHigh;
    public float scaleHighterThanLong;
    public Vector3 rotationLongerThanHigh;
    public Vector3 rotationHighterThanLong;             // defines the rotation vector when the texture is highter then wide (in rad)
    public Vector3 offsetLongerThanHigh;
    public Vector3 offsetHigherThanLong;

    /// <summary>
    /// Only objects recorded in this list are removed by deleteDummys; entries already destroyed
    /// elsewhere are skipped.
    /// </summary>
    private List<GameObject> dummys = new List<GameObject>();               // holds pointer to each added dummy


    public void setDummy()
    {
    }

    // destroys each added dummy and clears the list
    public void deleteDummys()
    {
        pririTo.DebugManager.Log(this, "deleting Dummys...");
        foreach (GameObject obj in dummys)
        {
            if (obj != null)
            {
                Destroy(obj);
            }
        }
        dummys.Clear();
    }
}
