/*
 * Holds per-cutscene settings and a component that starts the level when it loads. When entryPoint
 * is set, Start waits briefly and then follows one of two paths. With cutscenes, it hands this
 * object to the globals tCom.startAnim and puts the camera in cinematic mode. Without them, it
 * fades the HUD in and aims the camera at the player's main rotation. Unless the game pauses on
 * start, it then either calibrates the device or hides the punch and jump buttons and, outside the
 * tutorial, broadcasts ShowBoosterMenu a second later. playCutScene starts the same cinematic path
 * for any other object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cutSceneClass
{
	public string cutSceneName = "Start";
	public bool isStartCutScene = true;
	
	public bool hideAbortButton;
	public bool abortAble = true;
	public bool calibrateIfFinished = true;
	
	public GUITexture headline;
	public GameObject activeCam;
	public float foView = 60.0f;
	public Transform lookTarget;
	public float targetDistance;
	public float targetHeight;
	public float animDuration;
	public string textId;
	
	public GameObject introObject;
	public bool playMainMusicAfterIntro;
	
	public bool deactivateIntroObjectAtTheEnd = true;
	public bool destroyIntroObjectAtTheEnd = true;
	public bool activateGameObjectsAtTheEnd = true;
	public GameObject[] deactivateGameObjects;
}



[System.Serializable]
public class animInfo : MonoBehaviour 
{
	private globals global;
	
	public bool entryPoint;
	public cutSceneClass[] cutScene;
	public float endFoView = 60.0f;
	public bool destroyTrigger;
	public bool fade;
	public bool pauseGame;
	public GameObject nextTrigger;
	public string textAfterAnim;
	
	
	public IEnumerator Start (){
		GameObject gObj = GameObject.FindWithTag("globals");
		global = (globals)gObj.GetComponent("globals");
		var act = true;
		if (entryPoint == act){
			if (cutScene.Length > 0)
			{
				yield return new WaitForSeconds( 0.01f);
				global.tCom.startAnim(string.Empty, gameObject);
				global.mCamera.setCinematic(true);
				// yield break ends Start here, so the fade-in and HUD steps below run only when
				// there are no cutscenes.
				yield break;
			}
			else
			{
				yield return new WaitForSeconds( 0.01f);
			}
	        global.gHud.fadeIn();
	        global.mCamera.setTarget(global.playerCtrl.mainRotation.transform);
	        
	        if(!global.pauseOnStart){
		        global.gHud.showHudHeader();
		        // resetTilt decides between calibrating the device now and going straight to the
		        // booster menu.
		        if(global.levelG.resetTilt == true){
			        global.levelG.calibrateDevice();
		        }
		        else{
		        	global.gHud.HidePunchJumpButtons();
		        	if(!global.tutorial){
		        		yield return new WaitForSeconds( 1.0f);
						global.gameObject.BroadcastMessage("ShowBoosterMenu");
		        	}
		        }
	       }
		}
	}
	
	public void playCutScene (GameObject cutSceneObject){	
		global.mCamera.setCinematic(true);
		global.tCom.startAnim(string.Empty, cutSceneObject);
			
	}
}
