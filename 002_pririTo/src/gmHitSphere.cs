/*
 * Turns a tap on a level object into messages to the target objects. Update reads the mouse on
 * every platform except iPhone and the first touch on iPhone. It acts only while activated and
 * while the point lies inside ignoreTouchRect. On press it raycasts against the levels and
 * remembers the hit. On release it raycasts again and sends levelClicked when both hits are the
 * same activated level, or levelDeClicked when either ray missed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class gmHitSphere : MonoBehaviour {
	public GameObject[] targets;
	public GameObject[] levels;
	public Rect ignoreTouchRect;
	int levelID;

	bool activated = false;
	
	Vector2 screenPos = Vector2.zero;
	
	bool winOpen = false;
	bool touch = false;
	bool firstTouch = false;

	// das geklicke fuer den active level
	bool touchReleased = false;

	Vector3 newCamPosTmp;
	
	Vector2 lastScreenPos = Vector2.zero;
	bool autoActivate = true;
	
	GameObject lastLevel = null;
	GameObject currentLevel = null;
	
	IEnumerator Start() {
		DiagnosticManager.StartBegin(this);
		firstTouch = true;

		// Converts the rect from screen fractions to pixels once; for example x = 0.1 on a
		// 1024-pixel-wide screen becomes 102.
		ignoreTouchRect.x = Mathf.Round(Screen.width * ignoreTouchRect.x);
		ignoreTouchRect.y = Mathf.Round(Screen.height * ignoreTouchRect.y);
		ignoreTouchRect.width = Mathf.Round(Screen.width * ignoreTouchRect.width);
		ignoreTouchRect.height = Mathf.Round(Screen.height * ignoreTouchRect.height);
		
		// Auto-activation waits half a second, and a Deactivate call during that time cancels it.
		yield return new WaitForSeconds(0.500f);
		
		if(autoActivate){
			Activate();
		}
		
		DiagnosticManager.StartEnd(this);
	}
	
	public void Activate(){
		activated = true;
		firstTouch = true;
		touchReleased=false;
	}
	
	public void Deactivate(){
		autoActivate = false;
		activated = false;
	}
	
	void targetHit(){
		// currentLevel must carry gmLevelDetails; a level without activated set sends nothing.
		gmLevelDetails ldet = currentLevel.GetComponent<gmLevelDetails>();
		if (ldet.activated) {
			foreach(GameObject tar in targets) {
					tar.SendMessage("levelClicked",currentLevel,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void targetHitNot(){
		foreach(GameObject tar in targets) {
				tar.SendMessage("levelDeClicked",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	GameObject castRay(Vector2 screenPos){
		Vector3 ScreenPosition = new Vector3(screenPos.x, screenPos.y, 0);
		Ray ray = Camera.mainCamera.ScreenPointToRay(ScreenPosition);		
		
		RaycastHit hit;
		foreach(GameObject lvl in levels) {
			// Returns the first level in array order whose collider the ray hits within 50000
			// units, which is not necessarily the nearest.
			if(lvl.collider.Raycast(ray, out hit, 50000f)){
				return lvl;
			}
		}
		
		return null;
	}
	

	// Update is called once per frame
	void Update () {
		if(!activated){
			return;
		}
		
		// UNITY EDITOR _____________________
		if(Application.platform != RuntimePlatform.IPhonePlayer){
			if(Input.GetMouseButton(0)){
				touch = true;
				screenPos = (Vector2)Input.mousePosition;
			} else {
				touch = false;
			}
		// IPHONE ___________________________
		} else {
			if(Input.touchCount>0){
				touch = true;
				screenPos = Input.touches[0].position;
			} else {
				touch = false;
			}
		}
		

		if(ignoreTouchRect.Contains(screenPos)){
			if(touch){
				if(firstTouch){
					lastLevel = null;
					currentLevel = null;
					
					lastLevel = castRay(screenPos);
					touchReleased = true;
					firstTouch = false;
				}
			} else {
				if (touchReleased ) {
					currentLevel = castRay(screenPos);
					// When both rays hit but on different levels, neither message is sent.
					if (currentLevel && lastLevel) {
						if (currentLevel.GetInstanceID() == lastLevel.GetInstanceID()) {
							targetHit();
						}
					} else {
						targetHitNot();
					}
					firstTouch = true;
					touchReleased = false;
				}
			}
		}
	}
}
