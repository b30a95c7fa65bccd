using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
Behaviour for the 'page dots' in the shop. 
*/
public class shop_setScrollPoint : MonoBehaviour {
	//Stores the own id
	public int pointID;
	//Stores the widget for fading
	private UIWidget widget;
	//Stores the local color for fading interaction
	private Color mLocalColor;

	//The start id of the scrollpoint at the start of the shop
	private int startItemID;
	//The current ID of the point in the object itself
	public int curSelID;

	//Roots and groups for the 'forward disabling'
	private GameObject[] roots;
	private GameObject root;

	//Sprite kept to change between green and blue
	public UISprite dotImg;

	void Start () {
        DiagnosticManager.StartBegin(this);

		//Getting widget and saving local color
		widget = ((Component)transform).gameObject.GetComponent<UIWidget>();
		// Keeping the original RGB lets the active state change only the alpha.
		mLocalColor = widget.color;

		//Setting the start id
		startItemID = 0;

		//Updating the scrollpoint appearance by checking whether the current scrollpoint id is identical with the start id
		updateScrollPoint (startItemID);

		// scroll uses root, so it must not run before Start has found the object tagged root.
		root = GameObject.FindWithTag ("root");

        DiagnosticManager.StartEnd(this);
	}

	void Update () {
		//If current id is identical with the point itself then disable point for further interaction
		if (curSelID == pointID) {
			// Uses the legacy collider shortcut, so the point needs a Collider on its own
			// GameObject. The selected dot stops taking taps.
			collider.enabled = false;
		}
	}

	//Updates the appearance of the point according to whether it is activated or not
	void updateScrollPoint (int curItemID) {
		//Saving current ID
		curSelID = curItemID;

		//Deciding for one of the states
		if (pointID == curItemID) {
			//Activated state

			//Set the scale
			transform.localScale = new Vector3 (30, 30, 1);

			//Set the specific sprite
			dotImg.spriteName = "button_dot_gruen";

			//Fade
			widget.color = new Color (mLocalColor.r, mLocalColor.g, mLocalColor.b, 1);

			//Disable collider
			collider.enabled = false;
		} else {
			//Deactivated state

			//Set the scale
			transform.localScale = new Vector3 (24, 24, 1);

			//Set the specific sprite
			dotImg.spriteName = "button_dot_blau";

			//Enable collider
			collider.enabled = true;
		}
	}

	//Behaviour for scrolling
	public IEnumerator scroll () {
		//Decision over moving the scroll down or up
		if (pointID > curSelID) {
			//Scroll down; calculation of turns and scroll time dependent of the amount of turns
			int turn = pointID - curSelID;
			// Farther jumps use shorter steps. 1 page gives 6/19 ≈ 0.32 s and 5 pages give 2/19 ≈
			// 0.11 s. From 6 pages on the value drops below 0.1 s and is clamped.
			float duration = (7 - turn) / 19f;
			if (duration < 0.1f) {
				duration = 0.1f;
			}

			//Enabling forward disabling according to the scrol duration
			root.GetComponent<forwardDisable> ().duration = (duration * turn) + (duration * 1.25f) + 0.15f;
				
			//Scrolling
			for (int i = 0; i < turn -1; i++) {
				root.gameObject.GetComponent<viewSlider> ().scrollDownFast (duration);
				// Waits one step before starting the next, so the steps do not overlap.
				yield return StartCoroutine (waitTillSmall(duration));
			}
				// The last step runs 1.25× longer and is not awaited. The forwardDisable time
				// covers it plus one spare step and 0.15 s, e.g. 3 pages: 3×0.21 + 0.26 + 0.15 ≈
				// 1.04 s.
				root.gameObject.GetComponent<viewSlider> ().scrollDownFast (duration*1.25f);
		} else {
			//Scroll up; calculation of turns and scroll time dependent of the amount of turns
			int turn = curSelID - pointID;
			// Same timing rule as scrolling down.
			float duration = (7 - turn) / 19f;
			if (duration < 0.1f) {
				duration = 0.1f;
			}

			//Enabling forward disabling according to the scroll duration
			root.GetComponent<forwardDisable> ().duration = (duration * turn) + (duration * 1.25f) + 0.15f;

			//Scrolling
			for (int i = 0; i < turn -1; i++) {
				root.gameObject.GetComponent<viewSlider> ().scrollUpFast (duration);
				yield return StartCoroutine (waitTillSmall(duration));
			}
				root.gameObject.GetComponent<viewSlider> ().scrollUpFast (duration*1.25f);
		}
	}

	//Triggering small pause for more appealing scrolling
	IEnumerator waitTillSmall (float waitTime) {
		yield return new WaitForSeconds (waitTime);
	}
}
