/*
 * Switches the scene to a dark ambient light and hides the skybox object when one is assigned.
 */
using UnityEngine;

[System.Serializable]
public class ENV_CTRL : MonoBehaviour 
{
	public GameObject waterPlane;
	public GameObject waterPlaneNight;
	public GameObject skyBox;
	
	
	public void lightOff (){
		var darkness = new Color (0, 0.04f, 0.08f,1);
		RenderSettings.ambientLight = darkness;
		if (skyBox)
			skyBox.active = false;
	}
	
	
	public void changeFogColor (Vector3 fColor){
	}
}
