/*
 * Runs the main menu scene. Start reads the "sval" save table through gCodec, decides whether the
 * tutorial is still needed, and may jump straight to "gameMap". loadInitValues routes either to
 * UpdateGameStatus, which reads the "btC" flag, or to startNewGame, which writes a fresh table and
 * starting resources. The tutorNeeded, loadingLevel and theVeryFirstStart flags set there are read
 * later in Start, so that call must come first. touchAllowed gates closing the credits overlay by
 * touch.
 */
using UnityEngine;
using System.Collections;
using pririTo;

public class gameStart : MonoBehaviour {


	public GameObject creditsObject;
	
	public GameObject mainMenuL;
	
	public GameObject mainMenuR;
	
	public GameObject miniGamesLock;
	
	public GameObject startButton;
	
	public GameObject[] classicMenu;
	
	public AudioSource music;
	
	private bool tutorNeeded = false;
	
	private bool heimatNeeded = false;
	
	private bool arenaUnlocked = false;
	
	private bool touchAllowed = false;
	
	private bool init = false;
	
	int currentVersion;
	
	bool autoLoadGameMap = true;
	
	bool loadingLevel = false;
	
	bool theVeryFirstStart = false;
	// Use this for initialization
	void Start () {
		
		currentVersion = pririTo.Singleton<pririTo.Preferences>.instance.android.appVersion;
		
		startButton.SetActive(false);
		
		DiagnosticManager.StartBegin(this);
		
		// Seven keyed values are registered with gCodec before loadInitValues calls gCodec.load,
		// so this block must stay ahead of it.
		gCodec.setImportantValues("totalGemCount", 123456);
		gCodec.setImportantValues("coinCount", 234);
		gCodec.setImportantValues("achGemCount", 12345);
		gCodec.setImportantValues("achMult", 16);
		gCodec.setImportantValues("mediKitCount", 3256);
		gCodec.setImportantValues("premiumFlag", 157);
		gCodec.setImportantValues("gemDoublerFlag", 8776);

		
		
		DebugManager.Log(this, "gameStart.cs: Start");
		
		cGlobals.hideActivityView();
		
		touchAllowed = false;
		
		loadInitValues();
		
		DiagnosticManager.StartEnd(this);
		
		// tutorNeeded already comes from loadInitValues here. Outside the editor, a player without
		// a pending tutorial has "backFromGameMap" reset to 0 and the "gamemap" ad cached.
		if(!cGlobals.isPlatformEditor())
		{
			if(!tutorNeeded)
			{
				PlayerPrefs.SetInt("backFromGameMap" , 0);
				PlayerPrefs.Save();
				
				DebugManager.Log(this, "CacheAd: gamemap");
				AdManager.instance.CacheAd("gamemap");
			}
		}
		
		// True only when startNewGame found "uStartSet" still 0, so only that launch hides the
		// classic menu and shows startButton.
		if(theVeryFirstStart)
		{
			LoadNewGame();
		}
		
		init = true;
		
		// When UpdateGameStatus has already begun loading gameMap, the music and fade-out are
		// skipped.
		if(!loadingLevel)
		{
			music.Play();
			
			CinematicLayer.instance.fadeOut();
		}
		
	}
	
	void Update()
	{
		
		
		
		// While the credits are shown, a touch closes them once touchAllowed is true, restores
		// both menu halves and broadcasts "disableAll" to their children.
		if(creditsObject.active)
		{
			if(Input.touchCount > 0 && touchAllowed)
			{
				show();
				
				creditsObject.SetActive(false);
				
				mainMenuL.BroadcastMessage("disableAll");
				mainMenuR.BroadcastMessage("disableAll");
			}
		}
	}

	public void StartTutorial()
	{
		EventTracker.LogEvent("MainMenu_StoryClick");
		
		loadingLevel = true;
		
		cGlobals.showActivityView();
		cGlobals.disableAllButtonInteraction();
		CinematicLayer.instance.fadeIn();
		StartCoroutine(StartTutorDelayed());
	}
	
	/// <summary>
	/// The one-second wait lets the fade-in play; buttons disabled in StartTutorial are re-enabled
	/// just before the level loads.
	/// </summary>
	IEnumerator StartTutorDelayed()
	{
		yield return new WaitForSeconds(1);
		
		cGlobals.enableAllButtonInteraction();
		Singleton<cGlobals>.instance.loadLevel("Tutorial");
	}

	
	public void StartGame()
	{
		EventTracker.LogEvent("MainMenu_StoryClick");
		
		if(tutorNeeded)
		{
			loadingLevel = true;
			Singleton<cGlobals>.instance.loadLevel("Tutorial");
		}
		else
		{
			PlayerPrefs.SetInt("backFromGameMap" , 0);
			PlayerPrefs.Save();
			
			loadingLevel = true;
			Singleton<cGlobals>.instance.loadLevel("gameMap");
		}
	}
	
	public void LoadNewGame()
	{
		foreach (GameObject obj in classicMenu){
			obj.SetActive(false);
		}
		
		startButton.SetActive(true);
		
	}
	
	public void loadArena()
	{
	}
	
	public void showHighscore()
	{
		string lboardName = "crazyhedgy_story";
		
		// The free build reports to a separate leaderboard id.
		if(Singleton<Preferences>.instance.freeSuffix)
		{
			lboardName = "crazyhedgyfree_story";
		}
		
		Singleton<GameServiceManager>.instance.ShowNativeLeaderboard(lboardName);
	}
	
	
	public void openFacebookPage()
	{
		cGlobals.showWebPage("facebook", "http://social-page.example/pages/game-page");
	}
	
	public void openTwitterPage()
	{
		cGlobals.showWebPage("twitter", "http://microblog.example/game-page");
	}
	
	public void openQualetiaPage()
	{
		cGlobals.showWebPage("qualetia", "http://www.game-site.example");
	}

	
	public void openCredits()
	{
		hide();
		
		creditsObject.SetActive(true);
		touchAllowed = false;
		
		StartCoroutine(releaseTouch());
	}
	
	/// <summary>
	/// Keeps touches made in the first half second after opening from closing the credits in
	/// Update.
	/// </summary>
	IEnumerator releaseTouch()
	{
		yield return new WaitForSeconds(0.5f);
		
		touchAllowed = true;
	}
	
	public void giftApp()
	{
		cGlobals.showWebPage("gift this app", "https://buy.itunes.apple.com/WebObjects/MZFinance.woa/wa/giftSongsWizard?gift=1&salableAdamId=YOUR_APP_ID&productType=C&pricingParameter=STDQ&mt=8");
	
		EventTracker.LogEvent("MainMenu_GiftAppClick");
	}
	
	public void hedgyTouched()
	{
		DebugManager.Log(this, "hedgyTouched");
		AchievementManager.instance.addCount("hedgyTouch");
	}
	
	public void show()
	{
		mainMenuL.SetActive(true);
		mainMenuR.SetActive(true);
	}
		
	public void hide()
	{
		mainMenuL.SetActive(false);
		mainMenuR.SetActive(false);
	}
	
	public void boxOk()
	{
		DebugManager.Log(this, "OK!");
		show();
		
		touchAllowed = true;
	}
	
	private void UpdateGameStatus(Hashtable hTable)
	{
		Debug.Log("UpdateGameStatus");
				
		// A missing "btC" forces the tutorial. A "btC" other than 1 leaves tutorNeeded unchanged,
		// which is false by default. The cast throws if the stored value is not a boxed int.
		if(hTable.Contains("btC"))
		{
			int tC = (int)hTable["btC"];
			
			if(tC == 1)
			{
				Debug.Log("btC: " + tC);
				tutorNeeded = false;
			}
		}
		else
		{
			Debug.Log("no btC");
			tutorNeeded = true;
		}
		
		// When "backFromGameMap" is 0 or unset, the map loads at once and the method returns with
		// touchAllowed still false. A value of 1 keeps the player in the menu.
		if(autoLoadGameMap && !tutorNeeded)
		{
			DebugManager.Log(this, "tutorNeeded = false");
			if(PlayerPrefs.GetInt("backFromGameMap" , 0) == 0)
			{
				DebugManager.Log(this, "gameMap load!!!");
				
				PlayerPrefs.SetInt("backFromGameMap" , 0);
				PlayerPrefs.Save();
				
				loadingLevel = true;
				Singleton<cGlobals>.instance.loadLevel("gameMap");
				return;
			}
		}
		
		DebugManager.Log(this, "Stay in MainMenu");
		
		touchAllowed = true;
	}
	
	void versionUpdate(Hashtable hTable)
	{
		int tmpVersion = 0;
		
		if(hTable.Contains("ver"))
		{
			tmpVersion = (int)hTable["ver"];
		}
		
		// Only the current version is merged into "sval"; the stored "ver" read above is not used
		// further.
		gCodec.createNewTable();
		
		gCodec.addValue("ver", currentVersion);

		gCodec.save("sval");
	
	}
	
	void syncAchievementsWithSavedGameValues(Hashtable hTable)
	{
	}
	private void loadInitValues()
	{

		Hashtable hTable = gCodec.load("sval");

		if(hTable != null)
		{
			// The table counts as an existing game if "backFromGameMap" is 1 or it holds "btC" or
			// "reachedLevel". Otherwise it is treated like a missing table.
			if(PlayerPrefs.GetInt("backFromGameMap" , 0) == 1 || hTable.Contains("btC") || hTable.Contains("reachedLevel"))
			{
				UpdateGameStatus(hTable);
			}
			else
			{//kein btC vorhanden, also neues Spiel
				startNewGame();
			}
		}
		else
		{//gar nichts vorhanden, neues Spiel, kein highscore, kein nichts
			startNewGame();
		}
	}
	
	private void startNewGame()
	{
		
		// "uStartSet" is set to 1 below and never reset here, so theVeryFirstStart can be true
		// only once until PlayerPrefs are cleared.
		int uStartSet = 0;
		uStartSet = PlayerPrefs.GetInt("uStartSet",0);
		
		if(uStartSet == 0)
		{
			theVeryFirstStart = true;
			
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Debug.Log("AppstorePaymentManager DownloadData!");
				Singleton<AppstorePaymentManager>.instance.DownloadData();
				Singleton<ValueManagerIO>.instance.SetValue("getAppStoreStatus", 1);
			}
		}
		
		PlayerPrefs.SetInt("uStartSet", 1);
		
		Debug.Log("startNewGame!");
		
		touchAllowed = true;
		tutorNeeded = true;
		
		// Overwrites "sval" with zeroed counters and the current version. Resources are then reset
		// to 0 gems, 0 coins and 5 kits and saved.
		gCodec.createNewTable();
		
		gCodec.addValue("coinCountAch", 0);
		
		gCodec.addValue("movesSt", 0);
		gCodec.addValue("balloonSt", 0);
		gCodec.addValue("helmetSt", 0);
		gCodec.addValue("fistSt", 0);
		gCodec.addValue("magnetSt", 0);
		gCodec.addValue("heartSt", 0);
		gCodec.addValue("crazyPotionCount", 0);
		
		gCodec.addValue("grabSt", 0);
		gCodec.addValue("luckSt", 0);
		gCodec.addValue("beltSt", 0);
		
		gCodec.addValue("ver", currentVersion);//neue Version zur aktualisierung
		
		gCodec.save("sval");
		
		Singleton<ResourceManager>.instance.setResourceValue("totalGemCount", 0);
		Singleton<ResourceManager>.instance.setResourceValue("coinCount", 0);
		Singleton<ResourceManager>.instance.setResourceValue("mediKitCount", 5);
		
		Singleton<ResourceManager>.instance.saveResources();
		
		
	}
	
	public void replayTutorial()
	{
		EventTracker.LogEvent("GameStart_ReplayTutorial");
		
		Singleton<cGlobals>.instance.loadLevel("Tutorial");
	}

}
