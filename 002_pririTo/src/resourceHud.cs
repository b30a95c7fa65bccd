/*
 * Keeps a HUD element to the left of the gem label, offset by the label's text length. The
 * position is recomputed on every resource change, at Start, and once more one second later.
 */
using UnityEngine;
using System.Collections;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class resourceHud : MonoBehaviour {

	public UILabel labelGems;
	public UILabel labelCoins;
	public UILabel labelMediKit;
	public Transform objectToPos;
	public Transform anchor;
	public GameObject guiObject;

	void OnEnable() 
	{
		ResourceManager.resourceChangedEvent += updatePos;
	}
	
	private void OnDisable() {
		
		ResourceManager.resourceChangedEvent -= updatePos;
	}


	void Start () {

		updatePos("");
		StartCoroutine(StartDelayed());
	}

	private IEnumerator StartDelayed() {
		yield return new WaitForSeconds(1.0f);
		
		updatePos("");
	}


	public void updatePos(string resourceId){
		// Each gem-label character moves the element 13 units further left from -130, so "1234"
		// gives -182. The resourceId argument doesn't affect the result.
		float diff = (float)labelGems.text.Length*-13f - 130;
		objectToPos.localPosition = new Vector3(diff, objectToPos.localPosition.y, objectToPos.localPosition.z);
	}
}
