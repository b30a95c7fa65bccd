/*
 * Scrolls a transform with the first touch's movement inside scrollRect, or with the arrow keys,
 * once setScrollData has given the element size and count. Each frame a spring pulls the position
 * back toward 0 or toward the end of the content. The result is written to scrollTarget's local
 * position.
 */
using UnityEngine;

public class viewScroller : MonoBehaviour {
	public bool scrollVertical = true;
	public bool scrollHorizontal = false;
	
	public Rect scrollRect;

	public UIPanel scrollPanel;
	public Transform scrollTarget;

	Vector2 scrollPos;
	Vector2 scrollBuffer;

	float friction = 0;
	float backForce;

	Vector2 elementSize;
	Vector2  unionSize;
	int elementCount;
	bool activated;
	
	void Start () {
		DiagnosticManager.StartBegin(this);

		friction = 3f;
		backForce = 10f;

		// With a clip panel, the touch area takes the panel's clip size and is centred on the
		// screen.
		if(scrollPanel != null) {
			scrollRect.width = scrollPanel.clipRange.z;
			scrollRect.height = scrollPanel.clipRange.w;
			scrollRect.x = (Screen.width - scrollRect.width) / 2;
			scrollRect.y = (Screen.height- scrollRect.height) / 2;
		}

		DiagnosticManager.StartEnd(this);
	}
	
	void Update () {
		if(activated) {
			updateScoller();
		}
	}
	
	public void setScrollData (scrollerData data) {
		elementSize = data.elementSize;
		elementCount = data.elementCount;
		
		// Content length is element size times count on each axis; for example, 5 elements of 100
		// units give 500.
		unionSize.x = elementSize.x * elementCount;
		unionSize.y = elementSize.y * elementCount;

		Debug.Log("unionSize: " + unionSize);
		
		activated = true;
	}
	
	void updateScoller () {
		if (Input.touchCount > 0) {
			Touch t = Input.GetTouch(0);
			if(scrollRect.Contains(t.position)) {
				scrollPos += t.deltaPosition;
			}

			if(!scrollVertical) {
				scrollPos.y = 0;
			}
			
			if(!scrollHorizontal) {
				scrollPos.x = 0;
			}
			
		}
		
		//keyboard control for simulator/editor
		if(Input.GetKey(KeyCode.UpArrow)) {
			scrollPos += (new Vector2(0,10));
		}
		if(Input.GetKey(KeyCode.DownArrow)) {
			scrollPos -= (new Vector2(0,10));
		}

		Vector2 scrollAcc = Vector2.zero;

		// Example: content 500 tall in a 300-high rect allows 0 to 200. At 230, scrollAcc.y is
		// -30, and with backForce 10 and 0.02 s frames the position moves back by 6. Content
		// shorter than the rect is pulled back to 0.
		if(scrollPos.y < 0) {
			scrollAcc.y = -scrollPos.y;
		}
		else if(unionSize.y > scrollRect.height) {
			float difHeight = unionSize.y - scrollRect.height;
			if(scrollPos.y > difHeight) {
				scrollAcc.y = -(scrollPos.y - difHeight);
			}
		} else {
			scrollAcc.y = -scrollPos.y;
		}
			
		scrollBuffer -= friction * scrollBuffer  * Time.deltaTime;
		scrollPos += scrollAcc * Time.deltaTime * backForce;
		scrollPos += scrollBuffer;
		
		scrollTarget.localPosition = new Vector3(scrollPos.x, scrollPos.y, scrollTarget.localPosition.z);
		
	}
	
	public struct scrollerData {
		public Vector2 elementSize;
		public int elementCount;
	}
}
