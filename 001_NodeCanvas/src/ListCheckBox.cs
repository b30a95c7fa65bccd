/*
 * Flips an on/off flag on each release (isDown false) and sends activateByIndex to this object: 1
 * when switched on, 0 when switched off.
 */
using UnityEngine;
using System.Collections;

public class ListCheckBox : MonoBehaviour {
	
	private bool on;
	
	IEnumerator OnPress(bool isDown) {
		if (!isDown) {
			if(on) {
				on = false;
				gameObject.SendMessage("activateByIndex", 0, SendMessageOptions.DontRequireReceiver);	
			}
			else {
				on = true;
				gameObject.SendMessage("activateByIndex", 1, SendMessageOptions.DontRequireReceiver);
			}
		}
		yield break;
	}
}
