/*
 * Shows tilt x and a scaled upward y each frame.
 */
using UnityEngine;

[System.Serializable]
public class accelTest : MonoBehaviour
{
	public GUIText xText;
	public GUIText yText;
	public GUIText devOrient;

	public void Update ()
	{
		xText.text = "x: "+Input.acceleration.x;

		float up = - Input.acceleration.y;
		// Boosts up as the device tilts sideways: x=0.5 gives 1+1²/4=1.25.
		float upMultiplyer = 1.0f + Mathf.Pow(Mathf.Abs(Input.acceleration.x)*2, 2)/4;
		
		up*=upMultiplyer;

	    yText.text = "y: "+up;
	}
}
