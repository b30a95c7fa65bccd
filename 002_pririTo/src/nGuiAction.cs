/*
 * Implements IGuiAction with NGUI tweens: scale tweens toward zero or one, and alpha changes
 * applied depth-first to an object and every descendant.
 */
using UnityEngine;

public class nGuiAction:IGuiAction
{	
	#region IGuiAction implementation
	public void ScaleDown (GameObject uiObject, float duration)
	{
		// The target scale is absolute, so ScaleUp goes to unit scale rather than to any earlier
		// scale.
		TweenScale.Begin(uiObject, duration, Vector3.zero);
	}

	public void ScaleUp (GameObject uiObject, float duration)
	{
		TweenScale.Begin(uiObject, duration, Vector3.one);
	}

	/// <summary>
	/// Only objects with a UIWidget get a TweenAlpha, but the recursion visits every child, so
	/// fading a plain container still reaches the widgets beneath it.
	/// </summary>
	public void FadeOut (GameObject uiObject, float duration)
	{
        if (uiObject.GetComponent<UIWidget>() != null)
			TweenAlpha.Begin(uiObject, duration, 0f);
		
        foreach (Transform child in uiObject.transform)
            FadeOut(child.gameObject, duration);
    }

	public void FadeIn (GameObject uiObject, float duration)
	{
		if (uiObject.GetComponent<UIWidget>() != null)
			TweenAlpha.Begin(uiObject, duration, 1f);
		
        foreach (Transform child in uiObject.transform)
			FadeIn(child.gameObject, duration);
	}

	public void FadeTo (GameObject uiObject, float duration, float value)
	{
		if (uiObject.GetComponent<UIWidget>() != null)
			TweenAlpha.Begin(uiObject, duration, value);
		
        foreach (Transform child in uiObject.transform)
			FadeTo(child.gameObject, duration, value);
	}

	public void SetAlpha (GameObject uiObject, float value)
	{
		uiObject.RemoveComponent<TweenAlpha>();
		
		// The alpha is written directly with no tween, so it takes effect at once; objects without
		// a UIWidget are only traversed.
		UIWidget widget = uiObject.GetComponent<UIWidget>();
		if (widget != null) 
			widget.alpha = value;
		
        foreach (Transform child in uiObject.transform)
			SetAlpha(child.gameObject, value);
	}
	#endregion
}
