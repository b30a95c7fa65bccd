/*
 * Switches scene cameras on and off. show and hide toggle one camera, and setCamera makes one
 * camera from cams the only enabled one.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cameraManager : MonoBehaviour {

	public Camera cam;
	public Camera[] cams;

	void Start () 
	{
DiagnosticManager.StartBegin(this);
		
		// Falls back to the camera component on this GameObject when none is assigned.
		if(cam == null && camera){
			cam = camera;
		}
		if(cam == null){
			Debug.Log("cameraManager: NO CAMERA COMPONENT FOUND!");
		}

DiagnosticManager.StartEnd(this);
	}

	public void show(){
		if(cam){
			cam.enabled = true;
		}
	}


	public void hide(){
		if(cam){
			cam.enabled = false;
		}
	}
	
	public void setCamera(int index){
		foreach(Camera c in cams){
			c.enabled = false;
		}
		// An out-of-range index throws only after every camera has already been disabled.
		cams[index].enabled = true;
		cams[index].gameObject.SendMessage("startObject", SendMessageOptions.DontRequireReceiver);
	}





}
