/*
 * Lets a GameObject register itself, or another assigned object, in a static name-to-object
 * registry during Awake, so that other code can fetch it by name through ObjectManager.
 * Registration happens only when a name is set. A second registration under the same name logs a
 * warning and replaces the earlier object, so the last one to wake wins.
 */
using UnityEngine;

public class ObjectData : MonoBehaviour 
{
    public GameObject registerObject = null;
    public string registerObjectByName;

    public void Awake()
    {
        DiagnosticManager.AwakeBegin(this);

        if (registerObjectByName != string.Empty)
        {
            if (registerObject == null)
                registerObject = this.gameObject;
            
            ObjectManager.addObject(registerObjectByName, registerObject);
        }

        DiagnosticManager.AwakeEnd(this);
    }
}


public static class ObjectManager
{
    private static System.Collections.Generic.Dictionary<string, object> objects = new System.Collections.Generic.Dictionary<string, object>();

    public static void addObject(string objectName, object obj)
    {
        if (objects.ContainsKey(objectName) == false)
        {
            objects.Add(objectName, obj);
        }
        else
        {
            pririTo.DebugManager.LogWarning("ObjectManager", "The Object '" + objectName + "' has been registered already!");
            objects[objectName] = obj;
        }
    }

    public static object getObject(string objectName)
    {
        if (objects.ContainsKey(objectName))
            return objects[objectName];

        return null;
    }

    public static GameObject getGameObject(string objectName)
    {
        // Returns null both for unknown names and for entries that are not GameObjects, because of
        // the as cast.
        if (objects.ContainsKey(objectName))
            return objects[objectName] as GameObject;

        return null;
    }
}
