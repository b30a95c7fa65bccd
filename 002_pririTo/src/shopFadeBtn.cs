/*
 * Fades the child image btnRightImg in or out in steps. Start applies the inspector alpha. fadeBtn
 * must be started as a coroutine; it steps alpha by 0.1 every 0.02 seconds and then sets the exact
 * end value.
 */
using UnityEngine;
using System.Collections;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class shopFadeBtn : MonoBehaviour {

	private UIWidget widget;
	private Transform tweenTarget;

	private Color mLocalColor;
	private Color finalColor;

	public float alpha;
	public float vis = 1;
	
	private float a;
	
	void Start () {
DiagnosticManager.StartBegin(this);

		Transform btnRightImg = transform.Find("btnRightImg");
		widget = btnRightImg.gameObject.GetComponent<UIWidget>();
		if(widget != null){
			mLocalColor = widget.color;
			finalColor = new Color(mLocalColor.r, mLocalColor.g, mLocalColor.b, alpha);
			widget.color = finalColor;
		}

DiagnosticManager.StartEnd(this);
	}

	public IEnumerator fadeBtn(forwardFuncDef param){

		// True fades out to 0; false fades in to 1.
		bool visible = param.paramBool[0];
		if(visible){
			float fadeTime = 0.02f;
			if(widget != null){
				alpha = widget.color.a;
				// Starting from 1.0, this draws 1.0, 0.9 and so on down to about 0.1. The line
				// after the loop then sets exactly 0, after roughly ten waits, or about a fifth of
				// a second.
				while(alpha>0.0f){
					// finalColor keeps the rgb captured in Start; only alpha changes.
					finalColor = new Color(finalColor.r, finalColor.g, finalColor.b, alpha);
					widget.color = finalColor;
					yield return StartCoroutine(waitTillSmall(fadeTime));
					alpha = alpha - 0.1f;
				}
				alpha = 0.0f;
				finalColor = new Color(finalColor.r, finalColor.g, finalColor.b, alpha);
				widget.color = finalColor;
			}
		}else{
			float fadeTime = 0.02f;
			if(widget != null){
				alpha = widget.color.a;
				while(alpha<1.0f){
					finalColor = new Color(finalColor.r, finalColor.g, finalColor.b, alpha);
					widget.color = finalColor;
					yield return StartCoroutine(waitTillSmall(fadeTime));
					alpha = alpha + 0.1f;
				}
				alpha = 1.0f;
				finalColor = new Color(finalColor.r, finalColor.g, finalColor.b, alpha);
				widget.color = finalColor;
			}
		}
	}
	
	private IEnumerator waitTillSmall(float waitTime){
		yield return new WaitForSeconds(waitTime);
	}


}
