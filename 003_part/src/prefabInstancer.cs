/*
 * Replaces the placed instance with a fresh copy of instanceClass, parented here at this
 * transform's pose, on Awake or whenever resetObject is called again. destroyInstance broadcasts
 * "destroyObject" to this object and all its children.
 */
using UnityEngine;
using System;

[Serializable]
public class prefabInstancer : MonoBehaviour
{
	public GameObject instanceClass;
	public GameObject instance;
	private GameObject newInstance;
	
	public void Awake() {resetObject();}
	
	public void resetObject()
	{
		Destroy(instance);
		if(newInstance) Destroy(newInstance);
		
		newInstance = Instantiate(instanceClass, transform.position, transform.rotation) as GameObject;
		newInstance.transform.parent = transform;
	}
	
	public void destroyInstance()
	{
		BroadcastMessage("destroyObject");
	}
}
