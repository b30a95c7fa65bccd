/*
 * Builds dialog boxes from a prefab and then runs each one as a HUD element that polls touches
 * itself. create instantiates dBoxType, which must carry this same component, and fills in its
 * texture, size, text and type. It then starts the box's setMessageData coroutine on the creating
 * object and plays the pop-up sound. Once its lock clears, the new box checks its buttons in
 * FixedUpdate. It sends 1 for accept, 0 for cancel or no argument for Next to its host or its
 * parents, and then destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class dialogBox_ : MonoBehaviour {
	
	private globals global;
	
	public GameObject dBoxType;
	
	public hudTransform hudTrans;
	public GUIText txt;
	public GUIText txtSmall;
	public GUITexture bg;
	public GUITexture img;
	public GUITexture accept;
	public GUITexture cancel;
	public GUITexture next;
	
	public AudioClip aClip;
	
	public GameObject dBoxHost;//object to call function on
	
	private string funcName;
	private int boxType;// 0 - next, 1 - ok/cancel, others - no buttons
	
	private bool touchLocked;
	private Rect arenaButtonRect;
	
	/// <summary>
	/// Each created box holds its own GameObject here; on the creator, this holds the most recently
	/// created box.
	/// </summary>
	public GameObject currentDialogBox;
	private dialogBox_ currentDialogBoxScript;
	
	public virtual void Awake (){
		// Input stays locked from creation until the 0.25 s wait in setMessageData ends.
		touchLocked = true;
	}
	
	public void Start (){
		GameObject glob = GameObject.FindWithTag ("globals");
		if(glob)
			global = (globals) glob.GetComponent ("globals");
	}
	
	public virtual GameObject create(float wRatio, float hRatio, string t, string funcName, Texture2D tex, int bType){
		
		currentDialogBox = (GameObject)Instantiate (dBoxType);
		currentDialogBox.transform.position = Vector3.zero;
		// This overload parents the box under the creator, so SendMessageUpwards from the box can
		// reach this object; the overload that takes a host does not parent it.
		currentDialogBox.transform.parent = transform;

		currentDialogBoxScript = (dialogBox_)currentDialogBox.GetComponent(typeof(dialogBox_));
		currentDialogBoxScript.currentDialogBox = currentDialogBox;
		
		currentDialogBoxScript.setImage(tex);
		currentDialogBoxScript.setSize(wRatio, hRatio);
		currentDialogBoxScript.setText(t);
		currentDialogBoxScript.setType(bType);
		// The coroutine runs on this creator, not on the new box, so it stops if the creator is
		// deactivated or destroyed before the 0.25 s have passed.
		StartCoroutine(currentDialogBoxScript.setMessageData(funcName));
		
		currentDialogBoxScript.playPopUpSound();
		
		return currentDialogBox;
	}
	
	public virtual GameObject create(float wRatio, float hRatio, string t, string funcName, Texture2D tex, int bType, GameObject dBoxHost){
		
		currentDialogBox = (GameObject)Instantiate (dBoxType);
		currentDialogBox.transform.position = Vector3.zero;
		
		currentDialogBoxScript = 	(dialogBox_)currentDialogBox.GetComponent(typeof(dialogBox_));
		currentDialogBoxScript.dBoxHost = dBoxHost;
		currentDialogBoxScript.currentDialogBox = currentDialogBox;
		currentDialogBoxScript.setSize(wRatio, hRatio);
		currentDialogBoxScript.setText(t);
		currentDialogBoxScript.setType(bType);
		currentDialogBoxScript.setImage(tex);
		StartCoroutine(currentDialogBoxScript.setMessageData(funcName));
		currentDialogBoxScript.playPopUpSound();
		
		return currentDialogBox;
	}
	
	public virtual void setImage(Texture2D tex){
		if(tex)
			img.texture = tex;
		else
			img.enabled = false;
	}
	
	public virtual void setType(int bType){
		boxType = bType;
		//0 = Next
		if(boxType == 0){
			next.enabled = true;
			accept.enabled = false;
			cancel.enabled = false;
		} //1 = Yes / No
		else if(boxType == 1){
			next.enabled = false;
			accept.enabled = true;
			cancel.enabled = true;
		}//Others
		else{
			next.enabled = false;
			accept.enabled = false;
			cancel.enabled = false;
		}
	}
	
	public virtual void setSize(float wRatio, float hRatio){
		bg = hudTrans.addPosToPixelInset (bg);
		next = hudTrans.addPosToPixelInset (next);
		accept = hudTrans.addPosToPixelInset (accept); 
		cancel = hudTrans.addPosToPixelInset (cancel);
		
		hudTrans.setScale (txt.transform, 0.365f);
		hudTrans.setScale (txtSmall.transform, 0.18f);
		// The aspect ratio is width over height, so a 200x100 texture passes 2.0.
		img = hudTrans.setSize(img, 2, (float)img.texture.width/img.texture.height);
	}
	
	public virtual void setText(string t){
		txt.text =t;
	}
	
	public virtual void setTextSmall(string t){
		txtSmall.text =t;
	}
	
	public virtual void setSound(AudioClip aC){
		audio.clip = aC;
	}
	
	public virtual void playPopUpSound(){
		audio.Play();
	}
	
	public virtual IEnumerator setMessageData(string fName){
		funcName = fName;
		
		if(funcName == string.Empty)
			funcName = "boxTouched";
		
		yield return new WaitForSeconds(0.25f);
		touchLocked = false;
	}
	
	public virtual void FixedUpdate (){
		//standard dialogBox
		dialogBox_ o = this;
		// Only types 0 and 1 poll buttons; no touch is checked here for other types.
		if(!touchLocked){
		
			if(boxType ==0){
				if(hudTrans.getButtonTouch (next, false)){
					if(dBoxHost)
						dBoxHost.SendMessage(funcName);
					else
						SendMessageUpwards(funcName);
					
					touchLocked = true;
					StartCoroutine(o.destroyDialogBox());
				}
			}
			
			if(boxType ==1){
				if(hudTrans.getButtonTouch (accept, false)){
					if(dBoxHost)
						dBoxHost.SendMessage(funcName, 1 );
					else	
						SendMessageUpwards(funcName, 1 );
					
					touchLocked = true;
					StartCoroutine(o.destroyDialogBox());
				}
				
				if(hudTrans.getButtonTouch (cancel, false)){
					if(dBoxHost)
						dBoxHost.SendMessage(funcName, 0 );
					else
						SendMessageUpwards(funcName, 0 );
					
					touchLocked = true;
					StartCoroutine(o.destroyDialogBox());
				}
			}			
		}
	}
	
	
	IEnumerator destroyDialogBox(){
		if(global){
			// Player touches are off for 0.1 s before the box is removed, but only when Start
			// found a globals object.
			global.playerCtrl.deactivateTouches();
			yield return new WaitForSeconds(0.1f);
			global.playerCtrl.activateTouches();
		}
		Destroy (gameObject);
	}
}
