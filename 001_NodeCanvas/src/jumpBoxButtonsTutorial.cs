/*
 * Lets other code show or hide the tutorial's box and jump buttons and their backgrounds one at a
 * time. The remaining methods switch off the box button's collider and stop its scale tween.
 */
using UnityEngine;

public class jumpBoxButtonsTutorial : MonoBehaviour {
	
	public GameObject boxBG;
	public GameObject jumbBG;
	public GameObject boxButton;
	public GameObject jumpButton;
	
	public BoxCollider boxButtonCollider;
	public UITweener boxButtonScaleTween;
	
	public void ShowJumpButton() {
		jumpButton.SetActive(true);
	}
	
	public void HideJumpButton() {
		jumpButton.SetActive(false);	
	}
	
	public void ShowBoxButton() {
		boxButton.SetActive(true);	
	}

	public void HideBoxButton() {
		boxButton.SetActive(false);	
	}
	
	public void ShowBoxBG() {
		boxBG.SetActive(true);	
	}
	
	public void HideBoxBG() {
		boxBG.SetActive(false);	
	}
	
	public void ShowJumpBG() {
		jumbBG.SetActive(true);	
	}
	
	public void HideJumpBG() {
		jumbBG.SetActive(false);	
	}
	
	public void HideBoxButtonCollider() {
		boxButtonCollider.enabled = false;
	}
	
	/// <summary>
	/// Resets the tweener before disabling it, so it stops at its reset state instead of mid-tween.
	/// </summary>
	public void StopBoxButtonTween() {
		boxButtonScaleTween.Reset();
		boxButtonScaleTween.enabled = false;	
	}
}
