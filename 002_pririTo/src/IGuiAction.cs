/*
 * Contract for animating a UI object: scaling down or up, and fading out, in or to a value over a
 * duration, or setting alpha at once.
 */
using UnityEngine;

public interface IGuiAction {
	void ScaleDown(GameObject uiObject, float duration);
	void ScaleUp(GameObject uiObject, float duration);
	void FadeOut(GameObject uiObject, float duration);
	void FadeIn(GameObject uiObject, float duration);
	void FadeTo(GameObject uiObject, float duration, float value);
	void SetAlpha(GameObject uiObject, float value);
}
