using UnityEngine;
[System.Serializable]

//This class will forward events to parent
public class eventForwarder : MonoBehaviour
{
	
    /// <summary>
    /// SendMessageUpwards calls funcName on this object and its ancestors.
    /// </summary>
    public virtual void forwardEvent(string funcName)
    {
		gameObject.SendMessageUpwards(funcName); 
    }
    
}
