using UnityEngine;
using System.Collections;
using System;

namespace pririTo {
	/// <summary>
	/// Default NGUI Button.
	/// </summary>
	public class nGuiButton : ButtonBase, IActivateable {
		/// <summary>
		/// Target to send messages to.
		/// </summary>
		public GameObject target = null;
		/// <summary>
		/// Name of the GameObject, otherwise a direct reference can be assigned in the editor.
		/// </summary>
		public string targetFromObjectManager = null;
		/// <summary>
		/// The view manager to send the view event to on activation of this button.
		/// </summary>
		public ViewManager viewManager = null;
		/// <summary>
		/// Message to send on activation of this button.
		/// </summary>
		public string viewEvent = null;
		/// <summary>
		/// Message to send on release of the button.
		/// </summary>
		public string messageOnRelease = null;
		/// <summary>
		/// Action to perform on release of this button. 
		/// Will be activated after messages are sent.
		/// </summary>
		public Execution executionOnRelease = null;
		/// <summary>
		/// Array of actions to execute on release.
		/// </summary>
		public Execution[] executionsOnRelease = null;
		/// <summary>
		/// The drag deactivation threshold. If the button is dragged over more than this, the button will not be activated.
		/// </summary>
		public float dragDeactivationThreshold = 5.0f;
		/// <summary>
		/// The pause between multiple activations in seconds.
		/// </summary>
		public float actionPause = 0f;
		/// <summary>
		/// The delay between recognizing an input and performing actions. 
		/// This is used to ensure a user has time to see an interaction confirmation animation.
		/// </summary>
		public float actionDelay = 0f;
		/// <summary>
		/// Only for toggle buttons! If true, the button responds while in the on state, otherwise the button responds normally.
		/// </summary>
		public bool InvokeActionOnPress = false; //true if the button is a toggle and the actoion should be invoked throuh button state
		/// <summary>
		/// Global state on whether to ignore button presses or not, i.e. to disable user input temporarily.
		/// </summary>
		public static bool ignoreButtonActions = false;
		/// <summary>
		/// The initial scaling of the button.
		/// </summary>
		private Vector3 initScale = Vector3.zero;
		/// <summary>
		/// State of the button.
		/// </summary>
		private bool active = false;
		/// <summary>
		/// The time of the last button press event.
		/// </summary>
		private static float touchTime = 0;
		/// <summary>
		/// Only necessary when the button has to use the blinking feature.
		/// </summary>
		public UIWidget bgImage = null;
		/// <summary>
		/// The accumulated last drag delta.
		/// </summary>
		private Vector2 lastDragDelta = Vector2.zero;
		/// <summary>
		/// A value indicating whether this <see cref="pririTo.nGuiButton"/> is dragged.
		/// </summary>
		private bool dragged = false;
		/// <summary>
		/// A vlaue indicating whether internet connection is required.
		/// </summary>
		public bool internetRequired = false;
		/// <summary>
		/// The button sound.
		/// </summary>
		private static GameObject soundObject = null;
		/// <summary>
		/// The button sound.
		/// </summary>
		private static AudioSource audioSource = null;
		/// <summary>
		/// A value indicating whether this <see cref="pririTo.nGuiButton"/> is blinking.
		/// </summary>
		private bool blinking = false;

		/// <summary>
		/// The start.
		/// </summary>
		private void Start() {
			DiagnosticManager.StartBegin(this);
			
			if(this.targetFromObjectManager.notNullOrEmpty()) {
				this.target = ObjectManager.getGameObject(this.targetFromObjectManager);
			}
			if(this.target == null) {
				this.target = this.gameObject;
			}

			if(this.viewEvent.notNullOrEmpty() && this.viewManager == null) {
				this.viewManager = this.gameObject.GetComponentInParent<ViewManager>();
			}

			this.initScale = this.transform.localScale;

			// A zero in the inspector means "use the global preference". A zero cannot be set
			// explicitly.
			if(this.actionPause == 0) {
				this.actionPause = Singleton<Preferences>.instance.time.buttonTouchPause;
			}
			if(this.actionDelay == 0) {
				this.actionDelay = Singleton<Preferences>.instance.time.buttonActionDelay;
			}
			// One shared AudioSource serves all buttons and is created by the first button to
			// start.
			if(soundObject == null) {
				soundObject = new GameObject("buttonSoundObject");
				audioSource = soundObject.AddComponent<AudioSource>();
				audioSource.playOnAwake = false;
				audioSource.clip = Singleton<Preferences>.instance.audio.buttonSound;
			}
			Activate();
			
			DiagnosticManager.StartEnd(this);
		}

		/// <summary>
		/// Activate the button.
		/// </summary>
		public void Activate() {
			this.active = true;
			GuiAction.SetAlpha(this.gameObject, 1f);
		}

		/// <summary>
		/// Deactivate the button.
		/// </summary>
		public void Deactivate() {
			this.active = false;
			GuiAction.SetAlpha(this.gameObject, .4f);
		}

		/// <summary>
		/// Gets called when the GameObject to which this script is attached gets dragged..
		/// </summary>
		/// <param name="delta">Delta.</param>
		private void OnDrag(Vector2 delta) {
			if(ignoreButtonActions) {
				return;
			}

			this.lastDragDelta += delta;
			// A threshold of 0 turns drag cancelling off. The delta adds up across drag events
			// until a release or an action resets it.
			if(this.lastDragDelta.magnitude >= this.dragDeactivationThreshold && this.dragDeactivationThreshold != 0) {
				this.dragged = true;
			}
		}

		/// <summary>
		/// Gets called when the GameObject to which this script is attached just starts being pressed (down) or released.
		/// </summary>
		/// <param name="isDown">If set to <c>true</c> it is down.</param>
		private IEnumerator OnPress(bool isDown) {
			DebugManager.Log(this, "OnPress");
			if(!ButtonBase.buttonInteractionAllowed) {
				yield break;
			}
			
			if(ignoreButtonActions) {
				yield break;
			}

			// A release after a drag cancels the action and resets the drag state for the next
			// touch.
			if(this.dragged) {
				DebugManager.Log(this, "Action killed because of Drag");
				this.lastDragDelta = Vector2.zero;
				this.dragged = false;
				yield break;
			}

			// For toggles, swapping isDown makes the action fire on press instead of on release.
			if(this.InvokeActionOnPress) {
				isDown = !isDown;
			}

			// touchTime is static, so actionPause throttles all buttons together. For example,
			// with a pause of 0.5 s, a second tap on any button within 0.5 s is ignored.
			if(Time.time > touchTime + actionPause && !isDown) {
				touchTime = Time.time;
				InteractionFeedback();
				if(audioSource != null) {
					audioSource.Play();
				}
				// The active and internet checks happen after this delay, so their state at
				// execution time decides.
				yield return new WaitForSeconds(this.actionDelay);
				this.action();
			}
		}

		/// <summary>
		/// Perform actions on this button.
		/// </summary>
		private void action() {
			DebugManager.Log(this, "OnPress.action");
			if(!this.active) {
				return;
			}

			if(this.internetRequired && Application.internetReachability == NetworkReachability.NotReachable) {
				NotificationManager.showNotification("inetIcon", "noInt", 3.5f);
				return;
			}

			if(this.blinking) {
				this.removeBlink();
			}

			if(this.viewEvent.notNullOrEmpty() && this.viewManager != null) {
				this.viewManager.SendEvent(this.viewEvent);
			}

			if(this.executionOnRelease != null) {
				this.executionOnRelease.Execute();
			}

			// executionsOnRelease must not be null here, and each element must be non-null.
			foreach(Execution execution in this.executionsOnRelease) {
				execution.Execute();
			}

			if(this.messageOnRelease.notNullOrEmpty()) {
				// The sender GameObject is passed as the argument; a missing receiver is
				// tolerated.
				this.target.SendMessage(this.messageOnRelease, this.gameObject, SendMessageOptions.DontRequireReceiver);
			}

			this.dragged = false;
			this.lastDragDelta = Vector2.zero;
		}

		/// <summary>
		/// Gets the button blinking.
		/// </summary>
		public void addBlink() {
			if(this.active && this.bgImage && !this.blinking) {
				// Ping-pongs the background between its colour and 40% alpha until removeBlink
				// destroys the tween.
				TweenColor twe = TweenColor.Begin(this.bgImage.gameObject, .4f, new Color(1,1,1,.4f));
				twe.style = UITweener.Style.PingPong;
				this.blinking = true;
			}
		}

		/// <summary>
		/// Removes the additional button blinking effect.
		/// </summary>
		public void removeBlink() {
			if(this.bgImage == null) {
				return;
			}
			TweenColor twe = this.bgImage.gameObject.GetComponent<TweenColor>();
			if(twe) {
				Destroy(twe);
				this.bgImage.color = new Color(1,1,1,1);
			}
			this.blinking = false;
		}

		/// <summary>
		/// Plays an interaction confirmation animation, a shortly smaller scaling than the initial scale.
		/// </summary>
		public void InteractionFeedback() {
			// Scales to a fixed 0.9 and back; this is absolute, not relative to initScale.
			// Pingpong with 2 loops makes one shrink-and-return.
			this.transform.TweenScale()
			.SetStartValue(this.initScale)
			.SetEndValue(new Vector3(0.9f, 0.9f, 0.9f))
			.SetDuration(0.1f)
			.SetLoopType(DaikonForge.Tween.TweenLoopType.Pingpong)
			.SetLoopCount(2)
			.Play();
		}
	}
}
