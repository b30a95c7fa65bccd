/*
 * Shows and hides the punch and jump buttons one at a time by toggling their GameObjects active.
 */
using UnityEngine;

public class jumpBoxButtons : MonoBehaviour {
	
	public GameObject punchButton;
	public GameObject jumpButton;
	
	public void ShowJumpButton() {
		jumpButton.SetActive(true);
	}
	
	public void HideJumpButton() {
		jumpButton.SetActive(false);	
	}
	
	public void ShowPunchButton() {
		punchButton.SetActive(true);	
	}

	public void HidePunchButton() {
		punchButton.SetActive(false);	
	}
}
