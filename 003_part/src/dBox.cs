/*
 * Draws a modal dialog with Unity's immediate-mode GUI in a fixed 960x640 layout that is scaled to
 * the screen width, and reports the pressed button to a host object by message. A caller runs
 * initValues first, because it fixes the layout and the image scale and offset that setImage
 * reads. It then sets the text, image and type, starts setMessageData as a coroutine to name the
 * callback and unlock input, and calls setRender so that OnGUI draws anything. Each button press
 * sends its result, relocks input and starts the sound and self-destroy sequence.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class dBox : MonoBehaviour {

	private globals global;
	public AudioClip touchSound;

	public GUIStyle textStyle;
	public GUIStyle textStyleSmall;
	public GUIStyle butStyle;

	public string txt;
	public string txtSmall;

	public Texture2D bg;
	public Texture2D img;
	public Texture2D accept;
	public Texture2D cancel;
	public Texture2D next;
	public Texture2D firstButton;
	/// <summary>
	/// initValues reads these as ratios: width and height become the width and height ratios, and x
	/// and y become the centre as fractions of the layout.
	/// </summary>
	public Rect firstRectValues;
	public Texture2D secButton;
	public Rect secRectValues;

	private int commonWidth;
	private int commonHeight;
	/// <summary>
	/// 0 shows Next, 1 shows accept and cancel, and 2 shows the two custom buttons plus cancel; any
	/// other value draws no buttons.
	/// </summary>
	private int boxType;
	private string funcName;
	private float textOffsetY;
	private float imageOffsetY;
	private float imageScale;
	
	private Rect bgRect;
	private Rect txtRect;
	private Rect txtSmallRect;
	private Rect imgRect;

	private Rect rightButtonRect;
	private Rect leftButtonRect;
	private Rect firstRect;
	private Rect secRect;
	
	private bool render;
	/// <summary>
	/// While this is true, buttons are still drawn but presses are ignored. initValues sets it,
	/// setMessageData clears it after 0.25 s, and each press sets it again.
	/// </summary>
	private bool touchLocked;
	
	public GameObject dBoxHost;	

	public void Start (){
		GameObject glob = GameObject.FindWithTag ("globals");
		if(glob)
			global = (globals) glob.GetComponent ("globals");
	}

	public virtual void initValues(Vector3 offSet , GameObject host){
		dBox o = this;
		
		commonWidth = 960;
		commonHeight = 640;
		
		textOffsetY = offSet.x;
		imageOffsetY = offSet.y;
		imageScale = offSet.z;
		
		dBoxHost = host; //object to call function on
		touchLocked = true; // lock element to prevent touching
		
		//set all buttons and textbox
		bgRect = o.setTransform(bgRect, 0.8f ,0.5f, 0.5f, 0.5f);
		txtRect = o.setTransform(txtRect, 0 ,0, 0.5f, 0.4f);
		txtSmallRect = o.setTransform(txtSmallRect, 0 ,0, 0.5f, 0.5f);
		txtRect.y += Screen.height * textOffsetY;
		
		rightButtonRect = o.setTransform(rightButtonRect, 0.2f ,0.5f, 0.7725f, 0.685f);
		leftButtonRect = o.setTransform(leftButtonRect, 0.2f ,0.5f, 0.2325f, 0.685f);
		//additional values
		firstRect = o.setTransform(rightButtonRect, firstRectValues.width, firstRectValues.height, firstRectValues.x, firstRectValues.y);
		secRect = o.setTransform(leftButtonRect, secRectValues.width, secRectValues.height, secRectValues.x, secRectValues.y);
	}

	public virtual void OnGUI (){
		dBox o = this;
		
		if(!render)
			return;
		float hRatio = commonWidth;	
		// This is a uniform scale from the 960-wide layout to the screen width; a 1920-wide screen
		// gives 2, so the 768-wide background is drawn 1536 pixels wide.
		float ratio = Screen.width/hRatio; 
		Vector3 newscale = new Vector3(ratio, ratio, 1);
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, newscale);
		
		GUI.DrawTexture(bgRect, bg);
		
		if(img)
			GUI.DrawTexture(imgRect, img);
		
		if(txt != string.Empty)
			GUI.Label ( txtRect, txt, textStyle);
		
		if(txtSmall != string.Empty)
			GUI.Label ( txtSmallRect, txtSmall, textStyleSmall);
			
		if(boxType == 0 ){
			if( GUI.Button(rightButtonRect, next, butStyle) && !touchLocked)
				o.doNext();
		}
		
		if(boxType == 1 ){
			if( GUI.Button(rightButtonRect, accept, butStyle) && !touchLocked)
				o.doAccept();
			
			if( GUI.Button(leftButtonRect, cancel, butStyle) && !touchLocked)
				o.doCancel();
		}
		
		if(boxType == 2 ){
			if( GUI.Button(firstRect, firstButton, butStyle) && !touchLocked)
				o.doFirst();
		
			if( GUI.Button(secRect, secButton, butStyle) && !touchLocked)
				o.doSecond();
		
			if( GUI.Button(leftButtonRect, cancel, butStyle) && !touchLocked)
				o.doCancel();
		}
	}

	public virtual void setText(string cTxt){
		txt = cTxt;
	}

	public virtual void setTextSmall(string cTxt){
		txtSmall = cTxt;
	}

	public virtual void setImage(Texture2D cImg){
		dBox o = this;
		
		if(cImg){	
			img = cImg;
			float wr = img.width;
			float hr = img.height;
			
			// The image height is taken as a fraction of its width. A 200x100 image gives 0.5, so
			// with the default 0.5 width ratio it becomes 480x240, centred on the layout.
			float hRatio = 1/(wr/hr);
			
			float wRatio = 0.5f;
			if(imageScale !=0)
				wRatio = imageScale;
			
			imgRect = o.setTransform(imgRect, wRatio, hRatio, 0.5f, 0.5f);
			imgRect.y += Screen.height * imageOffsetY;
		}
	}

	public virtual void setType(int bType){
		boxType = bType;
	}

	public virtual IEnumerator setMessageData(string fName){
		funcName = fName;
		
		if(funcName == string.Empty)
			funcName = "boxTouched";
		
		// The unlock only happens if the caller runs this method as a coroutine.
		yield return new WaitForSeconds(0.25f);
		touchLocked = false;
	}

	public virtual void setRender(){
		render = true;
	}

	private void doFirst(){
		dBox o = this;	

		if(dBoxHost)
			dBoxHost.SendMessage(funcName, 1);
		else
			SendMessageUpwards(funcName, 1);
		
		touchLocked = true;
		StartCoroutine(o.destroyDialogBox());		
	}
	
	private void doSecond(){
		dBox o = this;	
	
		if(dBoxHost)
			dBoxHost.SendMessage(funcName, 2 );
		else
			SendMessageUpwards(funcName, 2 );
		
		touchLocked = true;
		StartCoroutine(o.destroyDialogBox());
	}

	private void doNext(){		
		dBox o = this;
		
		if(dBoxHost)
			dBoxHost.SendMessage(funcName);
		else
			SendMessageUpwards(funcName);
		
		touchLocked = true;
		StartCoroutine(o.destroyDialogBox());
	}

	private void doCancel(){		
		dBox o = this;
		
		if(dBoxHost)
			dBoxHost.SendMessage(funcName, 0 );
		else
			SendMessageUpwards(funcName, 0 );
		
		touchLocked = true;
		StartCoroutine(o.destroyDialogBox());
	}

	private void doAccept(){
		dBox o = this;
		
		if(dBoxHost)
			dBoxHost.SendMessage(funcName, 1 );
		else	
			SendMessageUpwards(funcName, 1 );
		
		touchLocked = true;
		StartCoroutine(o.destroyDialogBox());
	}

	IEnumerator destroyDialogBox(){
		if(touchSound ){
			// The sound plays on a separate object that is removed after 1 s, so it outlasts this
			// box, which is destroyed at the end of this coroutine.
			GameObject newSoundObject = new GameObject ();
			newSoundObject.AddComponent (typeof(AudioSource));
			newSoundObject.audio.clip =  touchSound; 
			newSoundObject.audio.playOnAwake = true;
			newSoundObject.audio.Play();
			Destroy (newSoundObject, 1.0f);
		}
		
		if(global){
			// Player touches are switched off for 0.1 s before the box is removed; this step is
			// skipped when Start found no globals object.
			global.playerCtrl.deactivateTouches();
			yield return new WaitForSeconds(0.1f);
			global.playerCtrl.activateTouches();
		}
		Destroy (gameObject);
	}

	private Rect setTransform(Rect cRect, float widthRatio, float heightRatio, float xPos, float yPos){
		// Width is a fraction of 960, height is a fraction of that width, and the rect is centred
		// on the given fractions of 960x640. For example, 0.8 and 0.5 at 0.5, 0.5 give 768x384 at
		// 96, 128.
		cRect.width = commonWidth * widthRatio;
		cRect.height = cRect.width * heightRatio;
		cRect.x = (commonWidth * xPos) - (cRect.width/2);
		cRect.y = (commonHeight * yPos) - (cRect.height/2);
		return cRect;
	}
}
