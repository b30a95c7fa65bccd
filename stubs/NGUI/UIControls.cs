// Replacement for NGUI: slider and checkbox (2.x style), whose values change for real and whose receivers get NGUI's messages, and the
// fields of the event forwarder (the game's subclass forwards the drag itself); nothing is drawn.
using UnityEngine;

public class UISlider : MonoBehaviour {
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	[SerializeField] float rawValue = 1f;

	public float sliderValue { get { return rawValue; } set { Set(value, false); } }

	void Start() { Set(rawValue, true); }

	void Set(float input, bool force) {
		float val = Mathf.Clamp01(input);
		if (val < 0.001f) val = 0f;
		if (!force && val == rawValue) return;
		rawValue = val;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName) && Application.isPlaying)
			eventReceiver.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);
	}
}

public class UICheckbox : MonoBehaviour {
	public UISprite checkSprite;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	[SerializeField] bool startsChecked = true;
	bool mChecked = true, mStarted;

	public bool isChecked {
		get { return mChecked; }
		set { Set(value); }
	}

	void Awake() { if (checkSprite != null) checkSprite.alpha = startsChecked ? 1f : 0f; }

	void Start() {
		if (eventReceiver == null) eventReceiver = gameObject;
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }

	// The check mark is shown at once (no fade).
	void Set(bool state) {
		if (!mStarted) {
			mChecked = startsChecked = state;
			if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
		}
		else if (mChecked != state) {
			mChecked = state;
			if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIForwardEvents : MonoBehaviour {
	public GameObject target;
	public bool onDrag;
}
