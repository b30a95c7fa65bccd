/*
 * Keeps a GUITexture button centred over a 3D target on screen each frame. When the HUD reports a
 * touch on it, it deactivates itself and sends callFunction to this object and its parents. Start
 * relies on an object tagged globals.
 */
using UnityEngine;

[System.Serializable]
public class dynHudElement : MonoBehaviour {

	private globals global;
	private Camera mCamera;
	
	public Transform target; // target to follow in 3D space
	public float guiWidth;
	public float guiHeight;
	public string callFunction;
	
	public void Start (){
		GameObject glob = GameObject.FindWithTag ("globals");
		global = (globals) glob.GetComponent ("globals");
		mCamera = global.mCamera.gameObject.camera;
	}
	
	public virtual void hideHudElement(){
		gameObject.active = false;
	}
	
	public virtual void LateUpdate (){	
		Vector3 targetPos = mCamera.WorldToScreenPoint(target.position);
		// A zero scale lets the pixel inset alone set the on-screen size and position.
		transform.position = new Vector3 (0f,0f,1f);
		transform.localScale = Vector3.zero;
		guiTexture.pixelInset = new Rect(targetPos.x-guiWidth/2 , targetPos.y-guiHeight/2 , guiWidth , guiHeight);
		
		if (global.gHud.getButtonTouch (guiTexture.pixelInset, false)){
			hideHudElement();
			SendMessageUpwards(callFunction);
		}
	}
}
