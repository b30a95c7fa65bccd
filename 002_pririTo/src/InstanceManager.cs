/*
 * For each point in instPoints, creates a copy of a randomly picked prefab as that point's child
 * at local position zero; with a single prefab, that one is always used.
 */
using UnityEngine;
using pririTo;

public class InstanceManager : MonoBehaviour
{
	public bool onStart;
	public GameObject[] gameObjects;
	public Transform[] instPoints;
	
	// Use this for initialization
	void Start ()
	{
		DiagnosticManager.StartBegin(this);
		if(onStart)instantiate();
		DiagnosticManager.StartEnd(this) ;
	}
	
	public void instantiate()
	{
		foreach(Transform gameObjectTrans in instPoints)
		{
			int val = 0;
			
			if(gameObjects.Length > 1)
			{
				val = UnityEngine.Random.Range(0, gameObjects.Length);
			}
			GameObject go = GameObject.Instantiate(gameObjects[val]) as GameObject;
			go.transform.parent = gameObjectTrans;
			go.transform.localPosition = Vector3.zero;
		}
	}
}
