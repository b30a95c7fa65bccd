/*
 * Relays disableAll to the buttons below as disableBtn; a duration of 0 uses 0.325 s.
 */
using UnityEngine;

public class forwardDisable : MonoBehaviour {
	public float duration;
	
	void Start () {
		DiagnosticManager.StartBegin(this);

		duration = 0.325f;

		DiagnosticManager.StartEnd(this);
	}
	

	public void disableAll (float duration) {
		if (duration != 0) {
			this.duration = duration;
		}
		gameObject.BroadcastMessage("disableBtn", this.duration, SendMessageOptions.DontRequireReceiver);
		this.duration = 0.325f;
	}

}
