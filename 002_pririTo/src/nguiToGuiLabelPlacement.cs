/*
 * A singleton kept across scene loads. On request it adds a GUILayer to each UICamera lacking one.
 * It also gives each UILabel a child GUIText using chineseFont on the label's layer, plus an
 * nguiToGuiTransformation component.
 */
using UnityEngine;

public class nguiToGuiLabelPlacement : MonoBehaviour {
	public static nguiToGuiLabelPlacement instance;
	public Font chineseFont;
	UILabel[] uiLabels;
	UICamera[] uiCameras;

	void Awake () {
		DiagnosticManager.AwakeBegin(this);

		DontDestroyOnLoad(this);
		instance = this;

		DiagnosticManager.AwakeEnd(this);
	}
	
	public void placeGuiLayer () {
		uiCameras = FindObjectsOfType(typeof (UICamera)) as UICamera[];
		
		foreach (UICamera uiCamera in uiCameras) {
			if (uiCamera.gameObject.GetComponent<GUILayer>() == null) {
				uiCamera.gameObject.AddComponent<GUILayer>();
			}
		}
	}
	
	public void placeLabels () {
		uiLabels = FindObjectsOfType(typeof (UILabel)) as UILabel[];
		
		foreach (UILabel uiLabel in uiLabels) {
			// Skips labels that already have a direct child bearing the label's own name.
			if (uiLabel.gameObject.transform.FindChild(uiLabel.gameObject.name) == null) {
				GameObject newChild = new GameObject();
				newChild.transform.parent = uiLabel.transform;
				GUIText gui = newChild.AddComponent<GUIText>();
				gui.font = chineseFont;
				newChild.layer = uiLabel.gameObject.layer;
				nguiToGuiTransformation nTransform = newChild.AddComponent<nguiToGuiTransformation>();
			}
		}
	}
}
