/*
 * Builds dialog boxes from a GUI prefab and a dBoxData description. create loads the prefab named
 * by boxType and points every button at the caller's host and callback. For the chosen button
 * group, it adds two forwarded calls per button: the callback with that button's ID, then
 * "destroyWindow" on data.parent. It then fills the text, headline and image, places them with
 * posItem relative to the background, and shows only the selected button group. The static
 * constructor subscribes destroyDialogBox to the destroy event on the class's first use.
 */
using UnityEngine;
using System;
using System.Collections;
using pririTo;

//Description: Manages the Dialog Box
public class dBoxData{
	public Texture2D image;
	/// <summary>
	/// Shared by every dBoxData; its keys are replaced only when text or headline is assigned, so
	/// it must be filled before those assignments.
	/// </summary>
	public static Hashtable textReplacer;
	public string boxType = "stdBox";
	/// <summary>
	/// Selects which button group is shown. 0 shows none; 1 to 3 pick btn_mode_1 to btn_mode_3.
	/// </summary>
	public int btnMode = 0;
	public bool ignorePosition = false;
	
	/// <summary>
	/// x and y are 0 to 1 fractions across the background, as used by posItem; z becomes the widget
	/// depth.
	/// </summary>
	public Vector3 headlinePos;
	public Vector3 textPos;
	public Vector3 imgPos;
	
	/// <summary>
	/// Only the x component is used, as a uniform multiplier on the widget's scale.
	/// </summary>
	public Vector3 headlineScale;
	public Vector3 textScale;
	public Vector3 imgScale;
	
	/// <summary>
	/// Cast to UIWidget.Pivot, so it must be a valid member index of that enum.
	/// </summary>
	public int headlineAlign = 4;
	public int textAlign = 4;
	public int imgAlign = 4;
	
	public Vector3 winSize = new Vector3(1f, 1f, 1f);
	
	public GameObject host;
	public GameObject parent;
	
	public bool popUp = false;
	public bool internetRequired = false;
	
	string t;
	public string text{
        get { return t; }
        set {
            string s = value;
            if (textReplacer != null) {
                foreach (string toRep in textReplacer.Keys) {
                    // Key order follows Hashtable enumeration. For example, {"[gems]": 500} turns
                    // "pay [gems] gems" into "pay 500 gems".
                    s = s.Replace(toRep, textReplacer[toRep].ToString());
                }
            }
            t = s;
		}
    }
	
	string h;
	public string headline{
        get { return h; }
        set {
            string s = value;
            if (textReplacer != null) {
                foreach (string toRep in textReplacer.Keys) {
                    s = s.Replace(toRep, textReplacer[toRep].ToString());
                }
            }
			 h = s;
		}
    }
}

public static class dBoxManager {
	static dBoxManager(){
		Messenger.AddListener<GameObject>(EventName.dBoxManager.DestroyDialogBox, destroyDialogBox);
	}
	
	public static GameObject create(dBoxData data, string functionName){
		// The prefab must exist under Resources/GUI with that boxType name.
		GameObject host = UnityEngine.Object.Instantiate(Resources.Load("GUI/"+data.boxType))as GameObject;
		float UIResizer = host.GetComponent<UIRoot>().manualHeight;
		
		Transform panel = host.transform.Find("Camera/Anchor/Panel");
		Transform headline = host.transform.Find("Camera/Anchor/Panel/Label_headline");
		Transform text = host.transform.Find("Camera/Anchor/Panel/Label_txt");
		Transform bg = host.transform.Find("Camera/Anchor/Panel/bg");
		Transform img = host.transform.Find("Camera/Anchor/Panel/img");
		Transform btn = host.transform.Find("Camera/Anchor/Panel/btn_mode_1");
		Transform btn2 = host.transform.Find("Camera/Anchor/Panel/btn_mode_2");
		Transform btn3 = host.transform.Find("Camera/Anchor/Panel/btn_mode_3");
		
		// Some prefabs keep the headline under a second anchor and panel.
		if(headline == null){
			headline = host.transform.Find("Camera/Anchor2/Panel2/Label_headline");	
		}
		
		// The true argument includes inactive buttons, so hidden button groups are wired as well.
		cButton[] uiButtons = host.GetComponentsInChildren<cButton>(true);
		
		foreach(cButton btnItem in uiButtons){
			btnItem.SetTargetObject(data.host);
			btnItem.SetCallbackMethod(functionName);
			btnItem.SetDialogBoxObject(host);
		}
		
		Transform targetBtn = null;
		
		switch(data.btnMode){
			// Mode 0, and any value outside 1 to 3, leaves targetBtn null, so no per-button calls
			// are added.
			case(0): targetBtn = null; break;
			case(1): targetBtn = btn; break;
			case(2): targetBtn = btn2; break;
			case(3): targetBtn = btn3; break;
		}
		
		if(targetBtn != null){
			
			// Every child of the group must carry a cButton. The callback is added before the
			// destroy call, so it runs with the box still present.
			foreach(Transform btnObj in targetBtn){
				forwardFuncDef fFunc = new forwardFuncDef();
				fFunc.name = functionName;
				fFunc.targets = new GameObject[1];
				fFunc.targets[0] = data.host;
				fFunc.paramInt = new int[1];
				fFunc.paramInt[0] = btnObj.gameObject.GetComponent<cButton>().btnID;
				btnObj.gameObject.GetComponent<cButton>().uiFunctions.Add(fFunc);
				
				// Only the button whose ID is 1 is marked as needing internet.
				if(fFunc.paramInt[0] == 1 && data.internetRequired){
					btnObj.gameObject.GetComponent<cButton>().internetRequired = true;	
				}
				
				forwardFuncDef fFunc2 = new forwardFuncDef();
				fFunc2.name = "destroyWindow";
				fFunc2.targets = new GameObject[1];
				fFunc2.targets[0] = data.parent;
				fFunc2.paramGameObj = new GameObject[1];
				fFunc2.paramGameObj[0] = host;
				
				btnObj.gameObject.GetComponent<cButton>().uiFunctions.Add(fFunc2);
				
				// data.parent must be set for modes 1 to 3, because its name is read for each
				// button.
				Debug.Log ("data.parent: " + data.parent.name);
			}
		}
		
		panel.localScale = data.winSize;
		
		// An unset text is null, which differs from string.Empty, so only an explicit empty string
		// skips this block.
		if(data.text != string.Empty){
			text.GetComponent<UILabel>().text = data.text;
			
			if(!data.ignorePosition){
				posItem(text, data.textPos, UIResizer, bg, data.winSize);	
			}
			text.GetComponent<UILabel>().pivot = (UIWidget.Pivot)data.textAlign;
			
			if(!data.ignorePosition){
				// z is truncated to an int, so 2.7 gives depth 2.
				text.GetComponent<UIWidget>().depth = (int)data.textPos.z;	
			}
			
			text.localScale *= data.textScale.x;
		}
		
		if(data.headline != string.Empty){
			headline.GetComponent<UILabel>().text = data.headline;
			if(!data.ignorePosition){
				posItem(headline, data.headlinePos, UIResizer, bg, data.winSize);
			}
			headline.GetComponent<UILabel>().pivot = (UIWidget.Pivot)data.headlineAlign;
			
			if(!data.ignorePosition){
				headline.GetComponent<UIWidget>().depth = (int)data.headlinePos.z;	
			}
			
			headline.localScale *= data.headlineScale.x;
		}
		
		if(data.image == null){
			if(img){
				UITexture t = (UITexture)img.GetComponent<UITexture>();
				if(t){
					t.enabled = false;
				}
			}
		}else{
			
			// The material is copied so that setting the texture does not change the prefab's
			// shared material.
			Material mat = new Material(img.GetComponent<UITexture>().material);
			mat.mainTexture = data.image;
			img.GetComponent<UITexture>().material = mat;
				
			if(!data.ignorePosition){
				posItem(img, data.imgPos, UIResizer, bg, data.winSize);
				img.GetComponent<UIWidget>().depth = (int)data.imgPos.z;
			}
				
			UITexture imgTexture = (UITexture)img.GetComponent<UITexture>();
			imgTexture.pivot = (UIWidget.Pivot)data.imgAlign;
				
			imgTexture.enabled = false; // disable texture renderer before resizing
			img.localScale = pririTo.hlpManager.image.setImageSize(data.imgScale, data.image); 
			imgTexture.enabled = true;
		}
		
		if(data.popUp){
			panel.localScale = Vector3.zero;
			// The tween ends at Vector3.one, not at winSize.
			TweenScale popT = TweenScale.Begin(panel.gameObject, 0.35f, Vector3.one);
			popT.method = UITweener.Method.EaseOut;
		}
		
		
		// Shows only the chosen group. Values outside 0 to 3 match no case, which leaves the
		// groups as in the prefab and skips swapFonts.
		switch(data.btnMode){
			case(0): 
				if(btn){
					btn.gameObject.SetActiveRecursively(false);
				}
				if(btn2){
					btn2.gameObject.SetActiveRecursively(false);
				}
				if(btn3){
					btn3.gameObject.SetActiveRecursively(false);
				}
				pririTo.Singleton<langManager>.instance.swapFonts();
			break;
			
			case(1): 
				if(btn){
					btn.gameObject.SetActiveRecursively(true);
				}
				if(btn2){
					btn2.gameObject.SetActiveRecursively(false);
				}
				if(btn3){
					btn3.gameObject.SetActiveRecursively(false);
				}
				pririTo.Singleton<langManager>.instance.swapFonts();
			break;
			case(2): 
				if(btn){
					btn.gameObject.SetActiveRecursively(false);
				}
				if(btn2){
					btn2.gameObject.SetActiveRecursively(true);
				}
				if(btn3){
					btn3.gameObject.SetActiveRecursively(false);
				}
				pririTo.Singleton<langManager>.instance.swapFonts();
			break;
			case(3): 
				if(btn){
					btn.gameObject.SetActiveRecursively(false);
				}
				if(btn2){
					btn2.gameObject.SetActiveRecursively(false);
				}
				if(btn3){
					btn3.gameObject.SetActiveRecursively(true);
				}
				pririTo.Singleton<langManager>.instance.swapFonts();
			break;
		}
		
		return host;
	}
	
	public static void destroyDialogBox(GameObject gO){
		// Unity's null check also catches an object that has already been destroyed.
		if(gO != null){
			UnityEngine.Object.Destroy(gO);	
		}
	}
	
	private static void posItem(Transform widgetToPos, Vector3 posValue, float UIResizer, Transform bg, Vector3 winSize){
		
		float bgW = bg.localScale.x / 2f;
		float bgH = bg.localScale.y / 2f;
		
		// Maps 0 to 1 onto minus to plus half the background width. For example, a background
		// scale x of 400 gives bgW 200, and x 0.75 gives (1.5 − 1) × 200 = 100.
		float widgetPosX = (((posValue.x / 0.5f) - 1.0f )* (bgW));
		float widgetPosY = (((posValue.y / 0.5f) - 1.0f )* (bgH));
		
		// Both offsets are multiplied by winSize.x. z is fixed at −0.01.
		widgetToPos.localPosition = new Vector3(widgetPosX * winSize.x, widgetPosY * winSize.x, -0.01f);
	}
}
