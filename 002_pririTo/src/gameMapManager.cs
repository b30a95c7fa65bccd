/*
 * Drives the level-select map: it reads saved progress from the gCodec "sval" table, builds a list
 * of 35 levelDef entries, and spawns button, lock and placeholder prefabs at levelPositions from
 * that progress. gameMapInit is the entry point and needs InitVars (run from Start) to have
 * created buttonGroup and levelLocks first; it may stop early and hand off to a content-download
 * scene. Clicks and left/right moves set clickedLevelId and nextLevel, move the hedgy marker and
 * camera, and open or close the level info window, paced by windowIsOpening, winOpen and
 * openTimer. startLevel saves nextLevel and loads the play scene, while unlockLevel and reloadMap
 * rebuild the buttons after progress or award changes.
 */
using System.Collections;
using UnityEngine;
using pririTo;
using System.Collections.Generic;
using System.Data;

public class gameMapManager : MonoBehaviour
{
    /// <summary>
    /// Keyed by 0-based level index and cleared on each render; animateHedgyForward looks targets
    /// up here to hide and reshow them.
    /// </summary>
    public Dictionary<int, GameObject> spawnedLevelButtons = new Dictionary<int, GameObject>();
    public pririTo.TweenScale creditTweenScale;
    public GameObject mediKitBoxType;
    public GameObject levelLock;
    /// <summary>
    /// Indexed by createButton's style value: 0 plain, 1 completed, 2 all three coins, 3 locked, so
    /// it needs at least four prefabs.
    /// </summary>
    public GameObject[] levelButtons;
    public GameObject levelButtonInvisible;
    /// <summary>
    /// One entry per level index 0..34; each carries a gmLevelDetails that clicks and createButton
    /// read and write.
    /// </summary>
    public GameObject[] levelPositions;
    public GameObject resourceObject;
    public GameObject shopGUI;
    public GameObject hedgy;
    public GameObject hedgyRot;
    private Animation hedgyJumpAnimation;
    public GameObject mapHud;
    public GameObject lInfo;
    public GameObject giftBox;
    public UITexture giftBoxPic;
    public UILabel giftBoxLabel;

    public GameObject lastPlayedBox;
    public GridView lastPlayedGrid;

    public GameObject inviteBox;
    public GridView inviteGridView;

    public IosCount fbfNewsCount;

    public GameObject fbFriendsBox;
    public RadioButtonController rbcFriends;
    public GridView msgGrid;
    public GridView scoreGrid;
    public gmHitSphere hitSphere;
    public gmMoveGameCam gameCam;
    public GameObject[] objectsToHide;
    public GameObject shopButton;
    public GameObject startButton;
    public GameObject leftButton;
    public GameObject rightButton;

    // private vars
    private int levelOffset = 1;
    private ArrayList levels;
    /// <summary>
    /// 1-based level number that startLevel saves and plays; kept equal to clickedLevelId +
    /// levelOffset after every click or move.
    /// </summary>
    private int nextLevel;
    private int selectedButton;
    /// <summary>
    /// 0-based index of the highest unlocked level; setLevelStatus unlocks every index up to and
    /// including it.
    /// </summary>
    private int reachedLevel;
    

    /// <summary>
    /// tcc and tgc hold the saved coinCount and totalGemCount; baseTutorStatus is the saved "btS"
    /// value; clickedLevelId is the 0-based index of the selected level.
    /// </summary>
    private int tcc, tgc, baseTutorStatus, clickedLevelId;
    //*** level buttons ***//
    private int levelRenderCount;
    /// <summary>
    /// Sized to the full level count so it can be indexed by level; slots that got no real button
    /// stay null.
    /// </summary>
    private GameObject[] levelButtonArray;
    private ArrayList levelLocks;
    private GameObject buttonGroup;

    /// <summary>
    /// Counts info-window openings; every eighth one triggers Resources.UnloadUnusedAssets and
    /// resets to zero.
    /// </summary>
    private int imagesLoaded;

    private GameObject achBox;
    private int achHint;
    private float achMult = 1;

    private bool allowAds = true;

    //*** Invite / News update ***//
    public GameObject[] fbInvites;
    public GameObject[] fbInvitesBorder;
    public GameObject[] fbInvitesDailyGift;
    public GameObject[] fbInvitesCheckMark;
	public GameObject fireWorkSpawnPref, fireWorkBase;
    private GameObject w;
	/// <summary>
	/// -1 means idle; checkLevelPerMoveTo sets it to 0 and Update counts it up until the delayed
	/// info window opens.
	/// </summary>
	private float openTimer = -1;
    private GameObject mediKitPlusIcon;

    /// <summary>
    /// Raised whenever the info window opens or closes; levelClicked ignores clicks while its Value
    /// is true.
    /// </summary>
    private TimedBool windowIsOpening;
    /// <summary>
    /// Set when a newer level was reached since the last save; AnimateHedgyNow consumes it once.
    /// </summary>
    private bool animateHedgy = false;

    /// <summary>
    /// Runs only on resume (pause false), showing a gamemap ad and caching the next one when ads
    /// are allowed and CanShowAd passes.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (!pause && allowAds && Execution.CheckCondition<CanShowAd>())
        {
            Singleton<AdManager>.instance.ShowAd("gamemap");
            Singleton<AdManager>.instance.CacheAd("gamemap");
        }
    }

    public void InviteFriends()
    {
        Singleton<ChFbInterface>.instance.fbFriendsBoxClickInvite();
    }
    public void AllowAds()
    {
        allowAds = true;
    }
    public void NoAds()
    {
        allowAds = false;
    }

    /// <summary>
    /// Pushes fade, light direction, light colour times intensity and ambient colour to all
    /// shaders; it needs an object tagged "mainLight" with a light, or the lookup result is null
    /// and this throws.
    /// </summary>
    private void SetGlobalShaderParams()
    {
        Shader.SetGlobalFloat("_Fade", 0f);
        GameObject mainLight = GameObject.FindGameObjectWithTag("mainLight");
        Shader.SetGlobalVector("_LightVec", mainLight.transform.forward);
        Shader.SetGlobalColor("_LightColor", mainLight.light.color * mainLight.light.intensity);
        Shader.SetGlobalColor("_AmbientColor", RenderSettings.ambientLight);
    }
    /// <summary>
    /// Called once from Start; it creates the lock list and the empty buttonGroup parent that
    /// renderLevelButtons and activate/deactivateGameMap later rely on, and sets nextLevel to 1 and
    /// clickedLevelId to 0 as defaults that loadSavedValues may override.
    /// </summary>
    private void InitVars()
    {
        mediKitPlusIcon = ObjectManager.getGameObject("mediKitPlusIcon");
        w = GameObject.FindGameObjectWithTag("world");
        levelLocks = new ArrayList();
        buttonGroup = new GameObject();
        clickedLevelId = 0;
        nextLevel = 1;
        hedgyJumpAnimation = hedgyRot.GetComponent<Animation>();
        if (Singleton<ValueManagerIO>.instance.GetValue("premiumFlag") == 1 && Singleton<ValueManagerIO>.instance.GetValue("successfullyinvitedfriends") >= 2)
        {//this user is premium and has invited 2 friends
            Singleton<AwardManager>.instance.SetAwardValue("dailyCoinAward", 15);
        }

        Singleton<SoundVolumeManager>.instance.muteOff();

        // Runs the same check the resourceChangedEvent handler runs, so the medikit plus icon
        // matches the life count from the start.
        CheckMediKitPlusIcon("mediKitCount");
    }
    /// <summary>
    /// Depends on reachedLevel, so it must run after loadSavedValues; a player with no level beyond
    /// the first gets the free gem button disabled.
    /// </summary>
    private void CheckFreeGemButton()
    {
        if (reachedLevel < 1)
        {
            GameObject fgButton = ObjectManager.getObject("freeGemButton") as GameObject;
            if (fgButton)
            {
                fgButton.GetComponent<nGuiButton>().Deactivate();
            }
        }
    }

    private bool DownloadAdditionalContent()
    {
        int downloadAfterLevelIndex = 2;
        if (!cGlobals.isPlatformEditor() && !Singleton<Preferences>.instance.isChineseBuild)
        {
            if (reachedLevel >= downloadAfterLevelIndex)
            {
                if (cGlobals.isPlatformAndroidPlayer())
                {
                    string expPath = GooglePlayDownloader.GetExpansionFilePath();
                    Debug.Log("expPath: " + expPath);
                    if (expPath.notNullOrEmpty())
                    {
                        string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
                        string uri = "file://" + mainPath;
                        Debug.Log("uri: " + uri);
                        Singleton<AssetBundleManager>.instance.OverrideBundlePath(Singleton<Preferences>.instance.LevelsPackageName, uri);
                    }
                }

                if (!Singleton<AssetBundleManager>.instance.isAssetBundleCached(Singleton<Preferences>.instance.LevelsPackageName))
                {
                    shopGUI.SetActive(false);
                    Singleton<cGlobals>.instance.loadLevel("loadAdditionalContent");
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Chinese-build counterpart: from reachedLevel 1 upward it requires both the "Resources2"
    /// bundle and the levels bundle to be cached, otherwise it hides the shop and requests the
    /// content scene.
    /// </summary>
    private void DownloadAdditionalContentForChineseBuild()
    {
        int downloadAfterLevelIndex = 1;
        if (Singleton<Preferences>.instance.isChineseBuild)
        {
            if (reachedLevel >= downloadAfterLevelIndex)
            {
                if (!Singleton<AssetBundleManager>.instance.isAssetBundleCached("Resources2") || !Singleton<AssetBundleManager>.instance.isAssetBundleCached(Singleton<Preferences>.instance.LevelsPackageName))
                {
                    shopGUI.SetActive(false);
                    Singleton<cGlobals>.instance.loadLevel("loadAdditionalContent");
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Returns the levelDef at index nextLevel - 1 (clamped to 0). If the saved coins are below
    /// that level's coinReq, nextLevel and clickedLevelId both step back by one; e.g. nextLevel 6,
    /// clickedLevelId 5 gives 5 and 4, yet the returned data is still that of index 5.
    /// </summary>
    private levelDef GetClickedLevelData()
    {
        int tempNextLevelIndex = nextLevel - 1;
        if (tempNextLevelIndex < 0)
        {
            tempNextLevelIndex = 0;
        }
        levelDef lvlData = levels[tempNextLevelIndex] as levelDef;
        if (tcc < lvlData.coinReq)
        {
            nextLevel--;
            clickedLevelId = clickedLevelId - levelOffset;
        }
        return lvlData;
    }

    // animate hedgy if new level reached since last startLevelForward
    private void AnimateHedgyIfNewLevelReached(Hashtable hTable)
    {
        if (hTable != null && hTable.Contains("lastReachedLevel"))
        {
            int lastReachedLevel = (int)hTable["lastReachedLevel"];
            // E.g. lastReachedLevel 3 and reachedLevel 4: hedgy is placed at level 3 now and
            // AnimateHedgyNow later moves it to level 4.
            if (lastReachedLevel < reachedLevel)
            {
                animateHedgy = true;
                updateHedgy(lastReachedLevel);
            }
        }

        // Camera start focus follows clickedLevelId, which GetClickedLevelData may have stepped
        // back by one.
        GameObject pos = levelPositions[clickedLevelId];
        gameCam.startFocus = pos.transform;
        gameCam.setStartFocus();
    }

    /// <summary>
    /// Public trigger for the deferred hop; clearing the flag first makes repeated calls run the
    /// animation only once.
    /// </summary>
    public void AnimateHedgyNow()
    {
        if (animateHedgy)
        {
            animateHedgy = false;
            StartCoroutine(animateHedgyForward(reachedLevel));
        }
    }

    /// <summary>
    /// Waits two end-of-frames before asking the StartPopUpBoxes view manager for an event. The
    /// event follows baseTutorStatus: 0 common, 1 firstLevel, 2 buyGrab (with the shop upgrade
    /// blink turned on), 3 noAchButton when achHint is 0 and common otherwise; other values send
    /// nothing.
    /// </summary>
    private IEnumerator SetUpPopUpBoxes(levelDef lvlData)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        pririTo.ViewManager vManager = pririTo.ViewManager.GetViewManager("StartPopUpBoxes");

        if (baseTutorStatus == 0)
        {
            vManager.SendEvent("common");
        }

        if (baseTutorStatus == 1)
        {
            vManager.SendEvent("firstLevel");
        }

        if (baseTutorStatus == 2)
        {//after tutorial and before buying the first right move
            Singleton<GlobalValueManager>.instance.SetData("Shop_UpgradeBlink", true);
            vManager.SendEvent("buyGrab");
        }

        DebugManager.Log(this, "SetUpPopUpBoxes: 3");
        if (baseTutorStatus == 3)
        {
            if (achHint == 0)
            {
                DebugManager.Log(this, "SetUpPopUpBoxes: achHint 0");

                vManager.SendEvent("noAchButton");
            }
            else
            {
                DebugManager.Log(this, "SetUpPopUpBoxes: achHint 1");
                vManager.SendEvent("common");
            }

        }

    }

    public void SendMainEvent()
    {
        pririTo.ViewManager.GetViewManager("GUI-FSM").SendEvent("main");
    }

    /// <summary>
    /// Returns the GUI to the main state and restores the map and top bar, then pays daily gifts by
    /// invited-friend count: 1 gives gems, 2 or more gives gems and coins, 0 gives nothing.
    /// </summary>
    public void TakeRewardResult(string result)
    {
        SendMainEvent();
        activateGameMap();
        showTopMenuBar();

        if (Singleton<ChFriendInvite>.instance.getSuccessfullyInvitedFriendsCount() == 1)
        {
            Singleton<DailyGiftManager>.instance.GiveDailyGift("gems");
        }

        if (Singleton<ChFriendInvite>.instance.getSuccessfullyInvitedFriendsCount() > 1)
        {
            Singleton<DailyGiftManager>.instance.GiveDailyGift("gems");
            Singleton<DailyGiftManager>.instance.GiveDailyGift("coins");
         }
    }

    /// <summary>
    /// With premiumFlag 1 it hides the medikit resource GUI and shows the active premium button
    /// instead of the plain one; otherwise it shows the plain button and hides the active one.
    /// Every lookup is null-checked, so missing objects are skipped.
    /// </summary>
    public void SetPremiumGUI()
    {
        GameObject oldPremiumButton = ObjectManager.getGameObject("premiumButton");
        GameObject premiumActive = ObjectManager.getGameObject("premiumButton_act");

        if (Singleton<ValueManagerIO>.instance.GetValue("premiumFlag") == 1)
        {
            GameObject mediKitResourceGUI = ObjectManager.getGameObject("mediKitResourceGUI");
            if (mediKitResourceGUI != null)
            {
                mediKitResourceGUI.SetActive(false);
            }

            if (premiumActive != null)
                premiumActive.SetActive(true);

            if (oldPremiumButton != null)
                oldPremiumButton.SetActive(false);
        }
        else
        {
            if (premiumActive != null)
                premiumActive.SetActive(false);

            if (oldPremiumButton != null)
                oldPremiumButton.SetActive(true);
        }
    }

    /// <summary>
    /// Stores the current reachedLevel as lastReachedLevel, which the next gameMapInit compares
    /// against to decide whether hedgy hops forward.
    /// </summary>
    private void SaveLastReachedLevel()
    {
        gCodec.createNewTable();
        gCodec.addValue("lastReachedLevel", reachedLevel);

        gCodec.save("sval");
    }

    private void Start()
    {
        InitVars();
    }

    public void GetPaidStatus()
    {
        StartCoroutine(GetPaidStatusResult());
    }

    /// <summary>
    /// Two end-of-frame waits let the scene settle before the check. Off iPhone it exits without
    /// sending any pop-up event. A non-premium user whose store request is done and whose result
    /// equals the checked string is granted premium and gets the "premium" pop-up; every other path
    /// ends with "common".
    /// </summary>
    private IEnumerator GetPaidStatusResult()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Debug.Log("GetPaidStatusResult");
        if (!cGlobals.isPlatformIPhonePlayer())
        {
            yield break;
        }

        if (!PremiumAccount.IsPremiumUser())
        {
            if (Singleton<AppstorePaymentManager>.instance.IsDone())
            {
                Debug.Log("IsDone");
                string paidResult = Singleton<AppstorePaymentManager>.instance.GetResult();
                Debug.Log("paidResult: " + paidResult);
                if (paidResult == "oros")
                {
                    Debug.Log("oros");
                    PremiumAccount.GivePremium();
                    pririTo.ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("premium");
                    yield break;
                }
            }
            else
            {
                Debug.Log("not IsDone");
            }
        }

        pririTo.ViewManager.GetViewManager("StartPopUpBoxes").SendEvent("common");
    }

    /// <summary>
    /// Order matters here: saved values load before anything reads reachedLevel; a pending content
    /// download returns before levels exist and disables ads; createLevels must precede
    /// GetClickedLevelData and setLevelStatus; setLevelStatus and loadCoins must run before
    /// renderLevelButtons because createButton reads unlocked, completed and coinCount;
    /// SaveLastReachedLevel comes after AnimateHedgyIfNewLevelReached has read the old value.
    /// </summary>
    public void gameMapInit()
    {
        // The info-window guard is created here, so levelClicked must not be called before
        // gameMapInit.
        windowIsOpening = new TimedBool(0.55f);
        gameCam.Activate();
        SetGlobalShaderParams();

        cGlobals.hideActivityView();

        // May be null when nothing has been saved yet; loadSavedValues and
        // AnimateHedgyIfNewLevelReached both handle a null table.
        Hashtable hTable = gCodec.load("sval");
        loadSavedValues(hTable);

        CheckFreeGemButton();

        bool willDownloadAdditionalContent = DownloadAdditionalContent();

        DownloadAdditionalContentForChineseBuild();

        if (willDownloadAdditionalContent)
        {
            allowAds = false;
            return;
        }

        createLevels();

        levelDef lvlData = GetClickedLevelData();

        updateHedgy(clickedLevelId);

        // animate hedgy if new level reached since last start
        AnimateHedgyIfNewLevelReached(hTable);

        setLevelStatus();
        loadCoins();
        renderLevelButtons();
        StartCoroutine(SetUpPopUpBoxes(lvlData));

        SetPremiumGUI();

        // Premium accounts do not use lives, so the life manager is switched off for them.
        if (Singleton<ValueManagerIO>.instance.GetValue("premiumFlag") == 1)
        {
            Singleton<LifeManager>.instance.Deactivate();
        }

        SaveLastReachedLevel();

        // default hide achievement new count
        fbfNewsCount.setCount(0);
    }

    private GameObject goAchList;
    /// <summary>
    /// When achievements are available the opened list is kept in goAchList; otherwise the
    /// allAchDone event is sent and any list kept from an earlier call is reparented under GUI
    /// again.
    /// </summary>
    public void openAchievementList()
    {
        if (Singleton<AchievementManager>.instance.areAchievementsAvailable())
        { 
            goAchList = Singleton<AchievementManager>.instance.openAchievementList("gameMapAchievementList");
        }
        else
        {
            pririTo.ViewManager.GetViewManager("GUI-FSM").SendEvent("allAchDone");
        }

        if (goAchList != null)
        {
            goAchList.transform.parent = ObjectManager.getGameObject("GUI").transform;
        }
    }

    /// <summary>
    /// Destroys whatever list openAchievementList last kept; the field is not cleared.
    /// </summary>
    public void hideAchievementList()
    {
        Destroy(goAchList);
    }


    public void getTapPoints()
    {
    }

    /// <summary>
    /// Only acts when lodInfo.isRamBound() is true; it destroys the object tagged "world" and frees
    /// unused assets.
    /// </summary>
    public void destroyWorld()
    {
        if (!lodInfo.isRamBound())
            return;

        w = GameObject.FindGameObjectWithTag("world");
        Destroy(w);
		Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Only acts when lodInfo.isRamBound() is true. w is set to the loaded "WORLD" prefab itself,
    /// not to the spawned copy, so a later call with w non-null skips loading again.
    /// </summary>
    public void loadWorld(string id)
    {
        if (!lodInfo.isRamBound())
            return;

        if (w == null)
        {
            w = Resources.Load("WORLD") as GameObject;
            Instantiate(w);
			Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Every subscription here is removed in OnDisable, so a disabled map receives no award,
    /// resource, login or purchase callbacks.
    /// </summary>
    public void OnEnable()
    {
        AwardManager.awardReceivedEvent += resAwarded;
        ResourceManager.resourceChangedEvent += CheckMediKitPlusIcon;
        Messenger.AddListener(EventName.Facebook.LoginStarted, FacebookLoginStarted);
        Messenger.AddListener<string>(EventName.ShopManager.ItemBought, itemBought);
    }

    public void OnDisable()
    {
        AwardManager.awardReceivedEvent -= resAwarded;
        ResourceManager.resourceChangedEvent -= CheckMediKitPlusIcon;
        Messenger.RemoveListener(EventName.Facebook.LoginStarted, FacebookLoginStarted);
        Messenger.RemoveListener<string>(EventName.ShopManager.ItemBought, itemBought);
    }

    private void FacebookLoginStarted()
    {//to get more valuable analytics 
        Singleton<Segmentation>.instance.UpdateTimeSinceLastAdView();
    }

    /// <summary>
    /// Copies saved progress into fields. nextLevel outside 1..35 falls back to 1, and
    /// clickedLevelId becomes nextLevel - 1; e.g. saved 7 gives clickedLevelId 6. Without a
    /// nextLevel key clickedLevelId keeps its earlier value. A null table only resets reachedLevel
    /// to 0.
    /// </summary>
    private void loadSavedValues(Hashtable hTable)
    {
        if (hTable != null)
        {
            if (hTable.Contains("nextLevel"))
            {
                nextLevel = (int)hTable["nextLevel"];
                if (nextLevel < 1)
                {
                    nextLevel = 1;
                }
                if (nextLevel > 35)
                {
                    nextLevel = 1;
                }

                clickedLevelId = nextLevel - levelOffset;
            }
            else
            {
                nextLevel = levelOffset;
            }

            if (hTable.Contains("reachedLevel"))
            {
                reachedLevel = (int)hTable["reachedLevel"];
            }
            else
            {
                reachedLevel = 0;
            }

            // 34 is the last of the 35 level indices, so every level unlocks.
            if (Singleton<Preferences>.instance.allLevelsUnlocked)
            {
                reachedLevel = 34;
            }

            if (hTable.Contains("coinCount"))
            {
                tcc = (int)hTable["coinCount"];
            }
            if (hTable.Contains("totalGemCount"))
            {
                tgc = (int)hTable["totalGemCount"];
            }

            if (hTable.Contains("btS"))
            {
                baseTutorStatus = (int)hTable["btS"];
            }

            // Anyone past the second level skips the earlier tutorial pop-up states regardless of
            // the saved btS value.
            if (reachedLevel > 1)
            {
                baseTutorStatus = 3;
            }

            if (hTable.Contains("achHint"))
            {
                achHint = (int)hTable["achHint"];
            }

            if (hTable.Contains("achMult"))
            {
                achMult = (int)hTable["achMult"];
            }
        }
        else
        {
            reachedLevel = 0;
        }
    }

    /// <summary>
    /// Refreshes the coin and gem totals from storage on every award, and rebuilds the map only for
    /// coin awards, since coins can change which buttons are rendered.
    /// </summary>
    private void resAwarded(AwardManager.Award aw)
    {
        Hashtable hTable = gCodec.load("sval");

        if (hTable != null)
        {
            if (hTable.Contains("coinCount"))
            {
                tcc = (int)hTable["coinCount"];
            }
            if (hTable.Contains("totalGemCount"))
            {
                tgc = (int)hTable["totalGemCount"];
            }
        }
        if (aw.awardKey == "coinCount")
        {
            reloadMap();
        }
    }

    /// <summary>
    /// Opens the info window for the saved nextLevel; the 1-based number is turned into a 0-based
    /// position index.
    /// </summary>
    private void autoOpenLevelInfo()
    {
        GameObject g = levelPositions[nextLevel - 1];
        levelClicked(g);
    }

    public int getNextLevel()
    {
        return nextLevel;
    }

    public int getLevelOffset()
    {
        return levelOffset;
    }

    public levelDef getLevels(int index)
    {
        return levels[index] as levelDef;
    }

    public void updateHud()
    {
    }

    /// <summary>
    /// Negative indices clamp to 0; hedgy takes the position's rotation and sits 0.1 units above
    /// it.
    /// </summary>
    public void updateHedgy(int levelIndex)
    {
        if (levelIndex < 0)
        {
            levelIndex = 0;
        }
        GameObject lD = levelPositions[levelIndex];
        hedgy.transform.position = lD.transform.position + new Vector3(0, 0.1f, 0);
        hedgy.transform.rotation = lD.transform.rotation;
    }

    /// <summary>
    /// levelButtonArray is created by renderLevelButtons, so this and deactivateGameMap must not
    /// run before the buttons were rendered; null entries in the arrays are skipped.
    /// </summary>
    public void activateGameMap()
    {
        hitSphere.Activate();
        gameCam.Activate();

		foreach (GameObject g in this.objectsToHide)
		{
			if (g) {
				g.SetActive(true);
			}
		}

        foreach (GameObject g in levelButtonArray)
        {
            if (g)
            {
                g.SetActive(true);
            }
        }

        foreach (GameObject g in levelLocks)
        {
            if (g)
            {
                g.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Also closes an open level info window so it does not stay visible over a hidden map.
    /// </summary>
    public void deactivateGameMap()
    {
        hitSphere.Deactivate();
        gameCam.Deactivate();

		foreach (GameObject g in this.objectsToHide)
		{
			if (g) {
				g.SetActive(false);
			}
		}

        foreach (GameObject g in levelButtonArray)
        {
            if (g)
            {
                g.SetActive(false);
            }
        }

        foreach (GameObject g in levelLocks)
        {
            if (g)
            {
                g.SetActive(false);
            }
        }

        closeLevelInfo();
    }

    /// <summary>
    /// Rebuilds the list from scratch in play order; only the first entry starts unlocked, the rest
    /// are unlocked by setLevelStatus. Every coinReq is 0.
    /// </summary>
    private void createLevels()
    {
        levels = new ArrayList();
        
		// Tutorial
        levelDef ld = new levelDef();   ld.name = "First Spankos";  ld.unlocked = true;   ld.coinCount = 0;  ld.coinReq = 0;    levels.Add(ld);

        // 1
        ld = new levelDef();            ld.name = "Foggy";          ld.coinCount = 0;   ld.coinReq = 0;     levels.Add(ld);

        // 2
        ld = new levelDef();            ld.name = "Over The Canyon";      ld.coinCount = 0;   ld.coinReq = 0;     levels.Add(ld);

        // 3
        ld = new levelDef();            ld.name = "Spanko Brigade";ld.coinCount = 0;   ld.coinReq = 0;     levels.Add(ld);
        
        // 4
        ld = new levelDef();            ld.name = "Jump Fun";   ld.coinCount = 0;   ld.coinReq = 0;     levels.Add(ld);


        ld = new levelDef();            ld.name = "Jump Fun";   ld.coinCount = 0;   ld.coinReq = 0;     levels.Add(ld);

        ld = new levelDef();            ld.name = "Assassins";  ld.coinCount = 0;   ld.coinReq = 0;     levels.Add(ld);

        ld = new levelDef();            ld.name = "The Fight";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "A Lot Of Wood";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Protection";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Final Fight";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Hurry Up!";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Hurry Up II";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Boom!";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Ona Boat";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Speed Up";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Looping Time";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Extreme Looping";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Spankos Nightmare";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Spankos Skirmish";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Angry Spankos";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Spankos X";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Extreme Speed Up";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Non Stop";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Goodbye Water";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Sticky!";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Honey Action";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Surf Action";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Fly Away";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Sky Looping";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Air Wood";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Wood!";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Spakulev Airline";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "Cloud Rumble";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);

        ld = new levelDef();            ld.name = "The Final Fight";  ld.coinCount = 0; ld.coinReq = 0; levels.Add(ld);


        // Gem price to unlock grows by 1000 per index and caps at 10000: index 0 costs 1000, index
        // 4 costs 5000, index 9 and above cost 10000.
        for (int i = 0; i < levels.Count; ++i)
        {
            levelDef lev = levels[i] as levelDef;
            lev.gemReq = 1000 * (i + 1);
            if (lev.gemReq > 10000)
            {
                lev.gemReq = 10000;
            }
        }
    }

    /// <summary>
    /// Clears the locked flag on every position first; createButton sets it again only for buttons
    /// rendered as locked.
    /// </summary>
    private void setLevelStatus()
    {
        foreach (GameObject g in levelPositions)
        {
            g.GetComponent<gmLevelDetails>().locked = false;
        }
        Hashtable scores = gCodec.load("storyScore");
        for (int i = 0; i < levels.Count; i++)
        {
            levelDef lvlDef = levels[i] as levelDef;
            int j = i + levelOffset;
            lvlDef.index = i;

            // Scores are keyed by the 1-based level number plus "s", so index 0 reads "1s"; a
            // found score marks the level completed.
            if (scores != null && scores.Contains(j + "s"))
            {
                lvlDef.completed = true;
                lvlDef.score = (int)scores[j + "s"];
            }


            // Only sets unlocked, never clears it, so a level stays unlocked once set in the
            // current list.
            if (i <= reachedLevel)
            {
                lvlDef.unlocked = true;
            }
        }
    }

    /// <summary>
    /// Each level has three coin flags saved as "&lt;level&gt;c1".."&lt;level&gt;c3"; every flag
    /// equal to 1 counts. E.g. "3c1"=1 and "3c3"=1 give index 2 a coinCount of 2. A null table
    /// leaves all counts as they are.
    /// </summary>
    private void loadCoins()
    {
        Hashtable coinCounts = gCodec.load("sval");
        if (coinCounts != null)
        {
            for (int i = 0; i < levels.Count; i++)
            {
                int counter = 0;
                int j = i + levelOffset;
                if (coinCounts.Contains(j + "c1") && (int)coinCounts[j + "c1"] == 1)
                {
                    counter++;
                }
                if (coinCounts.Contains(j + "c2") && (int)coinCounts[j + "c2"] == 1)
                {
                    counter++;
                }
                if (coinCounts.Contains(j + "c3") && (int)coinCounts[j + "c3"] == 1)
                {
                    counter++;
                }

                levelDef lvlDef = levels[i] as levelDef;
                lvlDef.coinCount = counter;
            }
        }
    }

    /// <summary>
    /// Shows real buttons up to one past the reached level: reachedLevel 0 gives 2 buttons (index 0
    /// open, index 1 locked), reachedLevel 5 gives 7, capped at the level count. Indices 11, 25 and
    /// 34 always get a button, locked if beyond the rendered range; every other index beyond it
    /// gets an invisible placeholder.
    /// </summary>
    private void renderLevelButtons()
    {
        if (reachedLevel == 0)
        {
            levelRenderCount = 2;
        }
        else
        {
            levelRenderCount = reachedLevel + 2;
        }

        if (Singleton<Preferences>.instance.allLevelsUnlocked)
        {
            levelRenderCount = 35;
        }

        if (levelRenderCount >= levels.Count)
        {
            levelRenderCount = levels.Count;
        }
        // do not show further buttons if user has not gathered enough coins to unlock the level
        levelDef lDef = levels[reachedLevel] as levelDef;
        if (tcc < lDef.coinReq)
        {
            levelRenderCount -= (2);
        }

        // A fresh array and a cleared dictionary keep the Add calls in createButton from meeting
        // stale keys.
        levelButtonArray = new GameObject[levels.Count];
        spawnedLevelButtons.Clear();
        for (int i = 0; i < levelRenderCount; i++)
        {
            createButton(i, buttonGroup, false);
        }
        
        // Each threshold only fires when that index was not already created in the loop above, so
        // no index is added twice; e.g. levelRenderCount 12 creates index 11 in the loop and skips
        // this call.
        if (levelRenderCount < 12) 
        {
            createButton(11,buttonGroup, true);
        }
        if (levelRenderCount < 26) 
        {
            createButton(25,buttonGroup, true);
        }
        if (levelRenderCount < 35) 
        {
            createButton(34,buttonGroup, true);
        }
        

        // Runs before the placeholders below are parented under buttonGroup, so only the real
        // buttons and locked markers are passed to this combine call.
        StaticBatchingUtility.Combine(buttonGroup);

        // Placeholders keep the layout filled at the remaining positions and are named by index
        // like the real buttons.
        for (int i = levelRenderCount; i < 35; i++)
        {
            if (i == 11 || i == 25 || i == 34)
            {
                continue;
            }
            GameObject buttonInvis = Instantiate(levelButtonInvisible) as GameObject;
            buttonInvis.transform.position = levelPositions[i].transform.position;
            buttonInvis.transform.rotation = levelPositions[i].transform.rotation;
            buttonInvis.transform.parent = buttonGroup.transform;
            buttonInvis.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            buttonInvis.name = i.ToString();
        }
    }

    /// <summary>
    /// The style value is chosen in order so later rules win: completed gives 1, three coins gives
    /// 2, and locked (by level status or by the caller) gives 3. A locked button also gets a lock
    /// prefab 0.25 units above it, tracked in levelLocks for later cleanup.
    /// </summary>
    private void createButton(int index, GameObject buttonGroup, bool locked)
    {
        int t = 0;
        levelDef lDef = levels[index] as levelDef;
        if (lDef.completed)
        {
            t = 1;
        }
        if (lDef.coinCount == 3)
        {
            t = 2;
        }
        if (!lDef.unlocked || locked)
        {
            t = 3;
        }

        GameObject button = Instantiate(levelButtons[t]) as GameObject;
        // Throws if this index was already added since the last Clear, which renderLevelButtons
        // avoids.
        spawnedLevelButtons.Add(index, button);
        button.transform.position = levelPositions[index].transform.position;
        button.transform.rotation = levelPositions[index].transform.rotation;
        button.transform.parent = buttonGroup.transform;
        button.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        button.name = index.ToString();
        levelButtonArray[index] = button;

        levelPositions[index].GetComponent<gmLevelDetails>().activated = true;
        if (!lDef.unlocked || locked)
        {
            levelPositions[index].GetComponent<gmLevelDetails>().locked = true;
        }

        if (t == 3)
        {
            GameObject lLock = Instantiate(levelLock) as GameObject;
            lLock.transform.position = button.transform.position;
            lLock.transform.position += new Vector3(0,0.25f,0);
            levelLocks.Add(lLock);
        }
    }

    /// <summary>
    /// Destroys the real buttons only; placeholders parented under buttonGroup are not in this
    /// array.
    /// </summary>
    private void destroyButtons()
    {
        for (int i = 0; i < levelButtonArray.Length; i++)
        {
            GameObject p = levelButtonArray[i];
            if (p)
            {
                Destroy(p);
            }
        }
    }

    /// <summary>
    /// Clearing the list after destroying keeps activate/deactivateGameMap from walking stale
    /// entries.
    /// </summary>
    private void destroyLocks()
    {
        for (int i = 0; i < levelLocks.Count; i++)
        {
            GameObject b = levelLocks[i] as GameObject;
            if (b)
            {
                Destroy(b);
            }
        }
        levelLocks.Clear();
    }

    /// <summary>
    /// Without development mode or premium, zero lives shows the moreMedikits screen and stops.
    /// Otherwise it saves nextLevel and mH=1, destroys the info window and shop, spends one life
    /// for non-premium players with half-second pauses around it, and loads either "emptyLevel" for
    /// a pending tutorial or "tipps".
    /// </summary>
    public IEnumerator startLevel()
    {
        if (!Singleton<pririTo.Preferences>.instance.development.developmentMode && !PremiumAccount.IsPremiumUser() && Singleton<LifeManager>.instance.GetLifeCount() == 0)
        {
            ViewManager.GetViewManager("GUI-FSM").SendEvent("moreMedikits");
            yield break;
        }
        cGlobals.disableAllButtonInteraction();

        if (!PremiumAccount.IsPremiumUser())
        {
            creditTweenScale.Execute();
        }

        cGlobals.showActivityView();

        Destroy(lInfo);
        gCodec.createNewTable();
        Hashtable hTable = gCodec.load("sval");
        gCodec.addValue("nextLevel", nextLevel);
        gCodec.addValue("mH", 1);

        bool loadTutor = false;
        if (hTable != null && hTable.Contains("nextTutor"))
        {
            string sTutorName = string.Empty;
            int sTutorVal = (int)hTable["nextTutor"];
            if (sTutorVal != 0)
            {
                // Only 1001 maps to a scene name, but any nonzero nextTutor sets loadTutor.
                switch (sTutorVal)
                {
                    case 1001:
                        sTutorName = "Tutorial_Grab";
                        break;
                }

                loadTutor = true;
                PlayerPrefs.SetString("loadLevel", sTutorName);
                PlayerPrefs.SetString("backLevel", "tipps");
            }
        }

        gCodec.save("sval");
        Singleton<SoundVolumeManager>.instance.muteOff();
        Destroy(shopGUI);
        Resources.UnloadUnusedAssets();
        if (!PremiumAccount.IsPremiumUser())
        {
            yield return new WaitForSeconds(0.5f);
            Singleton<LifeManager>.instance.SubLife(1);
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
        }


        cGlobals.enableAllButtonInteraction();
        if (loadTutor)
        {
            Application.LoadLevel("emptyLevel");
        }
        else
        {
            Application.LoadLevel("tipps");
        }
    }

    private bool winOpen = false;

    /// <summary>
    /// A click while the info window is open closes it instead of selecting. Otherwise the clicked
    /// position's gmLevelID becomes clickedLevelId and, if checkLevel allows it, the camera moves
    /// there, hedgy follows, nextLevel becomes the 1-based id and the info window opens.
    /// </summary>
    public void levelClicked(GameObject level)
    {
        if (!windowIsOpening.Value)
        {
            if (winOpen)
            {
                levelDeClicked();
                return;
            }

            gmLevelDetails ld = level.GetComponent<gmLevelDetails>();
            clickedLevelId = ld.gmLevelID;
            if (checkLevel())
            {
                gameCam.Activate();
                gameCam.activateAutoMove(level);
                updateHedgy(clickedLevelId);
                nextLevel = clickedLevelId + levelOffset;
                openLevelInfo();
            }
        }
    }

    /// <summary>
    /// Rejects every level while baseTutorStatus is 1, and any level not yet unlocked.
    /// </summary>
    private bool checkLevel()
    {
        if (baseTutorStatus == 1)
        {
            return false;
        }

        levelDef lvlData = levels[clickedLevelId] as levelDef;
        if (!lvlData.unlocked)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Does nothing once lInfo is gone, which happens after startLevel destroys it. Otherwise it
    /// signals Main, raises the opening guard and broadcasts the selected levelDef to the window's
    /// receivers.
    /// </summary>
    private void openLevelInfo()
    {
        if (lInfo == null)
        {
            return;
        }

        ObjectManager.getGameObject("Main").SendMessage("OnCustomEvent", "levelInfo");
        windowIsOpening.Value = true;
        levelDef lvlDef = levels[clickedLevelId] as levelDef;
        GameObject lD = levelPositions[clickedLevelId];

        lInfo.BroadcastMessage("setLevelData", lvlDef, SendMessageOptions.DontRequireReceiver);
        winOpen = true;
        imagesLoaded++;
        if (imagesLoaded >= 8)
        {
            Resources.UnloadUnusedAssets();
            imagesLoaded = 0;
        }
    }

    /// <summary>
    /// Only acts if a window is open, and raises the guard so a click cannot reopen it immediately.
    /// </summary>
    private void closeLevelInfo()
    {
        if (winOpen)
        {
            winOpen = false;
            windowIsOpening.Value = true;
            ObjectManager.getGameObject("Main").SendMessage("OnCustomEvent", "back");
        }
    }

    /// <summary>
    /// Shows the resource GUI, free gems, back-to-menu and mega offer objects; each lookup is
    /// null-checked.
    /// </summary>
    private void showTopMenuBar()
    {
        showResourceGUI();
        showFreeGemsButton();
        showBackToMenuButton();
        showMegaOfferButton();
    }
    private void hideTopMenuBar()
    {
        hideResourceGUI();
        hideFreeGemsButton();
        hideBackToMenuButton();
        hideMegaOfferButton();
    }
    private void hideMegaOfferButton()
    {
        GameObject megaOfferButton = ObjectManager.getGameObject("megaOfferButtonTransform");
        if (megaOfferButton != null)
        {
            megaOfferButton.SetActive(false);
        }
    }
    private void showMegaOfferButton()
    {
        GameObject megaOfferButton = ObjectManager.getGameObject("megaOfferButtonTransform");
        if (megaOfferButton != null)
        {
            megaOfferButton.SetActive(true);
        }
    }

    private void hideResourceGUI()
    {
        GameObject resourceGUI = ObjectManager.getGameObject("ResourceGUI");
        if (resourceGUI != null)
        {
            resourceGUI.SetActive(false);
        }
    }
    private void showResourceGUI()
    {
        GameObject resourceGUI = ObjectManager.getGameObject("ResourceGUI");
        if (resourceGUI != null)
        {
            resourceGUI.SetActive(true);
        }
    }

    private void hideBackToMenuButton()
    {
        GameObject backToMenuButton = ObjectManager.getGameObject("backToMenuButton");
        if (backToMenuButton != null)
        {
            backToMenuButton.SetActive(false);
        }
    }
    private void showBackToMenuButton()
    {
        GameObject backToMenuButton = ObjectManager.getGameObject("backToMenuButton");
        if (backToMenuButton != null)
        {
            backToMenuButton.SetActive(true);
        }
    }

    private void hideFreeGemsButton()
    {
        GameObject freeGemButton = ObjectManager.getGameObject("freeGemButton");
        if (freeGemButton != null)
        {
            freeGemButton.SetActive(false);
        }
    }
    private void showFreeGemsButton()
    {
        GameObject freeGemButton = ObjectManager.getGameObject("freeGemButton");
        if (freeGemButton != null)
        {
            freeGemButton.SetActive(true);
        }
    }

    public void levelDeClicked()
    {
        if (winOpen)
        {
            gameCam.Activate();
            gameCam.deactivateAutoMove();
            closeLevelInfo();
        }
    }

    /// <summary>
    /// Steps right and clamps to levelRenderCount - 2, the last unlocked rendered index; at the
    /// counts 11, 25 and 35 the clamp is levelRenderCount - 1. E.g. levelRenderCount 5 with
    /// clickedLevelId 3: 4 is at least 4, so it falls back to 3. With 35 (all unlocked) it stops at
    /// 34.
    /// </summary>
    public void moveToNextLevel()
    {
        clickedLevelId++;
        int nIndexReserved = 2;
        if (levelRenderCount == 11 || levelRenderCount == 25 || levelRenderCount == 35)
        {
            nIndexReserved = 1;
        }

        if (clickedLevelId >= (levelRenderCount - 1))
        {
            clickedLevelId = levelRenderCount - nIndexReserved;
        }

        checkLevelPerMoveTo();
    }

    /// <summary>
    /// Applies the same clamp first so an index past the rendered range is pulled back, then steps
    /// left without going below 0.
    /// </summary>
    public void moveToPrevLevel()
    {
        int nIndexReserved = 2;
        if (levelRenderCount == 11 || levelRenderCount == 25 || levelRenderCount == 35)
        {
            nIndexReserved = 1;
        }

        if (clickedLevelId >= (levelRenderCount - 1))
        {
            clickedLevelId = levelRenderCount - nIndexReserved;
        }

        if (clickedLevelId > 0)
        {
            clickedLevelId--;
        }

        checkLevelPerMoveTo();
    }

    /// <summary>
    /// A locked target leaves everything unchanged. An allowed one moves camera and hedgy, closes
    /// any open window and starts openTimer, so Update reopens the info window about half a second
    /// later; hitSphere stays off until then.
    /// </summary>
    private void checkLevelPerMoveTo()
    {
        if (checkLevel())
        {
            GameObject lD = levelPositions[clickedLevelId];
            gameCam.Activate();
            gameCam.activateAutoMove(lD);
            updateHedgy(clickedLevelId);
            openTimer = 0;
			hitSphere.Deactivate();
            closeLevelInfo();
            nextLevel = clickedLevelId + levelOffset;
        }
    }
	
	/// <summary>
	/// Accumulates frame time while openTimer is not -1; once it passes 0.5 it opens the info
	/// window, re-enables hits and returns to idle.
	/// </summary>
	private void Update()
	{
		if (openTimer != -1)
		{
			if (openTimer > 0.5f)
			{
				openLevelInfo();
				hitSphere.Activate();
				openTimer = -1;	
			}
			else
			{
				openTimer += Time.deltaTime;
			}
		}	
	}

    /// <summary>
    /// Handler for resourceChangedEvent that reacts only to "mediKitCount": the plus icon is
    /// visible when lives are not full and hidden when they are. The icon is looked up lazily if it
    /// was not found earlier, and must exist for this to run.
    /// </summary>
    private void CheckMediKitPlusIcon(string resourceId)
    {
        if (mediKitPlusIcon == null)
        {
            mediKitPlusIcon = ObjectManager.getGameObject("mediKitPlusIcon");
        }

        if (resourceId == "mediKitCount")
        {
            if (Singleton<LifeManager>.instance.isLifeFull())
            {
                if (mediKitPlusIcon.activeSelf)
                {
                    mediKitPlusIcon.SetActive(false);
                }
            }
            else
            {
                if (!mediKitPlusIcon.activeSelf)
                {
                    mediKitPlusIcon.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Expects "item:number", e.g. "moves:1"; a string without a colon or with a non-integer value
    /// throws. Buying moves with value 1 stops the shop blink, queues the grab tutorial (1001) for
    /// startLevel and sets btS to 3.
    /// </summary>
    private void itemBought(string itemData)
    {
        string[] pComponents = itemData.Split(':');
        string itemID = pComponents[0];
        int val = int.Parse(pComponents[1]);
        if (itemID == "moves")
        {
            gCodec.createNewTable();
            if (val == 1)
            {
                Singleton<GlobalValueManager>.instance.SetData("Shop_UpgradeBlink", false);
                gCodec.addValue("nextTutor", 1001);
                gCodec.addValue("btS", 3);
            }

            gCodec.save("sval");
        }
    }

    public void boxOk(forwardFuncDef param)
    {
        activateGameMap();
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Spends the clicked level's gem price and advances reachedLevel by one. E.g. reachedLevel 4,
    /// clickedLevelId 5 with gemReq 6000 and 8000 saved gems leaves 2000 gems, reachedLevel 5 and
    /// nextLevel 6. The sval table must hold totalGemCount, or the cast throws.
    /// </summary>
    public void unlockLevel()
    {
        // deduct gems needed for unlocking the next level
        levelDef lvlData = levels[clickedLevelId] as levelDef;
        Hashtable hTable = gCodec.load("sval");
        tgc = (int)hTable["totalGemCount"];
        tgc = tgc - lvlData.gemReq;

        gCodec.createNewTable();
        gCodec.addValue("totalGemCount", tgc);

        // update game map
        reachedLevel = reachedLevel + 1;
        nextLevel = reachedLevel + 1;

        gCodec.addValue("reachedLevel", reachedLevel);
        gCodec.addValue("nextLevel", nextLevel);
        gCodec.save("sval");
        ResourceManager.instance.loadResources();

        setLevelStatus();

        
        // Old buttons and locks are removed before renderLevelButtons replaces levelButtonArray,
        // otherwise the old ones would lose their only reference.
        destroyButtons();
        destroyLocks();
        renderLevelButtons();

        updateHedgy(reachedLevel);
        // Log
        Dictionary<string, string> logParams = new Dictionary<string, string>();
        logParams.Add("Level", nextLevel.ToString());
        EventTracker.LogEvent("GameMapLevelUnlocked", logParams);

        activateGameMap();

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Same rebuild as unlockLevel without touching gems or progress; used after coin awards.
    /// </summary>
    public void reloadMap()
    {
        setLevelStatus();
        destroyButtons();
        destroyLocks();
        renderLevelButtons();

        updateHedgy(reachedLevel);

        Resources.UnloadUnusedAssets();
    }

    public void closeShop()
    {
        activateGameMap();
    }

    /// <summary>
    /// The backFromGameMap flag is saved before the scene change so the main menu can read it.
    /// </summary>
    public void loadMainMenu()
    {
        PlayerPrefs.SetInt("backFromGameMap", 1);
        PlayerPrefs.Save();
        Singleton<cGlobals>.instance.loadLevel("mainMenu");
    }

    /// <summary>
    /// Shows the gift box over a deactivated map; the name parameter is not used here, labels come
    /// from langManager.
    /// </summary>
    public void openGiftBox(string name, Texture2D userPic)
    {
        giftBox.SetActive(true);
        deactivateGameMap();
        //get predefined text
        Singleton<langManager>.instance.setLabelText();

        giftBoxPic.mainTexture = userPic;
    }

    public void closeGiftBox()
    {
        giftBox.SetActive(false);
        activateGameMap();
    }

    public void openLastPlayedBox(DataView data)
    {
        deactivateGameMap();
        lastPlayedBox.SetActive(true);
        lastPlayedGrid.setDataAndCreate(data);
    }

    public void closeLastPlayedBox()
    {
        lastPlayedBox.SetActive(false);
        activateGameMap();
    }

    public void openInviteBox(DataView data)
    {
        deactivateGameMap();
        inviteBox.SetActive(true);
        inviteGridView.setDataAndCreate(data);
    }

    public void closeInviteBox()
    {
        inviteBox.SetActive(false);
        activateGameMap();
    }

    public void openFbFriendsBox(string page)
    {
        Singleton<langManager>.instance.setLabelText();
        rbcFriends.click(page);
    }

    /// <summary>
    /// Every visible invite picture, check mark and border is faded to zero first so the animation
    /// restarts from empty. A count of 0 stops there; larger counts are clamped to 3, so each
    /// invite array needs at least three entries.
    /// </summary>
    public void setInviteCount(int count)
    {
        DebugManager.Log(this, "setInviteCount(int " + count + ")");
        //reset to begin from 0
        foreach (GameObject g in fbInvites)
        {
            if (g.activeInHierarchy && g.activeSelf)
            {
                GuiAction.SetAlpha(g, 0);
            }
        }
        foreach (GameObject g in fbInvitesCheckMark)
        {
            if (g.activeInHierarchy && g.activeSelf)
            {
                GuiAction.SetAlpha(g, 0);
            }
        }
        foreach (GameObject g in fbInvitesBorder)
        {
            if (g.activeInHierarchy && g.activeSelf)
            {
                GuiAction.SetAlpha(g, 0);
            }
        }

        if (count == 0)
        {
            return;
        }
        count = Mathf.Clamp(count, 0, 3);
        StartCoroutine(fbInvitesDelayed(count));
    }

    /// <summary>
    /// Fades in one invite slot every 0.25 seconds and sends it the uid of the i-th invited friend;
    /// slots that are inactive are skipped but still take their wait.
    /// </summary>
    private IEnumerator fbInvitesDelayed(int count)
    {
        DebugManager.Log(this, "fbInvitesDelayed(int " + count + ")");
        
        for (int i = 0; i < count; i++)
        {
            yield return new WaitForSeconds(0.25f);
            if (fbInvites[i].activeInHierarchy && fbInvites[i].activeSelf)
            {
                GuiAction.FadeIn(fbInvites[i], 0.35f);
                GuiAction.FadeIn(fbInvitesBorder[i], 0.35f);
                GuiAction.FadeIn(fbInvitesCheckMark[i], 0.35f);
                fbInvites[i].SendMessage("setUserPic", Singleton<ChFriendInvite>.instance.getSuccessfullyInvitedUidByIndex(i), SendMessageOptions.DontRequireReceiver);
            }
        }

        
    }

    public void hideDailyGift(int id)
    {
    }

    public void closeFbFriendsBox()
    {
        Singleton<ChFbInterface>.instance.fbFriendsViewClosed();
    }

    public void setFbNewsCount(int count)
    {
        DebugManager.Log(this, "setFbNewsCount(int " + count + ")");
        fbfNewsCount.setCount(count);
    }

    public GridView getMsgGrid()
    {
        return msgGrid;
    }

    public GridView getScoreGrid()
    {
        return scoreGrid;
    }

    #region ANIMATION
	/// <summary>
	/// Rejects targets outside 1..35, moves the camera toward the target position and hides its
	/// button, then after one second hands off to the routine that shows the hop.
	/// </summary>
	public IEnumerator animateHedgyForward(int levelIndexTo)
    {
        yield return new WaitForSeconds(0.01f);
        if (levelIndexTo < 1 || levelIndexTo > 35)
        {
            yield break;
        }

        GameObject nextLPos = levelPositions[levelIndexTo];
        if (nextLPos == null)
        {
            yield break;
        }
        gameCam.activateAutoMove(nextLPos);
		
		
		if (spawnedLevelButtons.ContainsKey(levelIndexTo))
		{
			spawnedLevelButtons[levelIndexTo].SetActive(false);
		}
        yield return new WaitForSeconds(1f);

        StartCoroutine(animateHedgyForwardRoutine(levelIndexTo, nextLPos));
    }



	/// <summary>
	/// Plays fireworks at the target, reshows its button after 0.5 seconds, starts the jump
	/// animation, then tweens hedgy linearly over 0.5 seconds to the target and stops the camera's
	/// auto move. A second firework is spawned at the target near the end of the tween.
	/// </summary>
	private IEnumerator animateHedgyForwardRoutine(int levelIndexTo, GameObject nextLPos)
	{
		GameObject fireWorkSpawn = Instantiate(fireWorkSpawnPref) as GameObject;
        fireWorkSpawn.transform.parent = levelPositions[levelIndexTo].transform;
        fireWorkSpawn.transform.localPosition = Vector3.zero;
        fireWorkSpawn.transform.localRotation = Quaternion.identity;
        // Tilts the spawn effect 90 degrees about X relative to the level position.
        fireWorkSpawn.transform.Rotate(new Vector3(90, 0, 0));

		yield return new WaitForSeconds(0.5f);
		
		if (spawnedLevelButtons.ContainsKey(levelIndexTo))
		{
			spawnedLevelButtons[levelIndexTo].SetActive(true);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		hedgyJumpAnimation.Play();
		yield return new WaitForSeconds(0.05f);
		
		iTween.MoveTo(hedgy, iTween.Hash("position", nextLPos.transform, "easeType", "linear", "time", 0.5f));
		gameCam.deactivateAutoMove();
		yield return new WaitForSeconds(0.45f);
		
		GameObject fireWorkStart = Instantiate(fireWorkBase) as GameObject;
		fireWorkStart.transform.parent = levelPositions[levelIndexTo].transform;
        fireWorkStart.transform.localPosition = Vector3.zero;
	}
    #endregion ANIMATION
}
