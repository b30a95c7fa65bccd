// Replacement for NGUI: slider, checkbox and event forwarding (2.x style). Values change for real and the receivers get NGUI's messages; nothing is drawn.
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
	public Transform radioButtonRoot;
	public bool optionCanBeNone = false;
	[SerializeField] bool startsChecked = true;
	bool mChecked = true, mStarted;

	public bool isChecked {
		get { return mChecked; }
		set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value); }
	}

	void Awake() { if (checkSprite != null) checkSprite.alpha = startsChecked ? 1f : 0f; }

	void Start() {
		if (eventReceiver == null) eventReceiver = gameObject;
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }

	// Checking one box of a radio group unchecks the others; the check mark is shown at once (no fade).
	void Set(bool state) {
		if (!mStarted) {
			mChecked = startsChecked = state;
			if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
		}
		else if (mChecked != state) {
			if (radioButtonRoot != null && state)
				foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
					if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
			mChecked = state;
			if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIForwardEvents : MonoBehaviour {
	public GameObject target;
	public bool onPress, onClick, onDrag;

	void OnPress(bool pressed) { if (onPress && target != null) target.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver); }
	void OnClick() { if (onClick && target != null) target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); }
	void OnDrag(Vector2 delta) { if (onDrag && target != null) target.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver); }
}
