/*
 * Adds touch behaviour to an NGUI button. Start finds the GUIManager and WindowManager, sets the
 * active or disabled state, resolves tagged targets, adds an AudioSource, caches scale and child
 * sprite and label, then blocks touches briefly. An accepted click in OnSelect asks parents to
 * pause their buttons, plays scale and sound feedback, waits actionDelay, then runs action. action
 * passes a drag check, an internet check and logging. The first non-empty option of showGUI,
 * loadLevel or dialogBoxResult then runs and ends it. Otherwise it sends window-manager messages,
 * dispatches, locks, deactivates and forwards each uiFunctions entry.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using pririTo;

/// <summary>
/// Add-on to buttons that feedback touches
/// </summary>
[System.Serializable]
public class cButton : MessageDispatcher {

	//system
	public float onDragDeactivationThreshold;
	/// <summary>
	/// Seconds between the click feedback and action; 0 skips the wait. The non-click path in
	/// OnSelect also waits this value plus 0.01 s before clearing the selection.
	/// </summary>
	public float actionDelay = 0.15f;

	public string dialogBoxResult; //needed for Dialogboxes

    /// <summary>
    /// show a GUI after touch
    /// </summary>
	public string showGUI;
    /// <summary>
    /// load a scene after touch
    /// </summary>
	public string loadLevel; 
	
	public bool actionOnHover;

	public string sendMessageToWindowManager;

	public bool internetRequired;

	public bool lockButtonAfterAction;


	public string logEvent;

	public AudioClip aClip;
	
	public bool startTouchPauseEnabled = true;
	public float startTouchPauseDuration = 0.25f;
	public float touchPauseDuration;
	public bool fading = true;
	/// <summary>
	/// When false, disableBtn skips the touch pause but still clears the NGUI selection.
	/// </summary>
	public bool disable = true;
	public bool scale = true;
	public bool playSound = true;
	
	public float fadedVis = 0.3f;
	public bool disableOnStart;
	public bool deactivateButtonAfterAction;
	public bool deactivateColliderAfterAction;
	public bool destroyButtonAfterAction;

	/// <summary>
	/// Press feedback shrinks to scaleTo and tints to colorTo. initScale is overwritten with the
	/// real local scale in Start, and intBack tweens back to it.
	/// </summary>
	Vector3 scaleTo = new Vector3(0.95f,0.95f,0.95f);

	Vector3 initScale = new Vector3(1f,1f,1f);
	Color colorTo = new Color(0.85f, 0.85f, 0.85f, 1f);
	
	GameObject[] targets;

	//messages
	public List<forwardFuncDef> uiFunctions = new List<forwardFuncDef>();	

	public int btnID;

	
	//global stop
	public static bool ignoreButtonActions;

	

	
	GameObject[] roots;
	GameObject root;
	WindowManager windowManager;
    GUIManager guiManager;

	//flag and visual properties
	public bool visible;


	//child-objects cached
	public UISprite bgImage;
	public UILabel label;

	//status properties
	bool touchPause;
	/// <summary>
	/// act gates clicks. wasAct records that the button was active when MasterDeactivate ran, so
	/// that MasterActivate can restore it.
	/// </summary>
	bool act;
	bool wasAct;
	bool blinking;
	GameObject dBoxObject;
	GameObject targetObject;
	string methodName;
	/// <summary>
	/// Set by OnDrag once the summed drag passes the threshold; the next action call consumes the
	/// flag and does nothing else.
	/// </summary>
	bool dragDeact;
	Vector2 lastDragDelta = Vector2.zero;
	bool isCheckBox;
	
	/// <summary>
	/// Disabling the object stops its coroutines, so a touch pause in progress could remain set;
	/// re-enabling clears it along with the NGUI selection.
	/// </summary>
	void OnEnable() {
		touchPause = false;
		UICamera.selectedObject = null;
	}
	
	void Start () {
		DiagnosticManager.StartBegin(this);
		guiManager = FindObjectOfType(typeof (GUIManager)) as GUIManager;
		windowManager = FindObjectOfType(typeof (WindowManager)) as WindowManager;
		// Checkboxes keep their own alpha: Activate and Deactivate skip the alpha change for them.
		if(GetComponent<UICheckbox>()) {
			isCheckBox = true;
		}

		if (disableOnStart) {
			Deactivate();
		}
		else {
			Activate();
		}

		fillTargets();
		setSound();
		setInitScale();

		setChildren();

		//to avoid destroying by coliders overplay
		StartCoroutine(startDelayed());
		
		DiagnosticManager.StartEnd(this);
	}

	public void SetDialogBoxObject(GameObject gObj) {
		dBoxObject = gObj;
	}

	public void SetTargetObject(GameObject gObj) {
		targetObject = gObj;
	}

	public void SetCallbackMethod(string name) {
		methodName = name;
	}
	
	/// <summary>
	/// Blocks clicks for startTouchPauseDuration seconds after Start. Both branches end with
	/// touchPause false and the selection cleared.
	/// </summary>
	IEnumerator startDelayed() {

		if(startTouchPauseEnabled) {
			touchPause = true;
			yield return new WaitForSeconds(startTouchPauseDuration);
			touchPause = false;
			
			//to Fix a bug: Button states not updated, because they are disable at startup and never get a hover message
			UICamera.selectedObject = null;
		} else {
			touchPause = false;
			UICamera.selectedObject = null;
		}
	}


	//all publics

	/// <summary>
	/// Activates button-touch and set alpha to full visibility
	/// </summary>
	public void Activate() {
		act = true;
        if (!isCheckBox) GuiAction.SetAlpha(gameObject, 1f);
		activateCollider();
	}
	
	/// <summary>
	/// Deactives button-touch and set alpha to 0.4 (for disabled look)
	/// </summary>
	public void Deactivate() {
		// Unlike MasterDeactivate, this leaves the BoxCollider enabled. Touches still arrive, but
		// OnSelect rejects them because act is false and sends showUserHint instead.
		act = false;
		wasAct = false;
        if (!isCheckBox) GuiAction.SetAlpha(gameObject, 0.4f);
	}

	/// <summary>
	/// Activates button-touch, but don't change the alpha, so it can be used for animated properties on alpha 
	/// </summary>
	public void MasterActivate() {
		// wasAct is cleared by Deactivate, so MasterActivate only turns the button back on if it
		// was active when master-deactivated and not deactivated since.
		if (wasAct)  {
			act = true;
		}
		activateCollider();
	}

	/// <summary>
	/// Deactives button-touch, but don't change the alpha, so it can be used for animated properties on alpha 
	/// </summary>
	public void MasterDeactivate() {
		if (act)  {
			wasAct = true;
		}
		act = false;
		deactivateCollider();
	}

	//Collider 

	void deactivateCollider() {
		BoxCollider boxC = gameObject.GetComponent<BoxCollider>();
		if (boxC != null) {
			boxC.enabled = false;
		}
	}

	void activateCollider() {
		BoxCollider boxC = gameObject.GetComponent<BoxCollider>();
		if (boxC != null) {
			boxC.enabled = true;
		}
	}
	
	//privates
	
	void fillTargets() {
		// Each entry with tags gets a new targets array, one slot per tag, filled by
		// FindGameObjectWithTag. A tag with no active match leaves a null slot, which action skips
		// when sending. Entries without tags keep their serialized targets.
		foreach(forwardFuncDef method in uiFunctions) {
			if(method != null) {
				if((method.fillTargetsByTag != null) && (method.fillTargetsByTag.Length > 0)) {
					method.targets = new GameObject[method.fillTargetsByTag.Length];
					int targetCount=0;
					foreach(string tag in method.fillTargetsByTag) {
						method.targets[targetCount] = GameObject.FindGameObjectWithTag(tag);
						targetCount++;
					}
				}
			}
		}
	}
		
	void setSound () {
		if (aClip == null) {
			aClip = Resources.Load("sounds/buttonTouch") as AudioClip;
		}
		// Adds an AudioSource holding aClip, which defaults to sounds/buttonTouch when none is
		// assigned; OnSelect plays it through audio.
		AudioSource aSource = gameObject.AddComponent<AudioSource>();
		aSource.clip = aClip;
		aSource.playOnAwake = false;
	}

	public void setInitScale() {
		initScale = gameObject.transform.localScale;
	}
	
	/// <summary>
	/// When not assigned in the Inspector, bgImage is taken from the first direct child with a
	/// UISprite and label from the first with a UILabel. foreach over a transform visits direct
	/// children only.
	/// </summary>
	void setChildren() {
		if (bgImage == null){
			foreach(Transform child in gameObject.transform) {
				bgImage = child.gameObject.GetComponent<UISprite>();
				if (bgImage) break;
			}
		}
			
		if (label == null) {
			foreach(Transform child in gameObject.transform) {
				label = child.gameObject.GetComponent<UILabel>();
				if (label) break;
			}
		}
	}


	//nguiHandle
	void OnHover(bool isOver) {
		if (ignoreButtonActions)
			return;

		// Entering hover runs the full click path when actionOnHover is set; leaving hover does
		// nothing.
		if (actionOnHover && isOver) {
			Debug.Log("Hover!!!!");
			StartCoroutine(OnSelect(true) );
		}
	}
	
        
	IEnumerator OnSelect (bool clicked) {		
		DebugManager.Log(this, name + " - OnSelect: " + clicked);

		if (ignoreButtonActions) {
			yield break;
		}

		// A click is accepted only when not paused and active. disableAll travels up to a
		// forwardDisable parent, which broadcasts disableBtn to pause the buttons under it for
		// touchPauseDuration; a value of 0 falls back to 0.325 s there.
		if (clicked && !touchPause && act) {
			gameObject.SendMessageUpwards("disableAll", touchPauseDuration, SendMessageOptions.DontRequireReceiver);
			if (blinking) {
				removeBlink();
			}
			if (scale) {
				intFeedback();
			}

			if (playSound) {
				audio.Play();
			}
			if (actionDelay != 0) {
				yield return new WaitForSeconds(actionDelay);
			}

			action();
			yield break;
		}
		
		// Rejected clicks and deselects end up here. The object may show a hint, and after
		// actionDelay + 0.01 s (0.16 s by default) the selection is cleared. Only a deselect
		// resets the drag state.
		gameObject.SendMessage("showUserHint", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(actionDelay + 0.01f);
		UICamera.selectedObject = null;
		if(!clicked) {
			DebugManager.Log(this, "reset drag Stuff");
			dragDeact = false;
			lastDragDelta = Vector2.zero;
		}
	}


	void OnDrag(Vector2 delta) {
		if (ignoreButtonActions)
			return;
		
		lastDragDelta += delta;
		// Drag deltas add up until the total length reaches onDragDeactivationThreshold; a
		// threshold of 0 turns the check off. Example: with threshold 20, deltas (12,0) then
		// (0,16) sum to magnitude 20 and mark the press as a drag.
		if(lastDragDelta.magnitude >= onDragDeactivationThreshold && onDragDeactivationThreshold != 0f) {
			dragDeact = true;
		}
	}

	//public function called from other scripts ... no wait or disableSth happens
	public void touch () {
		action();
	}

	//publics end	

	//callbacks
	void action () {	
		// A press marked as a drag is swallowed once and the drag state is reset, so the next
		// click works normally.
		if(dragDeact == true) {
			DebugManager.Log(this, "Action killed because Drag");
			lastDragDelta = Vector2.zero;
			dragDeact = false;
			return;
		}

		// Without a network the action stops after a 3.5 s notification, before logging or any
		// other effect.
		if (internetRequired && Application.internetReachability == NetworkReachability.NotReachable) {
			NotificationManager.showNotification("inetIcon","noInt",3.5f);
			return;
		}

		if(logEvent.notNullOrEmpty()) {
			cGlobals.instance.sendBaseEvent(logEvent);
		}


		if(deactivateColliderAfterAction) {
			deactivateCollider();
		}


		// Destroy takes effect at the end of the frame, so the rest of action still runs on this
		// object.
		if (destroyButtonAfterAction) {
			Destroy(gameObject);
		}
		
		// showGUI, loadLevel and dialogBoxResult exclude each other and everything after them. The
		// first non-empty one runs and returns, skipping window-manager messages, dispatching,
		// locking, deactivation and uiFunctions.
		if (showGUI.notNullOrEmpty()) {
            if (guiManager != null) {
				guiManager.showGUI(showGUI);
			}
			else {
				Debug.LogError("A button in the scene requires a GUIManager!");
			}
            return;
        }
		if (loadLevel.notNullOrEmpty()) {       
            cGlobals.instance.loadLevel(loadLevel);
            return;
        }
		// Sends the result to the object and method set through SetTargetObject and
		// SetCallbackMethod. It then asks for the box from SetDialogBoxObject to be destroyed.
		// Without a target nothing is sent, but the action still ends here.
		if (dialogBoxResult.notNullOrEmpty()) {
            if (targetObject != null) {
				targetObject.SendMessage(methodName,dialogBoxResult);
				Messenger.Broadcast<GameObject>(EventName.dBoxManager.DestroyDialogBox, dBoxObject);
			}
			
            return;
        }
        
		if (sendMessageToWindowManager.notNullOrEmpty()) {
            if (windowManager != null) {
				windowManager.dispatchMessage(sendMessageToWindowManager);
			}
			else {
				Debug.LogError("A button in the scene requires a WindowManager!");
			}
        }

		if (mAction != null && mAction.Length > 0) {
			dispatchMessage();
		}

		if (lockButtonAfterAction) {
			if (gameObject.GetComponent<ObjectLock>() != null) {
				gameObject.SendMessage("setObjectLock", SendMessageOptions.DontRequireReceiver);
			}
			else {
				Debug.LogError("Locking object failed! No ObjectLock component found!");
			}
		}
		
		if (deactivateButtonAfterAction) {
			Deactivate();
		}
		
		// Each uiFunctions entry is sent to its own targets, or to this button when it has none,
		// with the entry itself as the message argument.
		foreach(forwardFuncDef function in uiFunctions) {
			if (function.targets.Length == 0) {
				targets = new GameObject[1];
				targets[0] = this.transform.gameObject;
			}
			else {
				targets = function.targets;
			}
			
			foreach(GameObject target in targets) {			
				if (target) {
					target.SendMessage(function.name, function, SendMessageOptions.DontRequireReceiver);
				}
			
				if (fading) {
					fadeImg(target);
				}
			}
		}
	}
	
	/// <summary>
	/// Shrinks the button to 95% over 0.07 s and tints the background. The tween's finish calls
	/// intBack, which scales back to initScale and then calls colorBack to restore white, forming
	/// one chain.
	/// </summary>
	public void intFeedback() {
		TweenScale tS = TweenScale.Begin(gameObject, 0.07f, scaleTo);
		tS.method = UITweener.Method.EaseInOut;
		tS.eventReceiver = gameObject;
		tS.callWhenFinished = "intBack";
		
		if (bgImage) {
			bgImage.color = colorTo;
		}
	}

	public void intBack() {
		Vector3 scaleTo = initScale;
		TweenScale tS = TweenScale.Begin(gameObject, 0.07f, scaleTo);
		tS.method = UITweener.Method.EaseInOut;
		tS.eventReceiver = gameObject;
		tS.callWhenFinished = "colorBack";
	}
	
	/// <summary>
	/// Only an active button with a background blinks, using a ping-pong colour tween. removeBlink
	/// destroys that tween, and OnSelect calls it on the first accepted click.
	/// </summary>
	public void addBlink () {
		if (act) {
			if (bgImage) {
				TweenColor tC = TweenColor.Begin(bgImage.gameObject, 0.25f, new Color(0.5f,0.5f,0.5f,1));
				tC.style = UITweener.Style.PingPong;
				
				blinking = true;
			}
		}
	}
	
	public void removeBlink () {
		TweenColor tC = bgImage.gameObject.GetComponent<TweenColor>();
		if (tC) {
			Destroy(tC);
			bgImage.color = new Color(1,1,1,1);
		}
	}

	public void colorBack () {
		if (bgImage) {
			bgImage.color = new Color(1,1,1,1);
		}
	}

	void fadeImg (GameObject target) {
	}
	
	/// <summary>
	/// Reached through forwardDisable's broadcast; when disable is set it pauses touches for
	/// duration seconds.
	/// </summary>
	IEnumerator disableBtn (float duration) {
		if (disable) {
			touchPause = true;
			yield return new WaitForSeconds(duration);
			touchPause = false;
		}
		
		//to Fix a bug: Button states not updated, because they are disable and never get a hover message
		UICamera.selectedObject = null;
	}

	
}
