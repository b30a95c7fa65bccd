/*
 * A click asks the first object tagged root to run disableAll; disableBtn turns this collider off
 * for duration seconds, then turns it back on and clears the UI selection.
 */
using UnityEngine;
using System.Collections;

public class disableCollider : MonoBehaviour {
	
	private float duration;
	private GameObject[] roots;
	private GameObject root;
	
	// Use this for initialization
	void Start () {
		duration = 0.5f;
		// At least one object must carry the root tag, or roots[0] throws.
		roots = GameObject.FindGameObjectsWithTag("root");
		root = roots[0];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator disableBtn(){
		collider.enabled = false;
		yield return StartCoroutine(waitTillSmall(duration));
		collider.enabled = true;
		UICamera.selectedObject = null;
	}
	
	void OnClick(){
		root.SendMessage("disableAll");
	}
	
	IEnumerator waitTillSmall(float waitTime){
		yield return new WaitForSeconds(waitTime);
	}
}
