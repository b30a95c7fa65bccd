using UnityEngine;
using System;

[Serializable]
public class hudTransform : MonoBehaviour
{
	int sWidth;
	int sHeight;
	float sRatio;

	bool touchReleased; // only used for touch devices to ensure touch object is not repeated every frame if held down

	public GUITexture	guiHeadline;
	public GUIText		guiHeadlineText;

	public hudTransform() {
	}

	public virtual void Awake() {
		sWidth = Screen.width;
		sHeight = Screen.height;
		// Screen size is captured once here; later resolution or orientation changes are not
		// picked up. For example, 1920x1080 gives sRatio 1.777.
		sRatio = (float)sWidth / sHeight;
	}

	public virtual void Start() {
		if (guiHeadline) {
			guiHeadline.enabled = false;
			// The order matters. Size comes first because setPosition centres on
			// pixelInset.width/2. Position must be computed before resetTransform, which zeroes
			// the transform.position it reads.
			guiHeadline = setSize(guiHeadline, 2, 1);
			guiHeadline = setPosition(guiHeadline);
			guiHeadline = resetTransform(guiHeadline);
		}

		if (guiHeadlineText) {
			guiHeadlineText.enabled = false;
			// With a 16:9 screen the x scale becomes 0.35/1.777 ≈ 0.197 and the y scale stays
			// 0.35.
			setScale(guiHeadlineText.transform, 0.35f);
		}
	}

	public virtual GUITexture setGuiTextureTransform(GUITexture guiTex, float ratio, float heightRatio) {	
		// Height comes from the width rather than sHeight, so the image keeps its aspect on any
		// screen. For example, sWidth 960 with ratio 2 gives width 480; heightRatio 1.5 then gives
		// height 320. A ratio or heightRatio of 0 produces an infinite size.
		float width = Mathf.Round(sWidth/ratio);
		// set the width of the pixel inset to be the same as what was input for the method
		Rect pixelInset = guiTex.pixelInset;
			pixelInset.width = width;
			guiTex.pixelInset = pixelInset;

		float height = Mathf.Round(sWidth/ratio/heightRatio);
		// set the height of the pixel inset to be the same as what was passed into the method
		pixelInset = guiTex.pixelInset;
			pixelInset.height = height;
			guiTex.pixelInset = pixelInset;

		// get the top left (x) coordinate of where we want the pixel inset to go
		// set the x coordinate from the input value after it has been calculated
		float guiPosX = Mathf.Round(guiTex.transform.position.x*sWidth - guiTex.pixelInset.width/2);
		pixelInset = guiTex.pixelInset;
			pixelInset.x = guiPosX;
			guiTex.pixelInset = pixelInset;

		// get the top left (y) coordinate of where we want the pixel inset to go
		float guiPosY = Mathf.Round(guiTex.transform.position.y*sHeight - guiTex.pixelInset.height/2);
		// set the y coordinate from the input value after it has been calculated
		pixelInset = guiTex.pixelInset;
			pixelInset.y = guiPosY;
			guiTex.pixelInset = pixelInset;

		// set the x position to 0
		var guiPos = 0;
		Vector3 position = guiTex.transform.position;
			position.x = guiPos;
			guiTex.transform.position = position;
		// set the y position to 0
		guiPos = 0;
		position = guiTex.transform.position;
			position.y = guiPos;
			guiTex.transform.position = position;
		// set the x scale to 0
		guiPos = 0;
		Vector3 localScale = guiTex.transform.localScale;
			localScale.x = guiPos;
			guiTex.transform.localScale = localScale;
		// set the y scale to 0
		guiPos = 0;
		localScale = guiTex.transform.localScale;
			localScale.y = guiPos;
			guiTex.transform.localScale = localScale;
		
		// return the transformed GUITexture
		return guiTex;
	} // end setGuiTextureTransform

	/// <summary>
	/// This gives the same sizing and centring as setGuiTextureTransform. The position comes from
	/// xPos/yPos in 0..1 instead of a transform, and the result is in screen pixels.
	/// </summary>
	public virtual Rect setRectTransform(Rect rect, float ratio, float heightRatio, float xPos, float yPos) {	
		float width = Mathf.Round(sWidth/ratio);
		// set the width of the pixel inset to be the same as what was input for the method
		rect.width = width;

		float height = Mathf.Round(sWidth/ratio/heightRatio);
		// set the height of the pixel inset to be the same as what was passed into the method
		rect.height = height;

		// get the top left (x) coordinate of where we want the pixel inset to go
		// set the x coordinate from the input value after it has been calculated
		float guiPosX = Mathf.Round(xPos*sWidth - rect.width/2);
		// set the x coordinate from the input value after it has been calculated
		rect.x = guiPosX;

		// get the top left (y) coordinate of where we want the pixel inset to go
		float guiPosY = Mathf.Round(yPos*sHeight - rect.height/2);
		// set the y coordinate from the input value after it has been calculated
		rect.y = guiPosY;
		
		// return the transformed Rect
		return rect;
	} // end setRectTransform

	public virtual Rect setRectTransformLeftAlign(Rect rect, float ratio, float heightRatio, float xPos, float yPos) {	
		float width = Mathf.Round(sWidth/ratio);
		// set the width of the pixel inset to be the same as what was input for the method
		rect.width = width;

		float height = Mathf.Round(sWidth/ratio/heightRatio);
		// set the height of the pixel inset to be the same as what was passed into the method
		rect.height = height;

		// get the left (x) coordinate of where we want the pixel inset to go
		// set the x coordinate from the input value after it has been calculated
		float guiPosX = Mathf.Round(xPos*sWidth);
		// set the x coordinate from the input value after it has been calculated
		rect.x = guiPosX;

		// get the top left (y) coordinate of where we want the pixel inset to go
		float guiPosY = Mathf.Round(yPos*sHeight - rect.height/2);
		// set the y coordinate from the input value after it has been calculated
		rect.y = guiPosY;
		
		// return the transformed Rect
		return rect;
	} // end setRectTransformLeftAlign

	// for making a GUITexture appear in the position where it is currently. 
	// this makes pixelInset x,y = the same as transform.position.x and .y
	public virtual GUITexture setPosition(GUITexture guiTex) {
		float guiPosX = Mathf.Round(guiTex.transform.position.x*sWidth - guiTex.pixelInset.width/2);
		Rect pixelInset = guiTex.pixelInset;
			pixelInset.x = guiPosX;
			guiTex.pixelInset = pixelInset;

		float guiPosY = Mathf.Round(guiTex.transform.position.y*sHeight - guiTex.pixelInset.height/2);
		pixelInset = guiTex.pixelInset;
			pixelInset.y = guiPosY;
			guiTex.pixelInset = pixelInset;
		return guiTex;
	} // end setPosition

	// this makes current position = pixelInset x,y + transform.position.x/y
	public virtual GUITexture addPosToPixelInset(GUITexture guiTex) {
		// The inset offset is kept and the viewport position in pixels is added to it. With inset
		// x -50, position.x 0.25 and sWidth 800, the result is 150.
		float guiPosX = guiTex.pixelInset.x + Mathf.Round(guiTex.transform.position.x*sWidth);
		Rect pixelInset = guiTex.pixelInset;
			pixelInset.x = guiPosX;
			guiTex.pixelInset = pixelInset;

		float guiPosY = guiTex.pixelInset.y + Mathf.Round(guiTex.transform.position.y*sHeight);
		pixelInset = guiTex.pixelInset;
			pixelInset.y = guiPosY;
			guiTex.pixelInset = pixelInset;

		// reset position back to 0,0
		var guiPos = 0;
		Vector3 position = guiTex.transform.position;
			position.x = guiPos;
			guiTex.transform.position = position;
		guiPos = 0;
		position = guiTex.transform.position;
			position.y = guiPos;
			guiTex.transform.position = position;

		return guiTex;
	} // end addPosToPixelInset

	public virtual GUITexture resetTransform(GUITexture guiTex) {
		var guiPos = 0;
		Vector3 position = guiTex.transform.position;
			position.x = guiPos;
			guiTex.transform.position = position;
		guiPos = 0;
		position = guiTex.transform.position;
			position.y = guiPos;
			guiTex.transform.position = position;
		return guiTex;
	} // end resetTransform

	public virtual GUITexture setSize(GUITexture guiTex, float ratio, float heightRatio) {
		//set the width and height from the video ratio input
		float width = Mathf.Round(sWidth/ratio);
		// set the width of the pixel inset to be the same as what was input for the method
		Rect pixelInset = guiTex.pixelInset;
		pixelInset.width = width;
		guiTex.pixelInset = pixelInset;

		float height = Mathf.Round(sWidth/ratio/heightRatio);
		// set the height of the pixel inset to be the same as what was passed into the method
		pixelInset = guiTex.pixelInset;
		pixelInset.height = height;
		guiTex.pixelInset = pixelInset;
		
		// return the transformed GUITexture
		return guiTex;
	}

	// for GUITexts only. Only scales the text horizontally, while also keeping it in proportion to the screen.
	// must only be used with GUITexts
	public virtual void setScale(Transform textTransform, float ratio) {
		// Dividing x by the screen aspect cancels the horizontal stretch of viewport space, so the
		// text keeps its proportions.
		float guiPos = ratio / sRatio;
		Vector3 localScale = textTransform.localScale;
		localScale.x = guiPos;
		textTransform.localScale = localScale;
		guiPos = ratio;
		localScale = textTransform.localScale;
		localScale.y = guiPos;
		textTransform.localScale = localScale;
	}

	public virtual int setPositionY(float guiPosY, int height) {
		// height/2 is integer division, so 101 gives 50 before the subtraction.
		guiPosY = guiPosY*sHeight - height/2;
		return (int)Mathf.Round(guiPosY);
	}

	public virtual int setPositionX(float guiPosX, int width) {
		guiPosX = guiPosX*sWidth - width/2;
		return (int)Mathf.Round(guiPosX);
	}

	// returning a boolean for a touch over a particular screen area
	// returns true only for the one press, not held (if you want it to return true only for a 
	// single touch even if held down then set the 2nd parameter heldDown is set to false)
	public virtual bool getButtonTouch(GUITexture hudButton, bool heldDown) {
		// is a touch device first and not a mac or windows etc
		
		// isn't a touch device
		if (Application.platform != RuntimePlatform.IPhonePlayer) {
			// left mouse button
			if (Input.GetMouseButton(0)) {
				// check if the screen position is in the button's area
				if (hudButton.pixelInset.Contains(Input.mousePosition)) {
					
					// Input.mousePosition is bottom-left based, the same space as pixelInset.
					return true;
				}
			}
		} else {
			// loop through all touches
			if (Input.touchCount > 0 && touchReleased == true) {
				// When heldDown is false the flag is cleared on the first touching frame, whether
				// or not the touch hits the button. Later frames return false until every finger
				// lifts. When heldDown is true, it keeps returning true while held.
				if (!heldDown)
					touchReleased = false;
				
				// Any finger inside the area is enough; the first match returns.
				for (int i = 0; i < Input.touches.Length; i++) {
					if (!heldDown)
						touchReleased = false;
					// check if the screen position is in the button's area
					if (hudButton.pixelInset.Contains(Input.touches[i].position)) {
						return true;
					}

				}
			}
			
			// if the touch is released then loop through it again
			if (Input.touchCount == 0)
				touchReleased = true;			
		}
		
		return false;
	} // end getButtonTouch1


	// returning a boolean for a touch over a particular screen area
	// returns true only for the one press, not held (if you want it to return true only for a 
	// single touch even if held down then set the 2nd parameter heldDown is set to false)
	// Rect version 
	public virtual bool getButtonTouch(Rect hudRect, bool heldDown) {
		// is a touch device first and not a mac or windows etc
		// isn't a touch device
		if (Application.platform != RuntimePlatform.IPhonePlayer) {
			// left mouse button
			if (Input.GetMouseButton(0)) {
				// check if the screen position is in the button's area
				if (hudRect.Contains(Input.mousePosition)) {
					return true;
				}
			}
		} else {
			// loop through all touches
			if (Input.touchCount > 0 && touchReleased == true) {
				// Here the flag is cleared only inside the loop, which has the same effect because
				// touchCount > 0 guarantees at least one pass.
				for (int i = 0; i < Input.touches.Length; i++) {
					if (!heldDown)
						touchReleased = false;
					// check if the screen position is in the button's area
					if (hudRect.Contains(Input.touches[i].position)) {
						return true;
					}

				}
			}
			
			// if the touch is released then loop through it again
			if (Input.touchCount == 0)
				touchReleased = true;			
		}

		return false;
	} // end getButtonTouch2


}
