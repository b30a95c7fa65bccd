/*
 * Pushes this object steadily along negative z toward the player's path. After a three-second
 * grace period it speeds up in proportion to its distance from the target.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class stressKiller : MonoBehaviour {
	private globals global;
	private float forwardSpeed;
	public GameObject target;
	private bool fSpeed = false;
	private Vector3 startPosition;
	
	/// <summary>
	/// Movement uses the base speed for the first three seconds and adds the distance term
	/// afterwards.
	/// </summary>
	public IEnumerator Start () {
	 	var obj = GameObject.FindWithTag ("globals");
	 	global = (globals)obj.GetComponent ("globals");
	 	forwardSpeed	= 2.7f;
	 	startPosition = transform.position;
	 	yield return new WaitForSeconds(3);
	 	fSpeed= true;
	}
	
	/// <summary>
	/// Runs only when started as a coroutine; calling it directly runs nothing, because it is an
	/// iterator.
	/// </summary>
	public IEnumerator resetObject (){
		fSpeed=false;
		transform.position = startPosition;
		yield return new WaitForSeconds(3);
		fSpeed= true;
	}
	
	public void Update(){
		// Nothing moves while either animPause or inputPause is set.
		if(global.animPause == false && global.inputPause==false){
		Vector3 v1	= target.transform.position - transform.position;
			if(fSpeed==false){
				Vector3 pos = transform.position;
				pos.z	-= forwardSpeed * Time.deltaTime;
				transform.position = pos;
			}else{
				Vector3 pos = transform.position;
				// The extra speed is a quarter of the distance to the target; at 10 units away it
				// moves 2.7 + 2.5 = 5.2 units per second.
				pos.z	-= (forwardSpeed+v1.magnitude/4) * Time.deltaTime;
				transform.position = pos;
			}
		}
	}
}
