/*
 * Counts frame time while running: startTimer zeroes and starts it, and stopTimer freezes the
 * value that getTime keeps returning.
 */
using UnityEngine;


[System.Serializable]
public class Timer : MonoBehaviour 
{
	private float timer;
	private bool timerActive;
	
	
	public void Update (){
		var active = true;
		if (timerActive == active)
			timer = timer + Time.deltaTime;
	}
	
	public void startTimer (){
		timer = 0;
		timerActive = true;
	}
	
	public void stopTimer (){
		timerActive = false;
	}
	
	public float getTime (){
		return timer;
	}
}
