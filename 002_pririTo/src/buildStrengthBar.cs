/*
 * Drives one shop item's strength bar. It loads two bar prefabs, builds the bar through buildBar
 * at start and on reload, and pulses the brightness of the widgets in newWidgets every frame. Item
 * id 9 is handled apart: it skips the start-up build and the pulse, and showPotions instead shows
 * a count label read from shopManager. Reloads arrive as forwarded messages and end by
 * broadcasting setAlphaValue to child objects.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public partial class buildStrengthBar : MonoBehaviour {

	GameObject shop_strengthTrue;
	GameObject shop_strengthFalse;

	float posX;
	int strength;
	int maxStrength = 0;
	public float alpha;

	GameObject[] taggedObjs;

	GameObject shopManager;
	/// <summary>
	/// strengthBarID and itemID are both passed to buildBar. itemID also selects the buy mode and
	/// marks the special item 9.
	/// </summary>
	public int strengthBarID;
	public  int itemID;

	private UIWidget widget;
	public UIWidget[] newWidgets;

	private Color mLocalColor;
	private Color finalColor;

	public UIWidget strengthLabel;
	GameObject strengthNew;

	/// <summary>
	/// Pulse speed in colour units per second; Start overwrites any inspector value with 0.85.
	/// </summary>
	public float frequency;

	public GameObject mainBarPanel;

	public GameObject potionsNumPrefab;
	int buyMode;

	bool up = true;
	bool down;
	
	void Awake(){
DiagnosticManager.AwakeBegin(this);
		
		shop_strengthTrue = Resources.Load("shop/shop_strengthTrue") as GameObject;
		shop_strengthFalse = Resources.Load("shop/shop_strengthFalse") as GameObject;
		this.shopManager = GameObject.FindWithTag("shopManager");

DiagnosticManager.AwakeEnd(this);
	}
	
	void Start () {
DiagnosticManager.StartBegin(this);

		if(itemID != 9)
		{
			buildBar(itemID, strengthBarID, 0);
		}
		
		if(mainBarPanel != null){
			mainBarPanel.BroadcastMessage("setAlphaValue", 255, SendMessageOptions.DontRequireReceiver);
		}
		frequency = 0.85f;

DiagnosticManager.StartEnd(this);
	}
	
	void Update () 
	{
		// Only the first widget's red channel decides the direction: rising until it reaches 1.0,
		// falling once it drops to 0.6. At 0.85 per second and 60 frames per second, each frame
		// moves about 0.014, so one sweep takes roughly half a second.
		if(newWidgets.Length != 0 && 
		   itemID != 9)
		{
			float f_r = newWidgets[0].color.r;
			if(f_r >= 1.0f)
			{
				up = false;
			}
			else if(f_r <= 0.6f)
			{
				up = true;
			}
			
			if(up)
			{
				foreach(UIWidget widget in newWidgets) {
					widget.color = new Color(
												widget.color.r + Time.deltaTime * frequency, 
												widget.color.g + Time.deltaTime * frequency, 
												widget.color.b + Time.deltaTime * frequency, 
												widget.color.a);
				}
			} else {
				foreach(UIWidget widget in newWidgets) {
					widget.color = new Color(
												widget.color.r - Time.deltaTime * frequency, 
												widget.color.g - Time.deltaTime * frequency, 
												widget.color.b - Time.deltaTime * frequency, 
												widget.color.a);
				}
			}
		}
	}

	void reloadBar(forwardFuncDef param){
		buyMode = shopManager.GetComponent<shopManager>().getBuyMode(itemID);
		// Only buy mode 0 rebuilds the bar; other modes just get the alpha broadcast.
		if(buyMode==0){
			buildBar(itemID, strengthBarID, 0);
		}

		// change alpha value every time we reload;
		gameObject.BroadcastMessage("setAlphaValue", 255, SendMessageOptions.DontRequireReceiver);
	}
	
	
	public void showPotions(){

		// Earlier children are told to destroy themselves first, so repeated calls don't stack
		// labels.
		transform.gameObject.BroadcastMessage("destroyObject", SendMessageOptions.DontRequireReceiver);
		
		GameObject gameObjectNumStrings = (GameObject)GameObject.Instantiate(potionsNumPrefab); 
		gameObjectNumStrings.transform.parent = transform;
		gameObjectNumStrings.transform.localScale = new Vector3(60f, 60f, 1.0f);
		float yPos = 230f;
		// yPos is used as the x coordinate: 230 by default, moved right for Italian, Spanish and
		// Japanese.
		if(pririTo.Singleton<langManager>.instance.getLangEntity() == "it") {
			yPos = 250f;
		}
		if(pririTo.Singleton<langManager>.instance.getLangEntity() == "es") {
			yPos = 260f;
		}
		if(pririTo.Singleton<langManager>.instance.getLangEntity() == "jp") {
			yPos = 290f;
		}
		gameObjectNumStrings.transform.localPosition = new Vector3(yPos, 24f, 0.0f);
		
		widget = gameObjectNumStrings.GetComponent<UIWidget>();
		finalColor = new Color(1.0f, 1.0f, 1.0f, alpha);
		widget.color = finalColor;
		
		strength = shopManager.GetComponent<shopManager>().getPotionsCount(9);
		
		gameObjectNumStrings.GetComponent<UILabel>().text = strength.ToString() + "x";
		
		// Moves the label 7 units down, leaving it at y 17.
		gameObjectNumStrings.transform.localPosition = new Vector3(gameObjectNumStrings.transform.localPosition.x, gameObjectNumStrings.transform.localPosition.y - 7f, gameObjectNumStrings.transform.localPosition.z);
	}
}
