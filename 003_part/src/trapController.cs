/*
 * A one-shot trap that fires when an object tagged Player enters its trigger and the player is not
 * dead; objectActive then blocks refiring until resetObject rearms it. Firing informs the player
 * controller, may wait and change the time scale, activates and animates the main object, and
 * sends the configured messages. It also shows HUD arrows or sets camera pitch, chosen by
 * activeButtons. deactivateObject sends deactivation messages and fires each next trap in turn.
 * All player, HUD and camera access goes through the globals component found by tag.
 */
using UnityEngine;
using System.Collections;

public class trapController : MonoBehaviour
{
	private globals global;
	
	public GameObject mainObject;
	bool objectActive;
	public bool activateIndirect;
	public bool deactivateRootOnInit;
	public bool childsActiveOnStart;
	public bool deactivateChildsAfterReset=true;
	/// <summary>
	/// Selects the arrows and camera pitch in triggerPlayer and is passed to the player controller;
	/// an unmatched key shows no arrows.
	/// </summary>
	public string activeButtons;
	
	public float animSpeed;
	public Vector3 impactVector;
	/// <summary>
	/// -1 plays the audio at once; any other value, 0 included, waits that many seconds first.
	/// </summary>
	public float playAudioAfter=-1;
	
	public float hideAfter;
	public Renderer[] renderObjects;
	
	public float initTimeScale;
	
	public bool sendMessageUpwards;
	public string[] sendUpwardFunctions;
	public string[] sendUpwardFunctionsOnDeactivation;
	public bool broadcastMessage;
	public string[] broadcastFunctions;
	public string[] broadcastFunctionsOnDeactivation;		
	
	public Transform impactColliderTrans;
	public float trapDelay=0;
	
	public GameObject[] nextTraps;
	public GameObject particles;
	
	/// <summary>
	/// Flipped on each firing, so the impact vector and a zero vector alternate.
	/// </summary>
	bool iVectorUsed;
	
	
	public virtual void Start()
	{
		GameObject globalsObj = GameObject.FindWithTag("globals");	
		global = (globals)globalsObj.GetComponent("globals");
		
		// Clip speed follows difficulty: diffLevel 1.5 plays every animation state at 1.5 times
		// normal speed.
		animSpeed=global.levelG.diffLevel;
		
		if(mainObject.animation!=null)
		{
			mainObject.animation.wrapMode=WrapMode.Once;
			foreach(AnimationState state in mainObject.animation)
			{
				state.speed=animSpeed;
			}
		}
			
		objectActive=true;
		if(!childsActiveOnStart)
			mainObject.SetActiveRecursively(false);
			
		if(deactivateRootOnInit)
			gameObject.active=false;
	}
	
	//----------------------
	//
	//		RESET OBJECT
	//
	//----------------------		
	public virtual IEnumerator resetObject()
	{
		//only for testing purposes -> auto start trap to see initial status
		if(mainObject.animation!=null)
		{
			mainObject.animation.Play();
			// The short wait lets the clip be sampled before it is stopped.
			yield return new WaitForSeconds(0.001f);
			mainObject.animation.Stop();
		}
		
		if(deactivateChildsAfterReset)
			mainObject.SetActiveRecursively(false);
		if(deactivateRootOnInit)
			gameObject.active=false;
		// Rearms the trap so the next Player entry fires it again.
		objectActive=true;
}
	
	
	
	//----------------------
	//
	//		ACTIVATE/DEACIVATE OBJECT
	//
	//----------------------
	public virtual IEnumerator deactivateObject() //sends some messages on transition to total deactivation (to be used with rotatingObject parent persp...)
	//and triggers child trap if available
	{
		// Cleared first so a Player entering while the chain runs no longer fires this trap.
		objectActive=false;

		if(sendMessageUpwards && sendUpwardFunctionsOnDeactivation!=null)
			for (int funcCount=0; funcCount<sendUpwardFunctionsOnDeactivation.Length; funcCount++)
				SendMessageUpwards(sendUpwardFunctionsOnDeactivation[funcCount]);
		if(broadcastMessage && broadcastFunctionsOnDeactivation!=null)
			for (int funcCount=0; funcCount<broadcastFunctionsOnDeactivation.Length; funcCount++)
				BroadcastMessage(broadcastFunctionsOnDeactivation[funcCount]);
		
		if(nextTraps!=null)
		{
			for(int nCount=0;nCount<nextTraps.Length;nCount++)
			{
				if(nextTraps[nCount]!=null)
				{
					// Each next trap is enabled before the 0.01 s wait and triggered after it, so
					// chained traps fire one after another.
					nextTraps[nCount].active=true;
					yield return new WaitForSeconds(0.01f);
					nextTraps[nCount].SendMessage("triggerPlayer");	
				}
			}	
		}		
	
	}

	void hideRenderObjects()
			{
				foreach(Renderer r in renderObjects)
				{
					if(r!=null)
						r.enabled=false;
				}
			}
	void showRenderObjects()
			{
				foreach(Renderer r in renderObjects)
				{
					if(r!=null)
						r.enabled=true;
				}
			}

	public virtual void solveObject()
	{
		StartCoroutine(deactivateObject());
	}
	
	
	
	public virtual void sendMessages()
	{
		if(broadcastMessage && broadcastFunctions!=null)
		{	
			for (int funcCount=0; funcCount<broadcastFunctions.Length; funcCount++)
				BroadcastMessage(broadcastFunctions[funcCount]);
		}
		if(sendMessageUpwards && sendUpwardFunctions!=null)
		{	
			for (int funcCount=0; funcCount<sendUpwardFunctions.Length; funcCount++)
				SendMessageUpwards(sendUpwardFunctions[funcCount]);
		}				
	}
	//----------------------
	//
	//	TRAP PLAYER
	//
	//----------------------		
	public virtual IEnumerator triggerPlayer() 
			{
				// The player controller learns of the trap before trapDelay, so its reaction is
				// not delayed.
				global.playerCtrl.trapTriggered(transform,impactColliderTrans,activeButtons);
				if(trapDelay!=0)	
					yield return new WaitForSeconds(trapDelay);			
				
				if (initTimeScale!=0) 
					Time.timeScale = initTimeScale;
				
				mainObject.SetActiveRecursively(true);
				
				sendMessages();
				
				if (mainObject.animation!=null)
					mainObject.animation.Play();
				
				showRenderObjects();
				
				// Example: the first firing sends impactVector, the second sends zero, and the
				// third sends impactVector again.
				if(!iVectorUsed)
				{
					global.playerCtrl.setImpactVector(impactVector);
					iVectorUsed=true;
				}
				else
				{
					global.playerCtrl.setImpactVector(new Vector3(0,0,0));
					iVectorUsed=false;
				}
				
				global.gHud.hideArrows();
				
					// Side arrows appear after 0.35 s and forward arrows after 0.25 s; rt and lt
					// pitch the camera at once, while dt pitches after 0.3 s and shows no arrow.
					switch (activeButtons)
						{
							case "l":
								yield return new WaitForSeconds(0.35f);
								global.gHud.showLeftArrow();
								break;
							case "r":
								yield return new WaitForSeconds(0.35f);
								global.gHud.showRightArrow();
								break;
							case "lr":
								yield return new WaitForSeconds(0.35f);
								global.gHud.showRightArrow();
								global.gHud.showLeftArrow();
								break;
							case "f":
								yield return new WaitForSeconds(0.25f);	
								global.gHud.showLeftForwardArrow();
								global.gHud.showRightForwardArrow();
								break;
							case "fs":
								yield return new WaitForSeconds(0.25f);	
								global.gHud.showRightForwardArrow();
								break;
							case "ds":
								yield return new WaitForSeconds(0.25f);	
								global.gHud.showLeftForwardArrow();
								global.gHud.showRightForwardArrow();
								break;
							case "dt":
								yield return new WaitForSeconds(0.3f);	
								
								// set extra pitch
								global.mCamera.setAddPitch(18);
								break;
							case "rt":
								global.mCamera.setAddPitch(23);
								yield return new WaitForSeconds(0.35f);
								global.gHud.showRightArrow();
								break;	
							case "lt":
								global.mCamera.setAddPitch(23);
								yield return new WaitForSeconds(0.35f);
								global.gHud.showLeftArrow();
								break;	
							
						}
						
						
				// Sound and particles need an AudioSource on this object; the particles start
				// together with the sound, after playAudioAfter.
				if(audio)
					{
						if(playAudioAfter!=-1)
							yield return new WaitForSeconds(playAudioAfter);
						
						audio.Play();	
						
						if(particles!=null)
							particles.SetActive(true);
					}
			}
		
	
	
	//----------------------
	//
	//		ENTRY DETECTION
	//
	//----------------------	
	public IEnumerator OnTriggerEnter(Collider @object) 
			{
				if(objectActive)
				{
					// With activateIndirect set, entries are ignored and the trap fires only when
					// triggerPlayer is sent to it, as deactivateObject does for next traps.
					if(!activateIndirect) //if direct activation
					{
						switch (@object.tag)
						{
							case "Player":
									if(!global.playerCtrl.isPlayerDead())
									{									
										StartCoroutine(triggerPlayer());
										objectActive=false;
										// A hideAfter of 0 keeps the renderers visible; a value of
										// 2 hides them two seconds after entry while triggerPlayer
										// runs separately.
										if(hideAfter!=0)
										{	
											yield return new WaitForSeconds(hideAfter);				
											hideRenderObjects();
										}	
									}
								break;
						}
					}
				}
			}
			
	
	
}
