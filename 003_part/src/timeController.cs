/*
 * Slows game time to 0.75 for bullet time and restores normal speed after a set duration.
 */
using UnityEngine;

[System.Serializable]
public class timeController : MonoBehaviour 
{
	private globals global;
	
	private float bTime;
	private float bTimer;
	private bool bTimeActive;
	
	
	
	public void Start ()
	{
		GameObject g1Obj = GameObject.FindWithTag("globals");
		global = (globals)g1Obj.GetComponent("globals");
		
		bTimeActive = false;
	}
	
	
	
	public void slowMotionOn (){
		Time.timeScale = .75f;
	}
	
	
	
	public void slowMotionOff (){
		Time.timeScale = 1.0f;
	}
	
	
	
	/// <summary>
	/// Calling this again during bullet time restarts the count from zero with the new duration.
	/// </summary>
	public void startBulletTime (float t){
		bTimeActive = true;
		bTime = t;
		bTimer = 0;
		
		slowMotionOn();
	}



	public void Update (){
		var active = true;
		if (bTimeActive == active)
		{
			// Time.deltaTime is scaled by timeScale, so 3 seconds of bullet time last about 4 real
			// seconds at 0.75.
			bTimer = bTimer + Time.deltaTime;
			if (bTimer >= bTime)
			{
				bTime = 0;
				bTimeActive = false;
				slowMotionOff();
			}
		}
	}
	
	
	
}
