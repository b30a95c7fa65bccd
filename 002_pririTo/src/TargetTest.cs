/*
 * Start calls LoadObject on four of the five Reference-tagged fields, each tagged with a target
 * type, then logs the value of all five.
 */
using UnityEngine;
using pririTo;

public class TargetTest : MonoBehaviour {
	
	[Reference(typeof(GameObject))]
	public SmartGameObject target;
	[Reference(typeof(GameObject))]
	public SmartGameObject target2;
	[Reference(typeof(GameObject))]
	public SmartComponent comp;
	[Reference(typeof(MonoBehaviour))]
	public SmartComponent comp2;
	[Reference(typeof(Component))]
	public SmartComponent comp3;
	
	private void Start() {
		target2.LoadObject();
		comp.LoadObject();
		comp2.LoadObject();
		comp3.LoadObject();
		
		Debug.Log(target.value);
		Debug.Log(target2.value);
		Debug.Log(comp.value);
		Debug.Log(comp2.value);
		Debug.Log(comp3.value);
	}
	
}
