/*
 * Refreshes localized label text each time the object is enabled.
 */
using UnityEngine;

public class SetButtonTextOnEnable : MonoBehaviour 
{
	void OnEnable() {
		pririTo.DebugManager.Log(this, "SetButtonTextOnEnable from: '" + this.gameObject.name + "'");
		pririTo.Singleton<langManager>.instance.setLabelText();
	}
}
