/*
 * Stores the checkbox state in the switch script's graphicOpts at index, then asks that script to
 * refresh its image.
 */
using UnityEngine;

public class checkBoxCheck : MonoBehaviour {
	
	public int index;
	public mmSwitchOptions optionSwitchScript;
	
	void OnActivate(bool isActive){
		optionSwitchScript.graphicOpts[index] = isActive;
		optionSwitchScript.changeGraphicsOptImg();
	}
}
