/*
 * Restores control settings from PlayerPrefs on Start. It pushes the two sensitivities into their
 * sliders and the inversion and tilt mode into optionObject by SendMessage. The methods that
 * follow update the live values; saveValues persists all four and logs a ControlsModified event.
 */
using System.Collections.Generic;
using UnityEngine;

public class controlsManager : MonoBehaviour {
	
	public UISlider sensibilitySlider;
	public UISlider stickSensibilitySlider;
	public GameObject optionObject;
	public UILabel hqLabel;
	
	private float sensibility;
	private float stickSensibility;
	private int invCtrl;
	private int tiltCtrl;
	private int hq;
	
	void Start() {
		DiagnosticManager.StartBegin( this );
		
		sensibility = PlayerPrefs.GetFloat("sen", 0.5f);
		sensibilitySlider.sliderValue = sensibility;
		
		stickSensibility = PlayerPrefs.GetFloat("stickSen", 0.5f);
		stickSensibilitySlider.sliderValue = stickSensibility;
		
		// Inversion and tilt are stored as int flags, 0 or 1.
		invCtrl = PlayerPrefs.GetInt("invCtrl", 0);
		if(invCtrl == 1) {
			// Saved inversion is applied by sending a toggle.
			optionObject.SendMessage("changeBtnOpt");
		}
		tiltCtrl = PlayerPrefs.GetInt("tiltCtrl", 0);
		// Sent even for 0, so optionObject always receives the stored mode.
		optionObject.SendMessage("changeCtrl", tiltCtrl);
		
		DiagnosticManager.StartEnd( this );
	}
	
	void setSensibility(float val) {
		sensibility = val;
	}

	void setStickSensibility(float val) {
		stickSensibility = val;
	}
	
	/// <summary>
	/// Only flips the stored flag; unlike switchControls, it sends nothing to optionObject.
	/// </summary>
	void invertControls() {
		Debug.Log("invertControls: " + invCtrl);
		if(invCtrl == 0) {
			invCtrl = 1;
		} else {
			invCtrl = 0;
		}
	}
	
	void switchControls() {
		if(tiltCtrl == 0) {
			tiltCtrl = 1;
		} else {
			tiltCtrl = 0;
		}
		optionObject.SendMessage("changeCtrl", tiltCtrl);
	}

	void saveValues() {
		PlayerPrefs.SetFloat("sen", sensibility);
		PlayerPrefs.SetFloat("stickSen", stickSensibility);
		PlayerPrefs.SetInt("invCtrl", invCtrl);
		PlayerPrefs.SetInt("tiltCtrl", tiltCtrl);
		PlayerPrefs.Save();
		
		// The event details carry both sensitivities and the current language, but not the
		// inversion or tilt flags.
		Dictionary<string, string> details = new Dictionary<string, string>();
		details.Add("Sensibility", sensibility.ToString());
		details.Add("StickSensibility", stickSensibility.ToString());
		details.Add("Language", pririTo.Singleton<langManager>.instance.getLangEntity());
		EventTracker.LogEvent("ControlsModified", details);
		
		
	}

}
