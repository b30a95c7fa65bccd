// Replacement for NGUI: the tweens (2.x style). Each one moves its value from 'from' to 'to' over 'duration' seconds, frame by frame with Time.deltaTime,
// and when a Once tween ends it sends 'callWhenFinished' to 'eventReceiver' and disables itself.
using UnityEngine;

/// <summary>
/// Begin gets or adds the tween component, resets its factor and direction, sets it to Once and
/// enables it. Update then advances the factor by one step per second of duration; Loop wraps it
/// and PingPong flips the step's sign at either end. Sample eases the factor and hands it to each
/// subclass's OnUpdate, which blends from and to onto the position, scale, colour or alpha.
/// </summary>
public abstract class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }
	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mDuration, mAmountPerDelta = 1000f, mFactor;

	float amountPerDelta {
		get {
			if (mDuration != duration) { mDuration = duration; mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f); }
			return mAmountPerDelta;
		}
	}

	void Update() {
		// Time.deltaTime follows Time.timeScale, so a time scale of zero halts these tweens. NGUI
		// 2.x by default (ignoreTimeScale) advances them by real time instead.
		mFactor += amountPerDelta * Time.deltaTime;
		if (style == Style.Loop) {
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong) {
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
		}
		if (style == Style.Once && (mFactor > 1f || mFactor < 0f)) {
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			// A receiver that restarted the tween keeps it running.
			if (mFactor == 1f && mAmountPerDelta > 0f || mFactor == 0f && mAmountPerDelta < 0f) enabled = false;
		}
		else Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished) {
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
		else if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
		else if (method == Method.EaseInOut) val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
		else if (method == Method.BounceIn) val = BounceLogic(val);
		else if (method == Method.BounceOut) val = 1f - BounceLogic(1f - val);
		OnUpdate(val, isFinished);
	}

	static float BounceLogic(float val) {
		if (val < 0.363636f) return 7.5685f * val * val;
		if (val < 0.727272f) { val -= 0.545454f; return 7.5625f * val * val + 0.75f; }
		if (val < 0.90909f) { val -= 0.818181f; return 7.5625f * val * val + 0.9375f; }
		val -= 0.9545454f; return 7.5625f * val * val + 0.984375f;
	}

	// Back to the start of the current direction.
	public void Reset() {
		mFactor = mAmountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.mAmountPerDelta);
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}

	// A zero duration jumps to the end at once, as in NGUI.
	protected static T Finish<T>(T comp, float duration) where T : UITweener {
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	protected override void OnUpdate(float f, bool finished) { transform.localPosition = from * (1f - f) + to * f; }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		return Finish(comp, duration);
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f, bool finished) { transform.localScale = from * (1f - f) + to * f; }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		return Finish(comp, duration);
	}
}

// Colours the first widget on the object or below it, else the renderer's material, else the light.
public class TweenColor : UITweener {
	public Color from = Color.white, to = Color.white;
	public Color color {
		get {
			UIWidget w = GetComponentInChildren<UIWidget>();
			if (w != null) return w.color;
			Renderer r = GetComponent<Renderer>();
			if (r != null) return r.material.color;
			Light l = GetComponent<Light>();
			return l != null ? l.color : Color.black;
		}
		set {
			UIWidget w = GetComponentInChildren<UIWidget>();
			Renderer r = GetComponent<Renderer>();
			Light l = GetComponent<Light>();
			if (w != null) w.color = value;
			else if (r != null) r.material.color = value;
			else if (l != null) { l.color = value; l.enabled = value.r + value.g + value.b > 0.01f; }
		}
	}
	protected override void OnUpdate(float f, bool finished) { color = Color.Lerp(from, to, f); }
	public static TweenColor Begin(GameObject go, float duration, Color color) {
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		return Finish(comp, duration);
	}
}

// Fades the panel on the object, else the first widget on the object or below it.
public class TweenAlpha : UITweener {
	public float from = 1f, to = 1f;
	public float alpha {
		get {
			UIPanel p = GetComponent<UIPanel>();
			if (p != null) return p.alpha;
			UIWidget w = GetComponentInChildren<UIWidget>();
			return w != null ? w.alpha : 0f;
		}
		set {
			UIPanel p = GetComponent<UIPanel>();
			UIWidget w = p == null ? GetComponentInChildren<UIWidget>() : null;
			if (p != null) p.alpha = value;
			else if (w != null) w.alpha = value;
		}
	}
	protected override void OnUpdate(float f, bool finished) { alpha = Mathf.Lerp(from, to, f); }
	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		return Finish(comp, duration);
	}
}
