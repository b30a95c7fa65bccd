/*
 * Builds and runs the in-game HUD. Start finds the shared globals object and creates icons,
 * half-hearts, footer buttons and number renderers as children of the "hudCamera" transform. It
 * also sizes and places the arrow, strike, abort and checkpoint GUITextures in pixel space and
 * leaves most of the HUD hidden. Other scripts then call the show, hide, count-update and
 * touch-query methods; every touch query shares one touchReleased flag. FixedUpdate drives
 * everything that changes over time: fading score hints, the checkpoint fade, the low-health heart
 * blink, the countdown, the screen fade, the cinema bars and the alternating press textures. Start
 * must run first, because it assigns most of the private fields.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class gameHud2 : MonoBehaviour {
	/// <summary>
	/// Shared game state, looked up by tag in Start; nearly every method reads it, so none of them
	/// works before Start.
	/// </summary>
	private globals global;
	
	//tutorial manager handles all the tutorial related
	public TutorialManager tManager;
	public TutorialManagerGrab tManagerGrab;
	public TutorialManagerSlide tManagerSlide;
	public TutorialManagerUppercut tManagerUppercut;
	
	//seperate renderer textures repreasenting the numbers
	public numRenderer gemCountRenderer;
	public numRenderer coinCountRenderer;
	public numRenderer coinMaxCountRenderer;
	public numRenderer potionCountRenderer;
	public numRenderer countDownRenderer;
	public numRenderer timeRenderer;
	
	
		
	//Text and Textures
	private bool showHud = true;
	public GUIText hudText;
	public GUITexture guiStrike;
	
	public Texture2D[] thinkTextures;
	public GUIText scoreHint;
	public GUIText eScoreHint1;
	public GUIText eScoreHint2;
	public GUIText eScoreHint3;
	public GUIText eScoreHint4;
	public GUIText eScoreHint5;
	/// <summary>
	/// Next slot in the five-entry eScoreHint ring; showEnemyScoreHint advances it and wraps it
	/// back to 0.
	/// </summary>
	private int eScoreHintIndex=0;
	/// <summary>
	/// Filled in Start from eScoreHint1..5 in that order, so the ring index maps 0 to eScoreHint1
	/// and 4 to eScoreHint5.
	/// </summary>
	private GUIText[] eScoreHint;
	
	/// <summary>
	/// The arrow most recently shown on each side; switchButtons swaps the textures of these
	/// targets. Start points them at the plain arrows so they are never null.
	/// </summary>
	private GUITexture hudGuiTexRight;
	private GUITexture hudGuiTexLeft;
	/// <summary>
	/// Two-frame texture sets for the current right and left targets, indexed by hudIndex; the
	/// show*Arrow methods set both to tex2DPress.
	/// </summary>
	private Texture2D[] hudTex2DRight;
	private Texture2D[] hudTex2DLeft;
	
	public GUITexture guiTexArrowRight;
	public GUITexture guiTexArrowLeft;
	public Texture2D[] tex2DPress_en;
	public Texture2D[] tex2DPress_de;
	/// <summary>
	/// Two press frames used by the arrows and by the strike. Outside the tutorial, Start
	/// overwrites elements 0 and 1 from the language arrays: ID 0 takes _de, ID 1 takes _en, and
	/// any other ID keeps the inspector values.
	/// </summary>
	public Texture2D[] tex2DPress;
	public Texture2D[] tex2DArrowRight;
	public Texture2D[] tex2DArrowLeft;
	
	public GUITexture guiTexArrowRightForward;
	public GUITexture guiTexArrowLeftForward;
	public Texture2D[] tex2DArrowForward;
	public Texture2D[] tex2DStrike;
	public GUITexture guiAbortSequenz;
	
	public GUITexture resetingTiltTex = null;
	
	public GUITexture checkPointTex = null;
	/// <summary>
	/// Alpha removed per second from the checkpoint texture. At the default 0.6, a texture shown at
	/// alpha 0.5 fades out in about 0.83 seconds.
	/// </summary>
	float checkPointFadingSpeed;
	
	private Camera mCamera;
	private Transform hCamera;
	public bool hudShown = false;
	public bool topHudShown = true;
	
	public GameObject hudLifeType;
	public GameObject hudLifeCrazyType;
	public GameObject hudHeartType;
	public GameObject hudHeartLeftType;
	public GameObject hudHeartRightType;
	public GameObject hudEmptyHeartType;
	public GameObject hudEmptyHeartLeftType;
	public GameObject hudEmptyHeartRightType;
	public GameObject hudGemType;
	public GameObject hudCoinType;
	public GameObject stickIndicatorType;
	public GameObject stickIndicatorDotType;
	public GameObject hudNumSeperatorType;
	public GameObject hudPotionType;
	public GameObject hudPotionTransType;
	
	public GameObject hudGumSlapType;
	public GameObject hudGumSlapTransType;
	public GameObject hudPowerSlamType;
	public GameObject hudPowerSlamTransType;
	
	public GameObject hudClockType;	
	
	
	private GameObject hudLife;
	private GameObject hudAchievement;
	private GameObject[] hudHeart;
	private GameObject[] hudEmptyHeart;
	private GameObject hudGem;
	private GameObject hudCoin;
	private GameObject stickIndicator;
	private GameObject stickIndicatorDot;
	private GameObject hudNumSeperator;
	private GameObject hudPotion;
	private GameObject hudPotionTrans;
	private GameObject hudPowerSlam;
	private GameObject hudPowerSlamTrans;
	private GameObject hudGumSlap;
	private GameObject hudGumSlapTrans;
	
	private GameObject hudClock;
	
	//Screen faders
	public GUITexture screenFader;
	public GUITexture cinemaLineTop;
	public GUITexture cinemaLineBottom;
	public Texture2D[] screenFaderTexture;
	public GUITexture hotAura;
	string hudStr;	
	
	//Button press
	bool touchReleased;
	//Variables for fadings
	public float fader = 0;
	/// <summary>
	/// Cinema bar direction: +1 grows, -1 shrinks, 0 idle. The bar scale changes by
	/// lineMover*deltaTime/2, so growing from 0 to the 0.2 limit takes 0.4 seconds.
	/// </summary>
	float lineMover = 0;
	Rect livesRect;

	
		


	//countDown for tutorial
	float countDownDuration=0;
	float countDownSpeed=0;
	
	
	/// <summary>
	/// Horizontal shift in HUD units, added to the stick indicator's x so the ring sits to one side
	/// of the finger.
	/// </summary>
	float stickOffsetX = 0;

	public GameObject punchJumpButtons;

	
	//calibration outlet
	private GameObject newCalBox;

	/// <summary>
	/// Advanced by a fixed 0.1 per switchButtons call rather than by time: 0.1, 0.2, 0.3 exceeds
	/// 0.25, so the texture swaps on every fourth call. The arrows and the strike share this timer
	/// and hudIndex.
	/// </summary>
	float switchTimer;
	int hudIndex;
	/// <summary>
	/// heartBlinkTimer counts real seconds between toggles; altHeartBlink records which phase comes
	/// next.
	/// </summary>
	float heartBlinkTimer;
	bool altHeartBlink;

	
	//Start Method initours
	public virtual void Start () {						
		// StartBegin and StartEnd bracket this method. The arena branch below can return early,
		// which skips StartEnd, the tutorial manager Init calls and hideStickIndicator.
		DiagnosticManager.StartBegin(this);
		GameObject globalRef = GameObject.FindWithTag("globals");
		global = (globals)(globalRef.GetComponent("globals"));
		
		// Outside the tutorial the punch/jump prefab is created and hidden at once; showHudHeader
		// reveals it. In the tutorial punchJumpButtons keeps its inspector value, and the
		// Show/Hide methods check it for null.
		if(!global.tutorial){
			CreatePunchJumpButton();
			HidePunchJumpButtons();

			int lang = langManager.getLangID();

			if(lang==0){
				tex2DPress[0] =tex2DPress_de[0];
				tex2DPress[1] =tex2DPress_de[1];
			} else if(lang==1){
				tex2DPress[0] =tex2DPress_en[0];
				tex2DPress[1] =tex2DPress_en[1];
			}
			

		}
		
		
		
		
		// hudOffsetX is set to 0 two lines down, and the Y offsets stay 0, so every layout
		// expression below effectively uses only its literal numbers.
		float hudOffsetX = 0.15f;
		float hudOffsetY = 0;
		float hudOffsetBottomY = 0;
		
		hudOffsetX = 0;
		
		// Converts a fixed physical distance (dpi/2.25 pixels) into HUD units, where the screen
		// width spans 2*screenRatio. Example: dpi 326, width 960, ratio 1.5 gives 144.9/960*3 ≈
		// 0.45. A dpi of 0 means the platform does not report it, so a fixed 0.2 is used instead.
		if(Screen.dpi!=0) stickOffsetX = Screen.dpi / 2.25f / Screen.width * (global.screenRatio*2);
		else stickOffsetX = 0.2f;

		// Any non-zero invCtrl mirrors the offset to the other side of the finger.
		if(global.invCtrl!=0) stickOffsetX*=-1;
		
		// mCamera projects enemy positions for the score hints; hCamera is the parent of every HUD
		// object, so deactivating it hides them all at once.
		mCamera = global.mCamera.gameObject.camera;
		hCamera = global.mCamera.gameObject.transform.Find("hudCamera");
		
		
		
		//Lives / Yinyang
		hudLife = (GameObject)Instantiate(hudLifeType);
		hudLife.transform.parent = hCamera;
		hudLife.transform.localPosition = new Vector3(-global.screenRatio+0.2f+hudOffsetX, 0.82f+hudOffsetY, 0.25f);
		hudLife.transform.localRotation = Quaternion.identity;
		
		//Achievement
		if(!global.arenaFight && !global.tutorial && global.levelG.showAchIconInHud){
			hudAchievement = (GameObject)Instantiate(hudLifeCrazyType);
			hudAchievement.transform.parent = hCamera;
			hudAchievement.transform.localPosition = new Vector3(-global.screenRatio+0.48f+hudOffsetX, 0.825f+hudOffsetY, 0.25f);
			hudAchievement.transform.localRotation = Quaternion.identity;
		}
		
		
		//Gem Icon
		hudGem = (GameObject)Instantiate(hudGemType);
		hudGem.transform.parent = hCamera;
		hudGem.transform.localPosition = new Vector3(global.screenRatio-0.2f-hudOffsetX, 0.87f+hudOffsetY, 0.25f);
		hudGem.transform.localRotation = Quaternion.identity;				
		
		//Coin Icon
		if(!global.arenaFight && !global.tutorial){
			hudCoin = (GameObject)Instantiate(hudCoinType);
			hudCoin.transform.parent = hCamera;
			hudCoin.transform.localPosition = new Vector3(global.screenRatio-0.2f-hudOffsetX, 0.655f+hudOffsetY, 0.25f);
			hudCoin.transform.localRotation = Quaternion.identity;
		}
		
		//stick indicator
		stickIndicator = (GameObject)Instantiate(stickIndicatorType);
		stickIndicator.transform.parent = hCamera;
		stickIndicator.transform.localPosition = new Vector3(0.5f, 0.5f, 0.2f);
		stickIndicator.transform.localRotation = Quaternion.identity;
		
		stickIndicatorDot = (GameObject)Instantiate(stickIndicatorDotType);
		stickIndicatorDot.transform.parent = hCamera;
		stickIndicatorDot.transform.localPosition = new Vector3(0.5f, 0.5f, 0.15f);
		stickIndicatorDot.transform.localRotation = Quaternion.identity;
		
		//POTION button
		hudPotion = (GameObject)Instantiate(hudPotionType);
		hudPotion.transform.parent = hCamera;
		hudPotion.transform.localPosition = new Vector3(0, -0.875f+hudOffsetBottomY, 0.4f);
		hudPotion.transform.localRotation = Quaternion.identity;
		hudPotion.active=false;
		
		hudPotionTrans = (GameObject)Instantiate(hudPotionTransType);
		hudPotionTrans.transform.parent = hCamera;
		hudPotionTrans.transform.localPosition = new Vector3(0, -0.875f+hudOffsetBottomY, 0.4f);
		hudPotionTrans.transform.localRotation = Quaternion.identity;
		hudPotionTrans.active=false;
		
		//POWER SLAM button
		hudPowerSlam = (GameObject)Instantiate(hudPowerSlamType);
		hudPowerSlam.transform.parent = hCamera;
		hudPowerSlam.transform.localPosition = new Vector3(0.36f, -0.875f+hudOffsetBottomY, 0.25f);
		hudPowerSlam.transform.localRotation = Quaternion.identity;
		
		hudPowerSlamTrans = (GameObject)Instantiate(hudPowerSlamTransType);
		hudPowerSlamTrans.transform.parent = hCamera;
		hudPowerSlamTrans.transform.localPosition = new Vector3(0.36f, -0.875f+hudOffsetBottomY, 0.25f);
		hudPowerSlamTrans.transform.localRotation = Quaternion.identity;
		hudPowerSlamTrans.active=false;
		
		//GUM SLAP
		hudGumSlap = (GameObject)Instantiate(hudGumSlapType);
		hudGumSlap.transform.parent = hCamera;
		hudGumSlap.transform.localPosition = new Vector3(-0.36f, -0.875f+hudOffsetBottomY, 0.25f);
		hudGumSlap.transform.localRotation = Quaternion.identity;
		
		hudGumSlapTrans = (GameObject)Instantiate(hudGumSlapTransType);
		hudGumSlapTrans.transform.parent = hCamera;
		hudGumSlapTrans.transform.localPosition = new Vector3(-0.36f, -0.875f+hudOffsetBottomY, 0.25f);
		hudGumSlapTrans.transform.localRotation = Quaternion.identity;
		hudGumSlapTrans.active=false;
		
		//Clock
		hudClock = (GameObject)Instantiate(hudClockType);
		hudClock.transform.parent = hCamera;
		hudClock.transform.localPosition = new Vector3(-global.screenRatio+0.2f, 0.6f, 0.25f);
		hudClock.transform.localRotation = Quaternion.identity;
		
		// This must run after all six footer objects are instantiated, because the show and hide
		// methods dereference each of them.
		resetFooterButtonsVisibility();
		
		//Hearts
		float hudHeartPosOffset = 0.725f;
		if(global.tutorial || !global.levelG.showAchIconInHud || global.arenaFight) hudHeartPosOffset =  0.485f;
		
		// One entry per health point, laid out as half-hearts: even indices get left halves, odd
		// indices right halves, and pos increases at each even i>0. With maxHealth 6, indices 0-1,
		// 2-3 and 4-5 form three hearts spaced 0.155 apart. The loop reassigns the public
		// hudHeartType fields as scratch.
		hudHeart = new GameObject[global.levelG.maxHealth];	
		hudEmptyHeart = new GameObject[global.levelG.maxHealth];	
		int pos = 0;
		for(int i=0;i<hudHeart.Length;i++){
			hudHeartType = hudHeartLeftType;
			hudEmptyHeartType = hudEmptyHeartLeftType;
			if(i>0 && i%2==0) pos++;
			if(i % 2== 1){
				hudHeartType = hudHeartRightType;
				hudEmptyHeartType = hudEmptyHeartRightType;
			}
				
			hudHeart[i] = (GameObject)Instantiate(hudHeartType);
			hudHeart[i].transform.parent = hCamera;
			hudHeart[i].transform.localPosition = new Vector3(-global.screenRatio+(0.155f)*pos+hudHeartPosOffset+hudOffsetX, 0.82f+hudOffsetY, 0.25f);
			hudHeart[i].transform.localRotation = Quaternion.identity;
			
			hudEmptyHeart[i] = (GameObject)Instantiate(hudEmptyHeartType);
			hudEmptyHeart[i].transform.parent = hCamera;
			hudEmptyHeart[i].transform.localPosition = new Vector3(-global.screenRatio+(0.155f)*pos+hudHeartPosOffset+hudOffsetX, 0.82f+hudOffsetY, 0.25f);
			hudEmptyHeart[i].transform.localRotation = Quaternion.identity;
		}
		
		
		//gem num
		gemCountRenderer.createNumber("45890",hCamera,new Vector3(global.screenRatio-0.38f-hudOffsetX, 0.86f+hudOffsetY, 0.25f),-0.08f,0.068f);
		gemCountRenderer.updateNumber("0");
		
		float posOffset = 0;
		if(global.levelG.crazyPotionCount>9) posOffset = 0.038f;
		


		//coin Num
		if(!global.arenaFight && !global.tutorial){
			coinMaxCountRenderer.createNumber("0",hCamera,new Vector3(global.screenRatio-0.38f-hudOffsetX, 0.66f+hudOffsetY, 0.25f),-0.08f,0.068f);
			coinMaxCountRenderer.updateNumber("0");
			updateCoinCount();
		}
		

		//countdown 
		countDownRenderer.createNumber("45890",hCamera,new Vector3(0.55f, 0.1f, 0.25f),-0.08f,0.068f);
		countDownRenderer.updateNumber("0");
		countDownRenderer.hide();

		//timer
			timeRenderer.createNumber("60"	,hCamera,new Vector3(-global.screenRatio+0.425f, 0.58f, 0.25f),-0.08f,0.068f);
			timeRenderer.updateNumber("60");
			timeRenderer.hide();

		// All hints start disabled; FixedUpdate animates only the ones that are enabled.
		scoreHint.enabled = false;
		eScoreHint1.enabled = false;
		eScoreHint2.enabled = false;
		eScoreHint3.enabled = false;
		eScoreHint4.enabled = false;
		eScoreHint5.enabled = false;
		eScoreHint = new GUIText[5];
		eScoreHint[0] = eScoreHint1;
		eScoreHint[1] = eScoreHint2;
		eScoreHint[2] = eScoreHint3;
		eScoreHint[3] = eScoreHint4;
		eScoreHint[4] = eScoreHint5;
		eScoreHintIndex = 0;
		hideArrows();

		// Default targets so that switchButtons can read .enabled before any show*Arrow call.
		hudGuiTexLeft = guiTexArrowLeft;
		hudGuiTexRight = guiTexArrowRight;
				
		// Divisor of the screen width for the arrow width: 960/3.5 rounds to 274 px, and on iPad
		// 1024/4.5 rounds to 228 px.
		float arrowSize = 3.5f;
		
		// On iPad the arrows are pushed 0.1 further toward their edges in viewport units;
		// setPosition below turns that into pixels.
		if(lodInfo.isiPad()){
			arrowSize = 4.5f;
			Vector3 tmpP = guiTexArrowRight.transform.position; tmpP.x += 0.1f; guiTexArrowRight.transform.position = tmpP;
			tmpP = guiTexArrowLeft.transform.position; tmpP.x -= 0.1f; guiTexArrowLeft.transform.position = tmpP;
			tmpP = guiTexArrowRightForward.transform.position; tmpP.x += 0.1f; guiTexArrowRightForward.transform.position = tmpP;
			tmpP = guiTexArrowLeftForward.transform.position; tmpP.x -= 0.1f; guiTexArrowLeftForward.transform.position = tmpP;
		}
		
		// The order matters. setSize must come first because setPosition centres the inset using
		// its width and height; resetTransform then zeroes the viewport x/y so the pixel inset
		// becomes an absolute screen rectangle.
		guiTexArrowRight = setSize(guiTexArrowRight, arrowSize,1);
		guiTexArrowRight = setPosition(guiTexArrowRight);
		guiTexArrowRight =resetTransform(guiTexArrowRight);

		guiTexArrowLeft = setSize(guiTexArrowLeft, arrowSize,1);
		guiTexArrowLeft = setPosition(guiTexArrowLeft);
		guiTexArrowLeft =resetTransform(guiTexArrowLeft);

		guiTexArrowRightForward = setSize(guiTexArrowRightForward, arrowSize,1);
		guiTexArrowRightForward = setPosition(guiTexArrowRightForward);
		guiTexArrowRightForward =resetTransform(guiTexArrowRightForward);

		guiTexArrowLeftForward = setSize(guiTexArrowLeftForward, arrowSize,1);
		guiTexArrowLeftForward = setPosition(guiTexArrowLeftForward);
		guiTexArrowLeftForward =resetTransform(guiTexArrowLeftForward);
		
		// Abort button width is screenWidth/10 and height is width/1.57; at 960 wide that gives
		// 96×61 px.
		guiAbortSequenz = setSize(guiAbortSequenz, 10,1.57f);
		guiAbortSequenz = setPosition(guiAbortSequenz);
		guiAbortSequenz =resetTransform(guiAbortSequenz);

		// The strike is only sized here; randStrikePos sets its pixel position each time it is
		// shown.
		guiStrike = setSize(guiStrike,arrowSize,1);
	
		// The checkpoint banner is half the screen width, with a height of one eighth of that:
		// 480×60 px at 960 wide.
		checkPointTex = setSize(checkPointTex,2,8);
		checkPointTex = setPosition(checkPointTex);
		checkPointTex =resetTransform(checkPointTex);
		checkPointFadingSpeed = 0.6f;
		
		
		float tmpA = 1f;
		// The arrows start fully opaque; on iPhone, getButtonTouch later sets them to 0.48 when
		// pressed and 0.35 when idle.
		Color tmpC = guiTexArrowRight.color; tmpA = 1f ; tmpC.a =tmpA; guiTexArrowRight.color = tmpC;
		
		tmpA = 1f;
		tmpC = guiTexArrowLeft.color; tmpA = 1f ; tmpC.a =tmpA; guiTexArrowLeft.color = tmpC;
	
		// Must start true, or the first iPhone touch would never register.
		touchReleased = true;
		
		tmpA = 1;
		// The fader starts as an opaque cover with fader 0, so the screen stays covered until
		// fadeIn or setFader starts a fade.
		tmpC = screenFader.color; tmpC.a =tmpA; screenFader.color = tmpC;
		screenFader.enabled = true;
		
		fader = 0;
		
		int tmpI=0;
		// Both cinema bars start with zero height and disabled; moveLinesIn grows them.
		Vector3 tmpV = cinemaLineTop.transform.localScale; tmpI = 0 ; tmpV.y =tmpI; cinemaLineTop.transform.localScale = tmpV;
		tmpI=0;
		tmpV = cinemaLineBottom.transform.localScale; tmpI = 0 ; tmpV.y =tmpI; cinemaLineBottom.transform.localScale = tmpV;

		cinemaLineTop.enabled = false;
		cinemaLineBottom.enabled = false;
		
		// Sets the hearts from current health before hideHudHeader deactivates the whole hud
		// camera object; showHudHeader later reveals the HUD already in that state.
		setHudHeader(global.levelG.health);
		
		livesRect = new Rect(55,260,110,80);
		updateGemCount();
		
		
		hideHudHeader();
		hideClock();
		hideAbortSequenz();
		guiStrike.enabled = false;
		checkPointTex.enabled = false;
		
		//Resume Player Controller
		global.playerCtrl.enabled = true;
		
		// Arena mode starts a survival round. The saved round is stored in the "sval" table under
		// the loaded level name plus "R"; a missing table or key starts round 0. int.Parse throws
		// if the stored value is not numeric.
		if(global.arenaFight == true){
			GameObject survivalMode = GameObject.Find("SURVIVAL FIGHT");
			survivalFight sFight = survivalMode.GetComponent(typeof(survivalFight)) as survivalFight;
			sFight.initScript();
		

			//load arenaState
			string tempLevelString = LevelIndexManager.loadedLevelName+"R";
			Hashtable levelHashTable = gCodec.load("sval");
			if(levelHashTable == null){
				sFight.startCurrentRound(0);
				return;
			} else {
				if(levelHashTable.Contains(tempLevelString)){
					int round = int.Parse(levelHashTable[tempLevelString].ToString());
					sFight.startCurrentRound(round);
				} else sFight.startCurrentRound(0);
			}
			
		}
		
		//STAGES
			if(tManager) tManager.Init();
			if(tManagerGrab) tManagerGrab.Init();
			if(tManagerSlide) tManagerSlide.Init();
			if(tManagerUppercut) tManagerUppercut.Init();
			
			
		hideStickIndicator();

		DiagnosticManager.StartEnd(this);
		}


	/// <summary>
	/// HideTopMenu and ShowTopMenu toggle the life icon, gem icon and number, and all hearts. The
	/// show path calls setHudHeader instead of activating every heart, so only the half-hearts
	/// matching current health return.
	/// </summary>
	public virtual void HideTopMenu(){
		hudLife.SetActive(false);
		hudGem.SetActive(false);
		for(int i=0;i<hudHeart.Length;i++){ hudHeart[i].SetActive(false); hudEmptyHeart[i].SetActive(false); }
		gemCountRenderer.hide();
		topHudShown = false;
	}
	
public virtual void ShowTopMenu(){
		hudLife.SetActive(true);
		hudGem.SetActive(true);
		setHudHeader(global.levelG.health);
		gemCountRenderer.show();
		topHudShown = true;
	}

	
/// <summary>
/// Loads the prefab from Resources and stores the instance in punchJumpButtons. It is not parented
/// to the hud camera, so showHudHeader and hideHudHeader toggle it separately.
/// </summary>
public virtual GameObject CreatePunchJumpButton(){
	

		GameObject tempObj = (GameObject)Resources.Load("GUI/jumpBoxButtons");		
		punchJumpButtons = (GameObject)Instantiate(tempObj);
		
		
		return punchJumpButtons;
}
		
public virtual void HidePunchJumpButtons(){
		if(punchJumpButtons) punchJumpButtons.SetActive(false);
	}
		
		
public virtual void ShowPunchJumpButtons(){
		if(punchJumpButtons) punchJumpButtons.SetActive(true);
}		
		

public virtual void hideAllFooterButtons(){
	hideCrazyPotionButton();
	hidePowerSlamButton();
	hideGumSlapButton();
}

/// <summary>
/// Every button is first shown, which takes effect only at reachedLevel 3 or above, then hidden if
/// its booster is off or in the tutorial. At level 3 or above each pair ends either solid or
/// translucent; below 3 the calls only deactivate the solid objects.
/// </summary>
public virtual void resetFooterButtonsVisibility(){
	//reset
	
	
	showCrazyPotionButton();
	showPowerSlamButton();
	showGumSlapButton();

	//hide
	if(!global.crazyPotionBoosterActivated || global.tutorial == true) hideCrazyPotionButton();
	if(!global.powerSlamBoosterActivated || global.tutorial == true) hidePowerSlamButton();
	if(!global.balloonBoosterActivated || global.tutorial == true) hideGumSlapButton();
}
		
/// <summary>
/// Maps local HUD coordinates from [-1,1] to pixels with origin at bottom left. The potion at (0,
/// -0.875) on a 960×640 screen gives (480, 40); the power slam at x 0.36 gives 0.68*960 ≈ 653.
/// </summary>
public virtual Vector2 getPotionPos(){
	Vector2 tmpVec=Vector2.zero;
	tmpVec.x = (hudPotion.transform.localPosition.x+1)/2*global.screenWidth;
	tmpVec.y = (hudPotion.transform.localPosition.y+1)/2*global.screenHeight;
	return tmpVec;
}

public virtual Vector2 getPowerSlamPos(){
	Vector2 tmpVec=Vector2.zero;
	tmpVec.x = (hudPowerSlam.transform.localPosition.x+1)/2*global.screenWidth;
	tmpVec.y = (hudPowerSlam.transform.localPosition.y+1)/2*global.screenHeight;
	return tmpVec;
}

public virtual Vector2 getGumSlapPos(){
	Vector2 tmpVec=Vector2.zero;
	tmpVec.x = (hudGumSlap.transform.localPosition.x+1)/2*global.screenWidth;
	tmpVec.y = (hudGumSlap.transform.localPosition.y+1)/2*global.screenHeight;
	return tmpVec;
}

/// <summary>
/// The hide methods always disable the solid button, and show its translucent placeholder only from
/// reachedLevel 3.
/// </summary>
public virtual void hidePowerSlamButton(){
	hudPowerSlam.active = false;
	if(global.levelG.reachedLevel>=3) hudPowerSlamTrans.active = true;
}

public virtual void hideCrazyPotionButton(){
	hudPotion.active = false;
	if(global.levelG.reachedLevel>=3) hudPotionTrans.active = true;
}

public virtual void hideGumSlapButton(){
	hudGumSlap.active = false;
	if(global.levelG.reachedLevel>=3) hudGumSlapTrans.active = true;
}

/// <summary>
/// The show methods do nothing below reachedLevel 3, so early levels never show the solid buttons
/// through these calls.
/// </summary>
public virtual void showPowerSlamButton(){
	if(global.levelG.reachedLevel>=3) {
		hudPowerSlam.active = true;
		hudPowerSlamTrans.active = false;
	}
}

public virtual void showCrazyPotionButton(){
	if(global.levelG.reachedLevel>=3) {
	hudPotion.active = true;
	hudPotionTrans.active = false;
	}
}

public virtual void showGumSlapButton(){
	if(global.levelG.reachedLevel>=3) {
		hudGumSlap.active = true;
		hudGumSlapTrans.active = false;
	}
}

/// <summary>
/// This bypasses the level check and leaves hudPotionTrans as it is, so both the solid and
/// translucent potion can be active at once.
/// </summary>
public virtual void showCrazyPotionButtonForced(){
	hudPotion.active = true;
}

/// <summary>
/// The clock and global.loopSound are paired: hiding the clock stops the loop and showing it plays
/// the loop.
/// </summary>
public virtual void hideClock(){
	global.loopSound.Stop();
	hudClock.active = false;
}
public virtual void showClock(){
	global.loopSound.Play();
	hudClock.active = true;
}



public virtual void showStickIndicator(){
		if(!showHud) return;
		// The check keeps an already visible ring from being re-activated. While the hud camera
		// object is inactive, activeInHierarchy is false, so the indicator is still switched on.
		if(!stickIndicator.activeInHierarchy){
			stickIndicator.SetActive(true);
			stickIndicatorDot.SetActive(true);
		}
}

public virtual void hideStickIndicator(){
	stickIndicator.SetActive(false);
	stickIndicatorDot.SetActive(false);
}

/// <summary>
/// touchPosNorm is expected in 0..1 per axis. Example: touch (0.5, 0.5), ratio 1.5, offset 0.2
/// gives x = 1.5-1.5+0.2 = 0.2 and y = 0. Y is clamped to ±0.8 so the ring stays on screen.
/// </summary>
public virtual void dragStickIndicator(Vector2 touchPosNorm, float stickVectorY, float stickSlideGas){
		if(!showHud) return;

		touchPosNorm.x = touchPosNorm.x * (global.screenRatio*2);
		touchPosNorm.y = touchPosNorm.y * 2;
		
		float newX = touchPosNorm.x - global.screenRatio + stickOffsetX;
		float newY = touchPosNorm.y - 1;
		
		newY = Mathf.Clamp(newY, -0.8f, 0.8f);
		
		float tmpAbs = Mathf.Abs(stickSlideGas);
		
		// The dot rises by stickSlideGas/5.8 and is stretched wide and flattened. A gas of 1 gives
		// +0.172 in y and a scale of (1.5, 0.75); negative gas moves the dot down with the same
		// stretch.
		float tmpY = stickSlideGas/5.8f;
		
		stickIndicator.transform.localPosition = new Vector3(newX, newY, 0.2f);
		stickIndicatorDot.transform.localPosition = new Vector3(newX, newY+tmpY, 0.15f);
		
		stickIndicatorDot.transform.localScale =  new Vector3(1+tmpAbs/2, 1-tmpAbs/4, 1);
	}

public virtual void updateGemCount(){
		// Shows the stored total plus this level's gem count. The level count is passed through
		// gCodec.nD with levelG.codecVal before it is added.
		gemCountRenderer.updateNumber( (pririTo.Singleton<ResourceManager>.instance.getResourceValue("totalGemCount") + gCodec.nD( global.levelG.gemCount, global.levelG.codecVal ))  .ToString() );
}
	
public virtual void updateCrazyPotionCount(){
	}	

public virtual void updateCoinCount(){
		// In arena fights the coin renderer was never created in Start, so the update is skipped.
		if(!global.arenaFight) coinMaxCountRenderer.updateNumber(pririTo.Singleton<ResourceManager>.instance.getResourceValue("coinCount").ToString());
	}	
	

void fadeScreen(){
		// Each step moves the alpha by fader*deltaTime; in FixedUpdate deltaTime is the fixed
		// step. With fader 1 an opaque cover clears in about one second; with 3 it clears in about
		// a third of a second.
		float scrAlpha = screenFader.color.a - fader*Time.deltaTime;
		float tempA=scrAlpha; Color temp = screenFader.color;temp.a = tempA;screenFader.color = temp; 
		// Below 0 the alpha is clamped, the fader is disabled and the fade stops. Above 1 the
		// alpha is clamped but the texture stays enabled as a full cover.
		if(screenFader.color.a < 0){
		float tempA1=0;
		Color tempC1 = screenFader.color; tempC1.a =tempA1; screenFader.color = tempC1;
			screenFader.enabled = false;
			fader = 0;
			}
		if(screenFader.color.a > 1f){
		float tempA2=1f;
		Color tempC2 = screenFader.color; tempC2.a =tempA2; screenFader.color = tempC2;
			fader = 0;
			}
}

public virtual void setScreenFadingTexture(int index){
	// The index must be within screenFaderTexture, or the array access throws.
	screenFader.texture = screenFaderTexture[index];
}

public virtual void showFader(){
	// This sets opacity instantly without changing fader, so a fade already running continues from
	// full alpha.
	screenFader.enabled = true;
	float tempA=1f;
	Color tempC = screenFader.color; tempC.a =tempA; screenFader.color = tempC;
}

public virtual void hideFader(){
	screenFader.enabled = false;
}

public virtual void fadeOut(){
	screenFader.enabled = true;
	fader = -1;
}

public virtual void fadeIn(){
	screenFader.enabled = true;
	fader = 1;
	// The level named "Foggy" fades in three times faster.
	if(Application.loadedLevelName == "Foggy") fader =3;
}

public virtual void setFader(float fadeSpeed){
	screenFader.enabled = true;
	fader = fadeSpeed;
}

public virtual void moveLinesOut(){
	// Shrinking starts only if the bars are currently shown; moveCinemaLines disables them when
	// they reach zero.
	if(cinemaLineTop.enabled)	lineMover = -1;
}

/// <summary>
/// A coroutine that must be started with StartCoroutine. It waits half a second before enabling the
/// bars and setting them to grow, and does nothing if they are already enabled.
/// </summary>
public virtual IEnumerator moveLinesIn(){
	if(!cinemaLineTop.enabled){
		yield return new WaitForSeconds(0.5f);
		cinemaLineTop.enabled = true;
		cinemaLineBottom.enabled = true;
		lineMover = 1;
	}
}


void moveCinemaLines(){
		// Both bars change by the same amount each step, so they stay equal in height.
		float tempI=cinemaLineTop.transform.localScale.y+lineMover*Time.deltaTime/2;
		Vector3 tempV=cinemaLineTop.transform.localScale; tempI = cinemaLineTop.transform.localScale.y + lineMover*Time.deltaTime/2 ; tempV.y =tempI; cinemaLineTop.transform.localScale = tempV;
		
		tempI=cinemaLineBottom.transform.localScale.y + lineMover*Time.deltaTime/2; tempV=cinemaLineBottom.transform.localScale; tempI = cinemaLineBottom.transform.localScale.y + lineMover*Time.deltaTime/2 ; tempV.y =tempI; cinemaLineBottom.transform.localScale = tempV;		
		
		// Growth stops at a height of 0.2: from 0 at +1 with a 0.02 s step, that is 0.01 per step,
		// so 20 steps.
		if(cinemaLineTop.transform.localScale.y >=0.2f){

			tempI=0.2f;
			tempV=cinemaLineTop.transform.localScale; tempI = 0.2f ; tempV.y =tempI; cinemaLineTop.transform.localScale = tempV;
			
			tempI=0.2f; tempV=cinemaLineBottom.transform.localScale; tempI = 0.2f ; tempV.y =tempI; cinemaLineBottom.transform.localScale = tempV;		
			lineMover = 0;
		}
		// At zero height both bars are clamped, disabled and stopped, which lets moveLinesIn start
		// them again.
		if(cinemaLineTop.transform.localScale.y <=0){
			
			tempI=0; tempV=cinemaLineTop.transform.localScale; tempI = 0 ; tempV.y =tempI; cinemaLineTop.transform.localScale = tempV;
			
			tempI=0; tempV=cinemaLineBottom.transform.localScale; tempI = 0 ; tempV.y =tempI; cinemaLineBottom.transform.localScale = tempV;		
			
			cinemaLineTop.enabled = false;
			cinemaLineBottom.enabled = false;
			lineMover = 0;
			
		}
}

/// <summary>
/// This also hides the strike, so one call clears every prompt that switchButtons animates.
/// </summary>
public virtual void hideArrows(){
		guiTexArrowLeft.enabled = false;
		guiTexArrowRight.enabled = false;
		guiTexArrowLeftForward.enabled = false;
		guiTexArrowRightForward.enabled = false;
		guiStrike.enabled = false;
	}
	
public virtual void hideLeftForwardArrow(){
		guiTexArrowLeftForward.enabled = false;
	}
	
public virtual void hideRightForwardArrow(){
		guiTexArrowRightForward.enabled = false;
	}
	
public virtual void showStrike(){
		randStrikePos();
		guiStrike.enabled = true;
	}
	
/// <summary>
/// x picks the left (0.15) or right (0.85) side 50/50. y picks 0.25 or 0.7 at the ends of the
/// random range and 0.45 in between. Right plus 0.7 is moved down to 0.5.
/// </summary>
public virtual void randStrikePos(){
		float yPos = 0.45f;
		float xPos = 0.15f;
		
		if(Random.value>0.5f) xPos = 0.85f;
		
		float tempPos = Random.value;
		if(tempPos<=0.33f) yPos = 0.25f;
		if(tempPos>=0.66f) yPos = 0.7f;

		if(xPos == 0.85f && yPos == 0.7f) yPos = 0.5f;

		// Converts the viewport fraction to a bottom-left pixel origin. At 960 wide with a 274 px
		// strike, x 0.85 gives 816 - 137 = 679.
		int pixelPos = setPositionX(xPos, (int)guiStrike.pixelInset.width);
		float tmpI=pixelPos; Rect temp=guiStrike.pixelInset; tmpI =pixelPos; temp.x =tmpI;guiStrike.pixelInset = temp;
		
		pixelPos = setPositionY(yPos, (int)guiStrike.pixelInset.height);
		float tmpI2=pixelPos; Rect temp2=guiStrike.pixelInset; tmpI2 =pixelPos; temp2.y =tmpI2;guiStrike.pixelInset = temp2;

	}

public virtual void showCrazy(){
	}

public virtual void hideCrazy(){
}

public virtual void showResetTiltTex(){
	newCalBox = dBoxCreate.instance.calBox("");
}

public virtual void hideResetTiltTex(){
	Destroy(newCalBox);
}

public virtual void setCheckPointTex(Texture2D newTex){
	checkPointTex.texture = newTex;
}

public virtual void setCheckPointFadingSpeed(float fSpeed){
	checkPointFadingSpeed = fSpeed;
}

public virtual void showCheckPointTex(){
	checkPointTex.enabled = true;
	checkPointTex.color = new Color(0.5f,0.5f,0.5f,0.5f);
}
public virtual void hideCheckPointTex(){
	checkPointTex.enabled = false;
}


public virtual void showAbortSequenz(){
	guiAbortSequenz.enabled = true;
}
public virtual void hideAbortSequenz(){
	guiAbortSequenz.enabled = false;
}
	
public virtual void showLeftArrow(){

		// The arrow's vertical spot is picked from 0.25, 0.5 or 0.75, each with roughly a
		// one-in-three chance. The x from Start's setPosition is kept.
		float yPos = 0.5f;
		float tempPos = Random.value;
		if(tempPos<=0.33f) yPos = 0.25f;
		if(tempPos>=0.66f) yPos = 0.75f;
		int pixelPos = setPositionY(yPos, (int)guiTexArrowLeft.pixelInset.height);
		float tmpI=pixelPos; Rect temp=guiTexArrowLeft.pixelInset; tmpI =pixelPos; temp.y =tmpI;guiTexArrowLeft.pixelInset = temp;

		guiTexArrowLeft.enabled = true;
		
		// This arrow becomes the left target for switchButtons and starts on press frame 0; both
		// sides use tex2DPress, not the per-arrow texture sets.
		hudGuiTexLeft = guiTexArrowLeft;
		hudTex2DLeft = tex2DPress;
		hudGuiTexLeft.texture = hudTex2DLeft[0];
	}
	
public virtual void showRightArrow(){
		float yPos = 0.5f;
		float tempPos = Random.value;
		if(tempPos<=0.33f) yPos = 0.25f;
		if(tempPos>=0.66f) yPos = 0.75f;
		int pixelPos = setPositionY(yPos, (int)guiTexArrowRight.pixelInset.height);
		float tmpI=pixelPos; Rect temp=guiTexArrowRight.pixelInset; tmpI =pixelPos; temp.y =tmpI;guiTexArrowRight.pixelInset = temp;

		guiTexArrowRight.enabled = true;
		
		hudGuiTexRight = guiTexArrowRight;
		hudTex2DRight = tex2DPress;
		hudGuiTexRight.texture = hudTex2DRight[0];
		
		
	}
	
public virtual void showLeftForwardArrow(){	
		// The vertical spot is randomised only from level index 10. Earlier levels keep the inset
		// y from Start or from the previous call.
		if(LevelIndexManager.loadedLevel>=10){
		float yPos = 0.5f;
		float tempPos = Random.value;
		if(tempPos<=0.33f) yPos = 0.25f;
		if(tempPos>=0.66f) yPos = 0.75f;
		int pixelPos = setPositionY(yPos, (int)guiTexArrowLeftForward.pixelInset.height);
		float tmpI=pixelPos; Rect temp=guiTexArrowLeftForward.pixelInset; tmpI =pixelPos; temp.y =tmpI;guiTexArrowLeftForward.pixelInset = temp;

		}

		
		guiTexArrowLeftForward.enabled = true;
		
		hudGuiTexLeft = guiTexArrowLeftForward;
		hudTex2DLeft = tex2DPress;
		hudGuiTexLeft.texture = hudTex2DLeft[0];
	}
	
public virtual void showRightForwardArrow(){
		if(LevelIndexManager.loadedLevel>=10){
		float yPos = 0.5f;
		float tempPos = Random.value;
		if(tempPos<=0.33f) yPos = 0.25f;
		if(tempPos>=0.66f) yPos = 0.75f;
		int pixelPos = setPositionY(yPos, (int)guiTexArrowRightForward.pixelInset.height);
		float tmpI=pixelPos; Rect temp=guiTexArrowRightForward.pixelInset; tmpI =pixelPos; temp.y =tmpI;guiTexArrowRightForward.pixelInset = temp;
		}

		guiTexArrowRightForward.enabled = true;
		
		hudGuiTexRight = guiTexArrowRightForward;
		hudTex2DRight = tex2DPress;
		hudGuiTexRight.texture = hudTex2DRight[0];
	}
	
public virtual bool getAbortSequenz(bool heldDown){
	bool md = true;
	// && short-circuits, so a disabled button never reaches getButtonTouch and cannot change
	// touchReleased or its own alpha.
	return (guiAbortSequenz.enabled == md && getButtonTouch(guiAbortSequenz, heldDown));
}
	
public virtual bool getArrowRight( bool heldDown )	{
		bool md = true;
		return (guiTexArrowRight.enabled == md && getButtonTouch(guiTexArrowRight,heldDown)) ? true : false;
	}
	
public virtual bool getArrowLeft( bool heldDown )	{
		bool md = true;
		return (guiTexArrowLeft.enabled == md && getButtonTouch(guiTexArrowLeft,heldDown)) ? true : false;
	}
	
public virtual bool getStrike( bool heldDown )	{
		bool md = true;
		return (guiStrike.enabled == md && getButtonTouch(guiStrike,heldDown)) ? true : false;
	}
	
public virtual bool getArrowRightForward( bool heldDown )	{
		bool md = true;
		return (guiTexArrowRightForward.enabled == md && getButtonTouch(guiTexArrowRightForward,heldDown)) ? true : false;
	}
	
public virtual bool getArrowLeftForward( bool heldDown )	{
		bool md = true;
		return (guiTexArrowLeftForward.enabled == md && getButtonTouch(guiTexArrowLeftForward,heldDown)) ? true : false;
	}
	
public virtual void switchButtons(){	
		// When either side target is visible, the timer advances, and on every fourth call both
		// visible targets flip between frames 0 and 1.
		if(hudGuiTexRight.enabled == true || hudGuiTexLeft.enabled == true) {
			if(switchTimer > 0.25f){
				if(hudIndex == 1) hudIndex = 0;
				else hudIndex = 1;
				switchTimer = 0;
				if(hudGuiTexRight.enabled == true)	hudGuiTexRight.texture = hudTex2DRight[hudIndex];
				if(hudGuiTexLeft.enabled == true)	hudGuiTexLeft.texture = hudTex2DLeft[hudIndex];
			}else{
				switchTimer += 0.1f;
			}
		}
		
		// The strike uses the same timer and index, so with arrows and strike visible together the
		// timer advances twice per call and the swaps come sooner.
		if(guiStrike.enabled == true) {
			if(switchTimer > 0.25f){
				if(hudIndex == 1) hudIndex = 0;
				else hudIndex = 1;
				switchTimer = 0;
				guiStrike.texture = tex2DPress[hudIndex];
			}else{
				switchTimer += 0.1f;
			}
		}
	}
	
/// <summary>
/// heldDown is not read. Off iPhone this only reports a press in the frame the mouse button goes
/// down. On iPhone a touch inside the inset counts while touchReleased is true; a press clears it,
/// so no button reports again until every finger has lifted.
/// </summary>
public virtual bool getButtonTouch(GUITexture hudButton, bool heldDown){
		//Mouse input
		if(Application.platform != RuntimePlatform.IPhonePlayer ){
			// Input.mousePosition and pixelInset share the same bottom-left pixel space once
			// resetTransform has zeroed the texture's transform.
			if (Input.GetMouseButtonDown(0) && hudButton.pixelInset.Contains(Input.mousePosition)){
				global.sController.playSound("bTouch");
				return true;
			}
		}else{
			//Touch input
			if(Input.touchCount > 0 && touchReleased==true){
				// The first touch found inside the inset wins. The pressed alpha of 0.48 gives
				// visual feedback, and touchReleased is shared by every button and both overloads.
				for(int i=0;i<Input.touches.Length;i++){
					if(hudButton.pixelInset.Contains(Input.touches[i].position)){

						float tmpA=0.48f;
						Color tmpC =hudButton.color;tmpC.a =tmpA;hudButton.color = tmpC;

						global.sController.playSound("bTouch");
						touchReleased = false;
						return true;
					}
				}
			}
			// With no fingers down, each call resets this button to the idle alpha 0.35, which
			// replaces the opaque 1 set in Start after the first idle check.
			if(Input.touchCount==0){

				float tmpA=0.35f;
				Color tmpC =hudButton.color;tmpC.a =tmpA;hudButton.color = tmpC;


				touchReleased = true;
			}
		}
		
		return false;
	}

	
	/// <summary>
	/// The same press logic for a plain rectangle, without alpha feedback; it shares touchReleased
	/// with the GUITexture overload.
	/// </summary>
	public virtual bool getButtonTouch(Rect hudRect, bool heldDown){
		//Mouse input
		if(Application.platform != RuntimePlatform.IPhonePlayer ){
			if (Input.GetMouseButtonDown(0) && hudRect.Contains(Input.mousePosition)){
				global.sController.playSound("bTouch");
				return true;
			}
		}else{
			//Touch input
			if(Input.touchCount > 0 && touchReleased==true){
				for(int i=0;i<Input.touches.Length;i++){
					if(hudRect.Contains(Input.touches[i].position)){
						global.sController.playSound("bTouch");
						touchReleased = false;
						return true;
					}
				}
			}
			if(Input.touchCount==0){
				touchReleased = true;
			}
		}
		
		return false;
	}

public virtual GUITexture setPosition(GUITexture guiTex){
		// The transform's viewport position is taken as the button centre. x 0.9 on a 960 screen
		// with a 274 px inset gives round(864 - 137) = 727.
		float tmpI=Mathf.Round(guiTex.transform.position.x * global.screenWidth - guiTex.pixelInset.width/2); Rect temp=guiTex.pixelInset; tmpI =Mathf.Round(guiTex.transform.position.x * global.screenWidth - guiTex.pixelInset.width/2) ; temp.x =tmpI;guiTex.pixelInset = temp;
		float tmpI2=Mathf.Round(guiTex.transform.position.y * global.screenHeight - guiTex.pixelInset.height/2); Rect temp2=guiTex.pixelInset; tmpI2 =Mathf.Round(guiTex.transform.position.y * global.screenHeight - guiTex.pixelInset.height/2) ; temp2.y =tmpI2;guiTex.pixelInset = temp2;
		return guiTex;
	}
	
public virtual GUITexture resetTransform(GUITexture guiTex){
		float tmpI=0;
		// Zeroing the viewport x and y makes the pixel inset absolute from the bottom-left corner;
		// z is left unchanged.
		Vector3 tempV=guiTex.transform.position; tmpI = 0 ; tempV.x =tmpI; guiTex.transform.position = tempV;
		tmpI=0;
		tempV=guiTex.transform.position; tmpI = 0 ; tempV.y =tmpI; guiTex.transform.position = tempV;
		return guiTex;
	}
		
public virtual GUITexture setSize(GUITexture guiTex, float ratio, float heightRatio)	{
		// Width is screenWidth/ratio and height is width/heightRatio, each rounded to whole
		// pixels.
		float tmpI =  Mathf.Round(global.screenWidth/ratio);Rect temp=guiTex.pixelInset; tmpI =Mathf.Round(global.screenWidth/ratio) ; temp.width =tmpI;guiTex.pixelInset = temp;
		tmpI =  Mathf.Round(global.screenWidth/ratio/heightRatio) ;Rect temp2=guiTex.pixelInset; tmpI =Mathf.Round(global.screenWidth/ratio/heightRatio) ; temp2.height =tmpI;guiTex.pixelInset = temp2;
		return guiTex;
	}
	
public virtual int setPositionY(float guiPosY, int height){
		// origine is the left,bottom corner
		guiPosY = guiPosY * global.screenHeight - height/2;
		return (int)Mathf.Round(guiPosY);
	}
	
public virtual int setPositionX(float guiPosX, int width){
		guiPosX = guiPosX * global.screenWidth - width/2;
		return (int)Mathf.Round(guiPosX);
	}
	
public virtual void showHudHeader(){
		// Activating the hud camera object shows all of its HUD children at once; the punch/jump
		// buttons are toggled separately because they are not parented to it.
		hCamera.gameObject.active = true;
		hudShown = true;
		
		ShowPunchJumpButtons();
	}
	
public virtual void hideHudHeader(){
		hCamera.gameObject.active = false;
		hudShown = false;
		
		hideStickIndicator();
		HidePunchJumpButtons();
	}
	
public virtual void setHudHeader(int health){
		// health counts half-hearts. At health 3, indices 0-2 are full and the rest empty; health
		// of 0 or less shows all empty, and health at or above the array length shows all full.
		for(int i=0;i<hudHeart.Length;i++){
			if(i >= health){
				hudHeart[i].active = false;
				hudEmptyHeart[i].active = true;
			}else{
				hudHeart[i].active = true;
				hudEmptyHeart[i].active = false;
			}
		}
	}

/// <summary>
/// While health is 1 in FixedUpdate, this toggles the first half-heart every 0.25 seconds. It
/// leaves that heart in its last phase, so a later setHudHeader call must restore it.
/// </summary>
public virtual void heartBlink(){
		heartBlinkTimer+=Time.deltaTime;
		if(heartBlinkTimer > 0.25f){
			heartBlinkTimer = 0;
			if(altHeartBlink ){
				hudHeart[0].active = false;
				hudEmptyHeart[0].active = true;
				altHeartBlink = false;
			}else{
				hudHeart[0].active = true;
				hudEmptyHeart[0].active = false;
				altHeartBlink = true;
			}
		}	
	}
	
/// <summary>
/// Resets alpha and centres the hint. Scaling y by screenRatio keeps glyphs the same shape on any
/// aspect ratio. FixedUpdate then fades it in about one second while it drifts up and right.
/// </summary>
public virtual void showScoreHint(string scoreValue){
		scoreHint.enabled = true;

		float tmpA=1f;
		Color tmpC =scoreHint.material.color;tmpC.a =tmpA;scoreHint.material.color = tmpC;
		scoreHint.text = scoreValue;
		
		float tmpI=0.5f;
		Vector3 tempV=scoreHint.transform.position; tmpI = 0.5f ; tempV.x =tmpI; scoreHint.transform.position = tempV;
		
		tmpI=0.5f;
		tempV=scoreHint.transform.position; tmpI = 0.5f ; tempV.y =tmpI; scoreHint.transform.position = tempV;
	
		tmpI=0.12f;
		tempV=scoreHint.transform.localScale; tmpI = 0.12f ; tempV.x =tmpI; scoreHint.transform.localScale = tempV;
		tmpI=0.12f * global.screenRatio;
		tempV=scoreHint.transform.localScale; tmpI = 0.12f * global.screenRatio ; tempV.y =tmpI; scoreHint.transform.localScale = tempV;
	}
	
public virtual void showEnemyScoreHint(string scoreValue, Vector3 enemyPos, bool boldFont){
		// The ring holds five slots, so a sixth hint reuses the oldest slot even if that hint is
		// still fading.
		eScoreHint[eScoreHintIndex].enabled = true;

		float tmpA=1f;
		Color tmpC =eScoreHint[eScoreHintIndex].material.color;tmpC.a =tmpA;eScoreHint[eScoreHintIndex].material.color = tmpC;
		eScoreHint[eScoreHintIndex].text = scoreValue;
		
		if(boldFont){			
		float tmpI=0.16f;
		Vector3 tempV=eScoreHint[eScoreHintIndex].transform.localScale; tmpI = 0.16f ; tempV.x =tmpI; eScoreHint[eScoreHintIndex].transform.localScale = tempV;

		tmpI=0.16f * global.screenRatio;
		tempV=eScoreHint[eScoreHintIndex].transform.localScale; tmpI = 0.16f * global.screenRatio ; tempV.y =tmpI; eScoreHint[eScoreHintIndex].transform.localScale = tempV;

		}else{
		float tmpI3=0.12f;
		Vector3 tempV3=eScoreHint[eScoreHintIndex].transform.localScale; tmpI3 = 0.12f ; tempV3.x =tmpI3; eScoreHint[eScoreHintIndex].transform.localScale = tempV3;

	tmpI3=0.12f * global.screenRatio;
	tempV3=eScoreHint[eScoreHintIndex].transform.localScale; tmpI3 = 0.12f * global.screenRatio ; tempV3.y =tmpI3; eScoreHint[eScoreHintIndex].transform.localScale = tempV3;

		}
		
		// The enemy's world position becomes viewport coordinates, which the GUIText transform
		// uses directly as its screen position.
		Vector3 pos = mCamera.WorldToViewportPoint(enemyPos);
		
		float tmpI2=pos.x;
		Vector3 tempV2=eScoreHint[eScoreHintIndex].transform.position; tmpI2 = pos.x ; tempV2.x =tmpI2; eScoreHint[eScoreHintIndex].transform.position = tempV2;

		tmpI2=pos.y;
		tempV2=eScoreHint[eScoreHintIndex].transform.position; tmpI2 = pos.y ; tempV2.y =tmpI2; eScoreHint[eScoreHintIndex].transform.position = tempV2;


		eScoreHintIndex++;
		if(eScoreHintIndex>=eScoreHint.Length) eScoreHintIndex=0;
		
		
	}
	
public virtual void showCountDown(float cDuration, float cSpeed){
		countDownDuration = cDuration;
		countDownSpeed = cSpeed;
		
		countDownRenderer.show();
	}
	
void updateCountDown(){
		// The integer part is shown before subtracting. With duration 3 and speed 1, "3" appears
		// for one step, then "2", "1" and "0" each for about a second, and the number hides at 0.
		int tmpInt = (int)countDownDuration;
		countDownRenderer.updateNumber(tmpInt.ToString());
		
		countDownDuration-=Time.deltaTime*countDownSpeed;
		
		if(countDownDuration <=0){
			countDownRenderer.hide();
	}
}
	

public virtual void FixedUpdate (){
		// Each active hint loses 1 alpha per second and drifts 0.1 right and 0.125 up per second.
		// When faded out, its alpha goes back to 1 so the next show starts opaque.
		if(scoreHint.enabled == true){
			float tmpI=scoreHint.material.color.a - Time.deltaTime;Color tempC = scoreHint.material.color; tempC.a =tmpI; scoreHint.material.color = tempC;


		
		float tmpI2=scoreHint.transform.position.x + Time.deltaTime/10.0f;
		Vector3 tempV=scoreHint.transform.position; tempV.x =tmpI2; scoreHint.transform.position = tempV;

		float tmpI3=scoreHint.transform.position.y + Time.deltaTime/8.0f;
		Vector3 tempV2=scoreHint.transform.position; tempV2.y =tmpI3; scoreHint.transform.position = tempV2;

			if(scoreHint.material.color.a <= 0){

			float tmpI4=1.0f;
			Color tempC2 = scoreHint.material.color; tempC2.a =tmpI4; scoreHint.material.color = tempC2;

				scoreHint.enabled = false;

			}
		}
		foreach(GUIText guiText in eScoreHint){
			if(guiText.enabled == true){
				
			float tmpI=guiText.material.color.a - Time.deltaTime;Color tempC = guiText.material.color; tempC.a =tmpI; guiText.material.color = tempC;

				
			float tmpI2=guiText.transform.position.x + Time.deltaTime/10.0f;
			Vector3 tempV=guiText.transform.position; tempV.x =tmpI2; guiText.transform.position = tempV;

			float tmpI3=guiText.transform.position.y + Time.deltaTime/8.0f;
			Vector3 tempV3=guiText.transform.position; tempV3.y =tmpI3; guiText.transform.position = tempV3;

				if(guiText.material.color.a <= 0){

				float tmpI4=1.0f;
				Color tempC2 = guiText.material.color; tempC2.a =tmpI4; guiText.material.color = tempC2;

					guiText.enabled = false;
				}
			}
		}
		
		// The checkpoint is disabled at zero alpha without restoring it; showCheckPointTex sets
		// alpha back to 0.5.
		if(checkPointTex.enabled == true){
		float tmpI=checkPointTex.color.a - Time.deltaTime * checkPointFadingSpeed;
		Color tempC = checkPointTex.color; tempC.a =tmpI; checkPointTex.color = tempC;

			if(checkPointTex.color.a <= 0 ) checkPointTex.enabled = false;
		}
				
		// The per-step effects run only while active, as tested by health, countdown, fader and
		// lineMover; switchButtons runs every step.
		if(global.levelG.health == 1) heartBlink();
		if(countDownDuration>0) updateCountDown();
		if(fader!=0)fadeScreen();
		if(lineMover!=0)	moveCinemaLines();
		
		switchButtons();
	}
}
