/*
 * Swaps between a fast and a slow object group when bullet time begins or ends, detecting it from
 * a time scale of exactly 0.75.
 */
using UnityEngine;

[System.Serializable]
public class speedTrapGroup : MonoBehaviour {

	private globals global;
	public GameObject slowGroup;
	public GameObject fastGroup;
	/// <summary>
	/// Remembers the previous state so the groups swap only when bullet time starts or stops, not
	/// every step.
	/// </summary>
	private bool bulletTime;
	
	public void Start () {
		bulletTime = false;
		var obj = GameObject.FindWithTag ("globals");
	 	global 		= (globals)obj.GetComponent ("globals");
	 	fastGroup.SetActiveRecursively(true);
	 	slowGroup.SetActiveRecursively(false);
	}
	
	public void FixedUpdate(){
		bool myBool = true;
		
		
		// 0.75 is exactly representable as a float, so this matches only a time scale set to
		// exactly 0.75.
		if(Time.timeScale == 0.75f){
		 if(bulletTime == false){
		 	//strech
		 	fastGroup.SetActiveRecursively(false);
	 		slowGroup.SetActiveRecursively(true);
		 }
			bulletTime = true;
		}else{
		 if(bulletTime == myBool){
		 	//normal
		 	global.playerCtrl.releasePlayerTransform();
		 	fastGroup.SetActiveRecursively(true);
	 		slowGroup.SetActiveRecursively(false);
		 }
			bulletTime = false;
			
	 	}
	}
}
