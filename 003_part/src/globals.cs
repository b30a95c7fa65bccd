/*
 * Scene-wide hub component that gathers the other controllers, holds the pause, input-permission
 * and render-budget state they read, and drives menus, score screens and level exits. Awake finds
 * the player, the level globals, the named child controllers and the camera components. It then
 * loads saved volume and control settings, allows every action, starts paused, and picks clipping
 * distances and per-frame counts from the device render detail level. Menu and exit methods
 * instantiate prefabs from Resources, toggle pause through pauseOn/pauseOff, and save progress
 * before loading the "emptyLevel" scene. The particle methods place objects taken from pools.
 */
using System;
using System.Collections;
using UnityEngine;
using pririTo;


[Serializable]
public class globals : MonoBehaviour
{
    
    /// <summary>
    /// Each show method picks one of these pools at random per call, so the array needs at least
    /// one pool assigned.
    /// </summary>
    public GameObjectPool[] particlePool_normal;
    
    public GameObjectPool[] particlePool_bigHit;
    
    public GameObjectPool[] particlePool_puff;
    
    public GameObjectPool[] particlePool_dust;
    
    public GameObjectPool[] particlePool_explosion;
    
    public GameObjectPool[] particlePool_impact;
    
    public GameObjectPool[] particlePool_electroSphere;
    
    /// <summary>
    /// Indexed directly by the gem type passed to showGemPickupParticles, not picked at random, so
    /// it needs one pool per type value used.
    /// </summary>
    public GameObjectPool[] particlePool_gemPickup;
    
    /// <summary>
    /// Holds the menu currently instantiated by the open methods; closeInGameMenu, restartLevel,
    /// exitLevel, exitLevelNow and calibrateDevice destroy it.
    /// </summary>
    public GameObject iGameMenuObject;
    
    /// <summary>
    /// First holds the score background, then the score screen that openGameScore or
    /// openArenaGameScore replaces it with; setPostData sends its messages here.
    /// </summary>
    public GameObject gameScoreObject;
    
    /// <summary>
    /// When true, deleteAllEnemies and deleteAllRenderers return without destroying anything,
    /// though deleteAllRenderers still shrinks the camera's far clip plane first.
    /// </summary>
    public bool ignoreObjectDestroyment;
    
    /// <summary>
    /// Set to Time.time when the in-game menu closes and when an application pause opens it.
    /// </summary>
    public float lastMenuTime;
    
    /// <summary>
    /// openInGameMenu stores Time.time here, but openInGameMenuWithReset stores 0.
    /// </summary>
    public float openMenuTime;
    
    /// <summary>
    /// When set, Start waits 0.5 seconds and then asks levelG to load the next level.
    /// </summary>
    public bool errorTest;
    
    /// <summary>
    /// When set, loadGlobalObjects disables the camera script.
    /// </summary>
    public bool performanceTest;
    
    public bool visBetaData;
    
    /// <summary>
    /// Taken from the object named LEVEL_GLOBALS in loadGlobalObjects; Awake also reads its
    /// clipping offset from it and then enables it.
    /// </summary>
    public levelGlobals levelG;
    
    public itemStore iStore;
    
    public textCom tCom;
    
    /// <summary>
    /// This and the timing, sound and music controllers are found as children of this object by
    /// name in loadGlobalObjects.
    /// </summary>
    public gameHud2 gHud;
    
    public musicManager mManager;
    
    public soundManager sController;
    
    public AudioSource loopSound;
    
    public cameraScript mCamera;
    
    public dynamicDistanceClipping dDistClipper;
    
    /// <summary>
    /// Found on the object tagged Player in Awake before setControls runs, so that setControls can
    /// recalculate the stick length.
    /// </summary>
    public playerController playerCtrl;
    
    public timeController timeCtrl;
    
    public valCodec vCodec;
    
    public httpPost dPost;
    
    [HideInInspector]
    public bool applicationPaused;
    
    /// <summary>
    /// pauseOff consumes this: while it is set, the first pauseOff leaves the game paused and only
    /// clears the flag.
    /// </summary>
    public bool pauseOnStart;
    
    public bool tutorial;
    
    [HideInInspector]
    public GUIText textDebugger;
    
    [HideInInspector]
    public int screenHeight;
    
    [HideInInspector]
    public int screenWidth;
    
    [HideInInspector]
    public float screenRatio;
    
    [HideInInspector]
    public int actionEvent;
    
    /// <summary>
    /// When set, OnApplicationPause does not open the in-game menu.
    /// </summary>
    [HideInInspector]
    public bool omitGameMenu;
    
    /// <summary>
    /// Awake starts the scene with this and inputPause set; pauseOn sets both and pauseOff clears
    /// both.
    /// </summary>
    public bool gamePause;
    
    public bool inputPause;
    
    public bool animPause;
    
    public bool doNotAllowRoll;
    
    // Set once the player controller has started.
    [HideInInspector]
    public bool hedgyController;
    
    // playerController gameplay modes for rides: running, waiting (auto look and align), spline slider.
    public readonly int STD = 1, FOLLOW = 6, SPLINEMOVER = 3;
    
    [HideInInspector]
    public int menuStatus;
    
    /// <summary>
    /// Recomputed in Update; true on one frame out of every 25.
    /// </summary>
    [HideInInspector]
    public bool delay25;
    
    [HideInInspector]
    public int renderDetail;
    
    [HideInInspector]
    public bool fillRateBound;
    
    [HideInInspector]
    public bool isiPad;
    
    [HideInInspector]
    public bool ramBound;
    
    /// <summary>
    /// This and the next three counts are set per render detail level in setRenderDetailValues; for
    /// example, level 2 gives 45, 45, 3 and 35.
    /// </summary>
    [HideInInspector]
    public int sOpf;
    
    [HideInInspector]
    public int dOpf;
    
    [HideInInspector]
    public int epf;
    
    [HideInInspector]
    public int aOpF;
    
    /// <summary>
    /// Only detail levels 3 to 5 assign this: 0.325 for levels 3 and 5, 0 for level 4.
    /// </summary>
    [HideInInspector]
    public float addGrassLength;
    
    /// <summary>
    /// Starts from the detail level's value plus levelG.addClippingPlane; addClippingDistance
    /// shifts it and resetClippingDistance restores the stored base.
    /// </summary>
    [HideInInspector]
    public float nearClippingPlane;
    
    [HideInInspector]
    public float farClippingPlane;
    
    /// <summary>
    /// Snapshot taken in Awake after the level offset is added, so a reset returns to the
    /// level-adjusted distance rather than the raw detail value.
    /// </summary>
    [HideInInspector]
    private float farClippingPlaneBase;
    
    [HideInInspector]
    private float nearClippingPlaneBase;
    
    /// <summary>
    /// 24 entries built by setRenderDetailValues; slots 1 to 15 stay at 1 and the others get
    /// specific factors.
    /// </summary>
    [HideInInspector]
    public float[] clippingPlaneOffset;
    
    /// <summary>
    /// 24 entries parallel to clippingPlaneOffset; slots 1 to 15 are 0.
    /// </summary>
    [HideInInspector]
    public float[] clippingPlaneAdjust;
    
    [HideInInspector]
    public int lang;
    
    [HideInInspector]
    public bool crazyModus;
    
    [HideInInspector]
    public Vector3 currentPunchDir;
    
    [HideInInspector]
    public bool touchesAllowed;
    
    [HideInInspector]
    public bool comboActionAllowed;
    
    [HideInInspector]
    public bool boxAllowed;
    
    [HideInInspector]
    public bool slideAllowed;
    
    [HideInInspector]
    public bool upperCutAllowed;
    
    [HideInInspector]
    public bool jumpAllowed;
    
    [HideInInspector]
    public bool doubleJumpAllowed;
    
    [HideInInspector]
    public bool rollAllowed;
    
    [HideInInspector]
    public bool rotateAllowed;
    
    [HideInInspector]
    public bool grabAllowed;
    
    [HideInInspector]
    public bool leftRotationAllowed;
    
    [HideInInspector]
    public bool rightRotationAllowed;
    
    [HideInInspector]
    public bool forwardRollAllowed;
    
    [HideInInspector]
    public bool backwardRollAllowed;
    
    [HideInInspector]
    public bool moveAllowed;
    
    [HideInInspector]
    public bool boneDeformAllowed;
    
    /// <summary>
    /// Read from PlayerPrefs keys "mV" and "sV" in Awake, both defaulting to 1; only the master
    /// value is applied to AudioListener.volume here.
    /// </summary>
    [HideInInspector]
    public float musicSoundVolume;
    
    [HideInInspector]
    public float masterSoundVolume;
    
    [HideInInspector]
    public int invCtrl;
    
    /// <summary>
    /// setControls stores the saved value plus 0.5, so the default of 0.5 becomes 1.
    /// </summary>
    [HideInInspector]
    public float tiltSen;
    
    /// <summary>
    /// setControls inverts the saved value and maps it from the 0 to 1 range into 0.7 to 1.3.
    /// </summary>
    [HideInInspector]
    public float stickSen;
    
    public bool arenaFight;
    
    /// <summary>
    /// Snapshot of the objects tagged "enemy" at Awake time; enemies spawned later are not in it.
    /// </summary>
    private GameObject[] allEnemies;
    
    /// <summary>
    /// Snapshot of every Renderer present at Awake time; updateLodDeviceManager and
    /// deleteAllRenderers walk it.
    /// </summary>
    private Renderer[] allRenderers;
    
    [HideInInspector]
    public bool balloonBoosterActivated;
    
    [HideInInspector]
    public bool crazyPotionBoosterActivated;
    
    [HideInInspector]
    public bool powerSlamBoosterActivated;
    
    /// <summary>
    /// Cycles through 1 to 50 in Update to produce delay25.
    /// </summary>
    private int frameCounter;
    
    public globals()
    {
    }
    
    public virtual void activateBalloonBooster()
    {
        balloonBoosterActivated = true;
    }
    
    /// <summary>
    /// Besides setting the flag, this gives the level exactly one crazy potion, overwriting any
    /// count it already had.
    /// </summary>
    public virtual void activateCrazyPotionBooster()
    {
        levelG.crazyPotionCount = 1;
        crazyPotionBoosterActivated = true;
    }
    
    public virtual void activatePowerSlampBooster()
    {
        powerSlamBoosterActivated = true;
    }
    
    /// <summary>
    /// Unpauses first, so the player's letsRoll coroutine starts with input and animation already
    /// running.
    /// </summary>
    public virtual void LetsRoll()
    {
        pauseOff();
        StartCoroutine_Auto(playerCtrl.letsRoll());
    }
    
    public virtual void Awake()
    {
        // Taken once here; getEnemyCount and deleteAllEnemies use this array, not a fresh search.
        allEnemies = GameObject.FindGameObjectsWithTag("enemy") as GameObject[];
        allRenderers = FindObjectsOfType(typeof(Renderer)) as Renderer[];
        musicSoundVolume = PlayerPrefs.GetFloat("mV", ((float)(1)));
        masterSoundVolume = PlayerPrefs.GetFloat("sV", ((float)(1)));
        AudioListener.volume = masterSoundVolume;
        // The player must exist with a playerController before setControls, which calls into it.
        GameObject player = GameObject.FindWithTag("Player");
        playerCtrl = player.GetComponent(typeof(playerController)) as playerController;
        setControls();
        // Must run before setRenderDetailValues, which reads the render detail level from lodInfo.
        lodInfo.init();
        touchesAllowed = true;
        comboActionAllowed = true;
        boxAllowed = true;
        slideAllowed = true;
        jumpAllowed = true;
        doubleJumpAllowed = true;
        rollAllowed = true;
        rotateAllowed = true;
        leftRotationAllowed = true;
        rightRotationAllowed = true;
        forwardRollAllowed = true;
        backwardRollAllowed = true;
        grabAllowed = true;
        upperCutAllowed = true;
        boneDeformAllowed = true;
        moveAllowed = true;
        // Resets this object to the world origin with unit scale, because the score screens are
        // later parented to it.
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.identity;
        transform.localScale = new Vector3(1f, 1f, 1f);
        visBetaData = false;
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        // Copying to floats first makes the ratio a real division; for example, 1024 by 768 gives
        // about 1.333 instead of an integer result of 1.
        float width = screenWidth;
        float height = screenHeight;
        screenRatio = width / height;
        useGUILayout = false;
        lang = 1;
        menuStatus = 0;
        loadGlobalObjects();
        // Killer objects named "holeKiller" are moved to layer 0; other killers keep their layer.
        GameObject[] foundKillers = GameObject.FindGameObjectsWithTag("killer");
        int i = 0;
        GameObject[] killers = foundKillers;
        for (int killerCount = (int)(killers.Length); i < killerCount; i++)
        {
            if (killers[i] != null && killers[i].name == "holeKiller")
            {
                killers[i].layer = 0;
            }
        }
        // The scene starts with game and input paused but animation running, until pauseOff is
        // called.
        gamePause = true;
        inputPause = true;
        animPause = false;
        omitGameMenu = false;
        // The order matters: detail values first, then the level offset, then the base snapshot.
        // For example, detail level 2 (12 and 16) with an offset of 3 stores bases of 15 and 19.
        setRenderDetailValues();
        nearClippingPlane += levelG.addClippingPlane;
        farClippingPlane += levelG.addClippingPlane;
        nearClippingPlaneBase = nearClippingPlane;
        farClippingPlaneBase = farClippingPlane;
        // levelG is enabled only after every reference above is in place.
        levelG.enabled = true;
    }
    
    public virtual void updateGemCount()
    {
        gHud.updateGemCount();
    }
    
    public virtual void SetGemValues()
    {
        levelG.SetGemValues();
    }
    
    /// <summary>
    /// Each lookup assumes the named child or tagged object exists; a missing one leaves a null
    /// that fails on the next GetComponent or use.
    /// </summary>
    private void loadGlobalObjects()
    {
        print("loadGlobalObjects");
        GameObject levelGlobalsObject = GameObject.Find("LEVEL_GLOBALS");
        levelG = levelGlobalsObject.GetComponent("levelGlobals") as levelGlobals;
        Transform child = transform.Find("textCom");
        tCom = (child.GetComponent(typeof(textCom))) as textCom;
        child = transform.Find("gameHud2");
        gHud = (child.GetComponent(typeof(gameHud2))) as gameHud2;
        child = transform.Find("timeController");
        timeCtrl = (child.GetComponent(typeof(timeController))) as timeController;
        child = transform.Find("soundController");
        sController = (child.GetComponent(typeof(soundManager))) as soundManager;
        child = transform.Find("musicController");
        mManager = (child.GetComponent(typeof(musicManager))) as musicManager;
        GameObject mainCameraObject = GameObject.FindWithTag("MainCamera");
        mCamera = mainCameraObject.GetComponent(typeof(cameraScript)) as cameraScript;
        dDistClipper = mainCameraObject.GetComponent(typeof(dynamicDistanceClipping)) as dynamicDistanceClipping;
        if (performanceTest)
        {
            mCamera.enabled = false;
        }
    }
    
    /// <summary>
    /// Fills the two clipping tables, then picks clipping distances and per-frame counts for the
    /// current detail level and publishes the distances to all shaders.
    /// </summary>
    public virtual void setRenderDetailValues()
    {
        clippingPlaneOffset = new float[24];
        int slot = 0;
        slot = 0;
        while (slot < 16)
        {
            clippingPlaneOffset[slot] = 1f;
            slot++;
        }
        clippingPlaneOffset[0] = 0.8f;
        clippingPlaneOffset[16] = 1.1f;
        clippingPlaneOffset[17] = 1.55f;
        clippingPlaneOffset[18] = 2f;
        clippingPlaneOffset[19] = 2.25f;
        clippingPlaneOffset[20] = 0f;
        clippingPlaneOffset[21] = 1f;
        clippingPlaneOffset[22] = 1f;
        clippingPlaneOffset[23] = 0.8f;
        // Detail level 1 overrides part of the table with its own factors; slots 20 to 22 keep
        // their defaults.
        if (lodInfo.getRenderDetail() == 1)
        {
            clippingPlaneOffset[0] = 0.75f;
            clippingPlaneOffset[16] = 1f;
            clippingPlaneOffset[17] = 1.8f;
            clippingPlaneOffset[18] = 1.5f;
            clippingPlaneOffset[19] = 1.5f;
            clippingPlaneOffset[23] = 0.8f;
        }
        clippingPlaneAdjust = new float[24];
        slot = 0;
        while (slot < 16)
        {
            clippingPlaneAdjust[slot] = 0f;
            slot++;
        }
        clippingPlaneAdjust[0] = -2.2f;
        clippingPlaneAdjust[16] = -2f;
        clippingPlaneAdjust[17] = 0f;
        clippingPlaneAdjust[18] = 0f;
        clippingPlaneAdjust[19] = 0f;
        clippingPlaneAdjust[20] = 0f;
        clippingPlaneAdjust[21] = -3f;
        clippingPlaneAdjust[22] = 0f;
        clippingPlaneAdjust[23] = 0f;
        int detailLevel = lodInfo.getRenderDetail();
        // Only levels 0 to 5 are handled; any other value leaves the clipping distances and counts
        // as they were, which on the first call from Awake means their zero defaults.
        if (detailLevel == 0)
        {
            nearClippingPlane = 9f;
            farClippingPlane = 13.5f;
            sOpf = 15;
            dOpf = 15;
            epf = 2;
            aOpF = 10;
        }
        else
        {
            if (detailLevel == 1)
            {
                nearClippingPlane = 10f;
                farClippingPlane = 14f;
                sOpf = 25;
                dOpf = 25;
                epf = 2;
                aOpF = 20;
            }
            else
            {
                if (detailLevel == 2)
                {
                    nearClippingPlane = 12f;
                    farClippingPlane = 16f;
                    sOpf = 45;
                    dOpf = 45;
                    epf = 3;
                    aOpF = 35;
                }
                else
                {
                    // Levels 3 and 4 share distances and counts and differ only in extra grass
                    // length.
                    if (detailLevel == 3)
                    {
                        nearClippingPlane = 18f;
                        farClippingPlane = 22f;
                        sOpf = 80;
                        dOpf = 80;
                        epf = 6;
                        aOpF = 60;
                        addGrassLength = 0.325f;
                    }
                    else
                    {
                        if (detailLevel == 4)
                        {
                            nearClippingPlane = 18f;
                            farClippingPlane = 22f;
                            sOpf = 80;
                            dOpf = 80;
                            epf = 6;
                            aOpF = 60;
                            addGrassLength = 0f;
                        }
                        else
                        {
                            if (detailLevel == 5)
                            {
                                nearClippingPlane = 23f;
                                farClippingPlane = 27f;
                                sOpf = 120;
                                dOpf = 120;
                                epf = 12;
                                aOpF = 100;
                                addGrassLength = 0.325f;
                            }
                        }
                    }
                }
            }
        }
        // Levels 0 to 2 also drop the physics solver to one iteration.
        if (lodInfo.getRenderDetail() <= 2)
        {
            Physics.solverIterationCount = 1;
        }
        // Shaders read these global values, so they reflect the distances as set here, before
        // Awake adds the level offset.
        Shader.SetGlobalFloat("_NearPlane", nearClippingPlane);
        Shader.SetGlobalFloat("_FarPlane", farClippingPlane);
    }
    
    /// <summary>
    /// Returns the size of the Awake snapshot, which still counts entries whose objects have since
    /// been destroyed.
    /// </summary>
    public virtual int getEnemyCount()
    {
        return allEnemies.Length;
    }
    
    public virtual void adaptEnemyGemValue()
    {
    }
    
    /// <summary>
    /// Asks every cached renderer's object to refresh its LOD level; objects without a setLodLevel
    /// receiver are ignored, and destroyed entries are skipped.
    /// </summary>
    public virtual void updateLodDeviceManager()
    {
        int i = 0;
        Renderer[] renderers = allRenderers;
        for (int rendererCount = (int)(renderers.Length); i < rendererCount; i++)
        {
            if (renderers[i] != null)
            {
                renderers[i].gameObject.SendMessage("setLodLevel", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    /// <summary>
    /// Same as openInGameMenu except openMenuTime is set to 0; it is the path taken from
    /// OnApplicationPause.
    /// </summary>
    public virtual void openInGameMenuWithReset()
    {
        if (!gHud.hudShown)
        {
            return;
        }
        if (!gHud.topHudShown)
        {
            return;
        }
        gHud.hideHudHeader();
        pauseOn();
        openMenuTime = 0f;
        iGameMenuObject = ((GameObject)(UnityEngine.Object.Instantiate(Resources.Load("inGameOptions_ngui_small", typeof(GameObject)))));
        Singleton<langManager>.instance.setLabelText();
    }
    
    /// <summary>
    /// Does nothing unless both the HUD and its top bar are shown. Otherwise it hides the header,
    /// pauses everything and instantiates the options menu, then refreshes label texts.
    /// </summary>
    public virtual void openInGameMenu()
    {
        if (!gHud.hudShown)
        {
            return;
        }
        if (!gHud.topHudShown)
        {
            return;
        }
        gHud.hideHudHeader();
        pauseOn();
        openMenuTime = Time.time;
        iGameMenuObject = ((GameObject)(UnityEngine.Object.Instantiate(Resources.Load("inGameOptions_ngui_small", typeof(GameObject)))));
        Singleton<langManager>.instance.setLabelText();
    }
    
    /// <summary>
    /// Coroutine with the same HUD guard as the menu openers. If achievements are available, it
    /// pushes the total coin count to the three coin achievements, opens the list and removes the
    /// gem collector elements. It then waits briefly before looking up the multiplier label, which
    /// the list creates.
    /// </summary>
    public virtual IEnumerator openAchievementList()
    {
        if (!gHud.hudShown)
        {
            yield break;
        }
        if (!gHud.topHudShown)
        {
            yield break;
        }
        gHud.hideHudHeader();
        pauseOn();
        if (Singleton<AchievementManager>.instance.areAchievementsAvailable())
        {
            Singleton<AchievementManager>.instance.setCurrentValue("collectTwentyFiveCoins", levelG.ach_totalCoinCount);
            Singleton<AchievementManager>.instance.setCurrentValue("collectFiftyCoins", levelG.ach_totalCoinCount);
            Singleton<AchievementManager>.instance.setCurrentValue("collectHundredCoins", levelG.ach_totalCoinCount);
            Singleton<AchievementManager>.instance.openAchievementList("inGameAchievementList");
            Singleton<AchievementManager>.instance.broadcastMessageToElement("gemCollectorAll", "destroyObject");
            Singleton<AchievementManager>.instance.broadcastMessageToElement("gemCollectorAll2", "destroyObject");
            yield return new WaitForSeconds(0.01f);
            GameObject inGameMultText = ObjectManager.getObject("inGameMultText") as GameObject;
            UILabel label = (UILabel)(inGameMultText.GetComponent(typeof(UILabel)));
            if (label != null)
            {
                // Formats the multiplier with one decimal, so 1.5 shows as "x1.5" and 2 shows as
                // "x2.0".
                label.text = "x" + levelG.achMult.ToString("0.0");
            }
        }
        else
        {
            // The hint box calls hideAchievementList on this object when dismissed, which undoes
            // the pause and header hiding above.
            dBoxCreate.instance.hintBox("hideAchievementList", gameObject, string.Empty, "thxAch", 185f);
        }
    }
    
    public virtual void hideAchievementList()
    {
        gHud.showHudHeader();
        pauseOff();
        Singleton<AchievementManager>.instance.closeAchievementList();
    }
    
    public virtual void openGameOverMenu()
    {
        iGameMenuObject = ((GameObject)(UnityEngine.Object.Instantiate(Resources.Load("gameOverMenu_ngui_small", typeof(GameObject)))));
        Singleton<langManager>.instance.setLabelText();
        EventTracker.EndTimedEvent("Game_LevelStart");
    }
    
    /// <summary>
    /// Shows a score background first, then frees the level by destroying the cached enemies and
    /// renderers and unloading unused assets. After that it loads the real score screen under this
    /// object at height 1000 and feeds it score, high score and coins. The waits give each step a
    /// frame before the next.
    /// </summary>
    public virtual IEnumerator openGameScore(int levelScore, int levelHighScore, int fbAmount, int coinCount)
    {
        gameScoreObject = ((GameObject)(UnityEngine.Object.Instantiate(Resources.Load("gameScore_ngui_bg", typeof(GameObject)))));
        yield return new WaitForSeconds(0.01f);
        deleteAllEnemies();
        deleteAllRenderers();
        Resources.UnloadUnusedAssets();
        yield return new WaitForSeconds(0.1f);
        gameScoreObject = ((GameObject)(UnityEngine.Object.Instantiate(Resources.Load("gameScore_ngui", typeof(GameObject)))));
        gameScoreObject.name = "openGameScore";
        gameScoreObject.transform.parent = transform;
        gameScoreObject.transform.position = new Vector3(((float)(0)), ((float)(1000)), ((float)(0)));
        gameScoreObject.SendMessage("setScore", levelScore);
        gameScoreObject.SendMessage("setHighScore", levelHighScore);
        gameScoreObject.SendMessage("setCoins", coinCount);
        gameScoreObject.SendMessage("Init");
        gHud.hideHudHeader();
        Singleton<langManager>.instance.setLabelText();
        Singleton<langManager>.instance.swapFonts();
        yield return new WaitForSeconds(0.1f);
        gameScoreObject.SendMessage("startAnim");
        gameScoreObject.SendMessage("startHighscoreAnim");
    }
    
    /// <summary>
    /// Needs gameScoreObject from one of the score screen coroutines; it sends gem totals and the
    /// arena flag down the hierarchy before the post box opens.
    /// </summary>
    public virtual IEnumerator setPostData()
    {
        gameScoreObject.BroadcastMessage("setGems", levelG.getGemCount());
        gameScoreObject.BroadcastMessage("setGemsArena", levelG.getArenaGemCount());
        gameScoreObject.BroadcastMessage("setArena", arenaFight);
        yield return new WaitForSeconds(0.1f);
        gameScoreObject.BroadcastMessage("openPostBox");
    }
    
    /// <summary>
    /// Unlike openGameScore, this does not tear down the level, and it broadcasts its values to all
    /// children rather than sending them to the root only.
    /// </summary>
    public virtual IEnumerator openArenaGameScore(int levelScore, int levelHighScore, int fbAmount, int cCount)
    {
        gameScoreObject = ((GameObject)(UnityEngine.Object.Instantiate(Resources.Load("arenaGameScore_ngui", typeof(GameObject)))));
        gameScoreObject.name = "openArenaGameScore";
        gameScoreObject.transform.parent = transform;
        gameScoreObject.BroadcastMessage("setScore", levelScore);
        gameScoreObject.BroadcastMessage("setHighScore", levelHighScore);
        gameScoreObject.BroadcastMessage("setFbAmount", fbAmount);
        gameScoreObject.BroadcastMessage("setCoinCount", cCount);
        gHud.hideHudHeader();
        Singleton<langManager>.instance.setLabelText();
        Singleton<langManager>.instance.swapFonts();
        yield return new WaitForSeconds(0.1f);
        gameScoreObject.BroadcastMessage("Init");
        yield return new WaitForSeconds(0.5f);
        gameScoreObject.BroadcastMessage("startAnim");
    }
    
    /// <summary>
    /// A non-premium player with no lives left is sent out through exitLevelNow, with a flag for
    /// the map to show the medikit view, instead of restarting.
    /// </summary>
    public virtual IEnumerator restartLevel()
    {
        if (!PremiumAccount.IsPremiumUser() && Singleton<LifeManager>.instance.GetLifeCount() == 0)
        {
            Singleton<GlobalValueManager>.instance.SetData("showMediKitViewInGameMap", "1");
            StartCoroutine_Auto(exitLevelNow());
            yield break;
        }
        if (iGameMenuObject != null)
        {
            Destroy(iGameMenuObject);
        }
        cGlobals.showActivityView();
        Singleton<GameGlobals>.instance.fireGameEndByUserEvent();
        cAchievementDefinition.saveData();
        TimerManager.saveTimers();
        levelG.saveGems();
        // Restarting costs a non-premium player one life, except in the level named "Tutorial".
        if (!PremiumAccount.IsPremiumUser() && !(LevelIndexManager.loadedLevelName == "Tutorial"))
        {
            Singleton<LifeManager>.instance.SubLife(1);
        }
        // Records the current level under "loadLevel" before switching to the "emptyLevel" scene.
        PlayerPrefs.SetString("loadLevel", LevelIndexManager.loadedLevelName);
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("emptyLevel");
    }
    
    /// <summary>
    /// Chinese builds destroy the menu and ask for confirmation, and the answer comes back through
    /// quitResult; other builds exit at once.
    /// </summary>
    public virtual void exitLevel()
    {
        if (Singleton<Preferences>.instance.isChineseBuild)
        {
            Destroy(iGameMenuObject);
            dBoxCreate.instance.askBox("quitResult", gameObject, string.Empty, "reallyQuit", ((float)(0)));
        }
        else
        {
            StartCoroutine_Auto(exitLevelNow());
        }
    }
    
    /// <summary>
    /// Answer 0 restores the header and reopens the in-game menu, answer 1 exits, and any other
    /// value does nothing.
    /// </summary>
    public virtual void quitResult(forwardFuncDef data)
    {
        int answer = data.paramInt[0];
        if (answer == 0)
        {
            gHud.showHudHeader();
            openInGameMenu();
        }
        else
        {
            if (answer == 1)
            {
                StartCoroutine_Auto(exitLevelNow());
            }
        }
    }
    
    public virtual IEnumerator exitLevelNow()
    {
        if (iGameMenuObject != null)
        {
            Destroy(iGameMenuObject);
        }
        cGlobals.showActivityView();
        Singleton<GameGlobals>.instance.fireGameEndByUserEvent();
        // The tutorial goes straight to the main menu without saving achievements, timers or gems.
        if (LevelIndexManager.loadedLevelName == "Tutorial")
        {
            Application.LoadLevel("mainMenu");
        }
        else
        {
            cAchievementDefinition.saveData();
            Singleton<AchievementManager>.instance.synchAchievementsWithGameCenter();
            TimerManager.saveTimers();
            levelG.saveGems();
            // Other levels save progress and set "gameMap" as the level to load once "emptyLevel"
            // is active.
            PlayerPrefs.SetString("loadLevel", "gameMap");
            yield return new WaitForSeconds(0.1f);
            Application.LoadLevel("emptyLevel");
        }
    }
    
    /// <summary>
    /// Removes the menu and restarts the player's letsRoll coroutine without calling pauseOff,
    /// unlike LetsRoll.
    /// </summary>
    public virtual void calibrateDevice()
    {
        if (iGameMenuObject != null)
        {
            Destroy(iGameMenuObject);
            Resources.UnloadUnusedAssets();
        }
        StartCoroutine_Auto(playerCtrl.letsRoll());
    }
    
    /// <summary>
    /// Records the close time and unpauses last; pauseOff may still keep the game paused if
    /// pauseOnStart is set.
    /// </summary>
    public virtual void closeInGameMenu()
    {
        gHud.showHudHeader();
        lastMenuTime = Time.time;
        Destroy(iGameMenuObject);
        Resources.UnloadUnusedAssets();
        pauseOff();
    }
    
    public virtual void deleteAllEnemies()
    {
        if (ignoreObjectDestroyment)
        {
            return;
        }
        int i = 0;
        GameObject[] enemies = allEnemies;
        for (int enemyCount = (int)(enemies.Length); i < enemyCount; i++)
        {
            if (enemies[i] != null)
            {
                UnityEngine.Object.Destroy(enemies[i]);
            }
        }
    }
    
    /// <summary>
    /// The far clip plane is cut to 1 before the ignore check, so the view shrinks even when
    /// nothing is destroyed.
    /// </summary>
    public virtual void deleteAllRenderers()
    {
        Camera.main.farClipPlane = 1f;
        if (ignoreObjectDestroyment)
        {
            return;
        }
        int i = 0;
        Renderer[] renderers = allRenderers;
        for (int rendererCount = (int)(renderers.Length); i < rendererCount; i++)
        {
            if (renderers[i] != null)
            {
                if (renderers[i].transform.parent != null)
                {
                    // A renderer with a parent has its whole parent object destroyed, not just its
                    // own object.
                    UnityEngine.Object.Destroy(renderers[i].transform.parent.gameObject);
                }
                else
                {
                    UnityEngine.Object.Destroy(renderers[i].gameObject);
                }
            }
        }
    }
    
    /// <summary>
    /// The menu opens only when the app is being paused, the menu is not suppressed, the level is
    /// not one of the three named tutorials, more than one second has passed, and the game is not
    /// already paused.
    /// </summary>
    public virtual void OnApplicationPause(bool p)
    {
        bool flag = true;
        if (!omitGameMenu && p == flag && !(LevelIndexManager.loadedLevelName == "Tutorial_Grab") && !(LevelIndexManager.loadedLevelName == "Tutorial_Slide") && !(LevelIndexManager.loadedLevelName == "Tutorial_Uppercut") && !(Time.time <= 1f) && !gamePause)
        {
            lastMenuTime = Time.time;
            openInGameMenuWithReset();
            applicationPaused = true;
        }
    }
    
    /// <summary>
    /// Shifts both planes by the same amount; resetClippingDistance undoes any sum of such shifts.
    /// </summary>
    public virtual void addClippingDistance(float val)
    {
        nearClippingPlane += val;
        farClippingPlane += val;
    }
    
    public virtual void resetClippingDistance()
    {
        nearClippingPlane = nearClippingPlaneBase;
        farClippingPlane = farClippingPlaneBase;
    }
    
    public virtual void inputPauseOn()
    {
        inputPause = true;
    }
    
    public virtual void inputPauseOff()
    {
        inputPause = false;
    }
    
    /// <summary>
    /// Pauses game, input and animation together and hides the punch and jump buttons.
    /// </summary>
    public virtual void pauseOn()
    {
        gamePause = true;
        inputPause = true;
        animPause = true;
        gHud.HidePunchJumpButtons();
    }
    
    public virtual void pauseOff()
    {
        if (!pauseOnStart)
        {
            gamePause = false;
            inputPause = false;
            animPause = false;
            gHud.ShowPunchJumpButtons();
        }
        pauseOnStart = false;
    }
    
    /// <summary>
    /// Reloads tilt and stick sensitivity from PlayerPrefs and, if the player controller is set,
    /// has it recompute its stick length. This is why Awake finds the player first.
    /// </summary>
    public virtual void setControls()
    {
        tiltSen = PlayerPrefs.GetFloat("sen", ((float)(0.5f)));
        tiltSen += 0.5f;
        stickSen = PlayerPrefs.GetFloat("stickSen", ((float)(0.5f)));
        // Inverting means a higher saved stick value gives a lower value before mapping.
        stickSen = 1f - stickSen;
        stickSen = pririTo.hlpManager.valueMapper.rangeMapper(stickSen, ((float)(0)), 1f, 0.7f, 1.3f);
        if (!(playerCtrl == null))
        {
            playerCtrl.calculateStickLength();
        }
    }
    
    /// <summary>
    /// Skipped entirely on fill-rate bound devices. A null from the chosen pool, such as an
    /// exhausted pool, also shows nothing.
    /// </summary>
    public virtual void showHitParticle(Vector3 position)
    {
        if (lodInfo.isFillRateBound())
        {
            return;
        }
        GameObject particle = particlePool_normal[UnityEngine.Random.Range(0, (int)(particlePool_normal.Length))].getNextObject();
        if (particle == null)
        {
            return;
        }
        particle.transform.position = position;
        particle.SetActive(true);
    }
    
    public virtual void showBigHitParticle(Vector3 position)
    {
        if (lodInfo.isFillRateBound())
        {
            return;
        }
        GameObject particle = particlePool_bigHit[UnityEngine.Random.Range(0, (int)(particlePool_bigHit.Length))].getNextObject();
        if (particle == null)
        {
            return;
        }
        particle.transform.position = position;
        particle.SetActive(true);
    }
    
    public virtual void showPuffParticle(Vector3 position)
    {
        if (lodInfo.isFillRateBound())
        {
            return;
        }
        GameObject particle = particlePool_puff[UnityEngine.Random.Range(0, (int)(particlePool_puff.Length))].getNextObject();
        if (particle == null)
        {
            return;
        }
        particle.transform.position = position;
        particle.SetActive(true);
    }
    
    public virtual void showDustParticle(Vector3 position)
    {
        if (lodInfo.isFillRateBound())
        {
            return;
        }
        GameObject particle = particlePool_dust[UnityEngine.Random.Range(0, (int)(particlePool_dust.Length))].getNextObject();
        if (particle == null)
        {
            return;
        }
        particle.transform.position = position;
        particle.SetActive(true);
    }
    
    public virtual void showExplosionParticle(Vector3 position)
    {
        if (lodInfo.isFillRateBound())
        {
            return;
        }
        GameObject particle = particlePool_explosion[UnityEngine.Random.Range(0, (int)(particlePool_explosion.Length))].getNextObject();
        if (particle == null)
        {
            return;
        }
        particle.transform.position = position;
        particle.SetActive(true);
    }
    
    public virtual void showImpactParticle(Vector3 position)
    {
        if (lodInfo.isFillRateBound())
        {
            return;
        }
        GameObject particle = particlePool_impact[UnityEngine.Random.Range(0, (int)(particlePool_impact.Length))].getNextObject();
        if (particle == null)
        {
            return;
        }
        particle.transform.position = position;
        particle.SetActive(true);
    }
    
    public virtual void showElectroParticle(Vector3 position)
    {
        if (lodInfo.isFillRateBound())
        {
            return;
        }
        GameObject particle = particlePool_electroSphere[UnityEngine.Random.Range(0, (int)(particlePool_electroSphere.Length))].getNextObject();
        if (particle == null)
        {
            return;
        }
        particle.transform.position = position;
        particle.SetActive(true);
    }
    
    public virtual void showGemPickupParticles(Vector3 position, int type)
    {
        if (lodInfo.isFillRateBound())
        {
            return;
        }
        // Uses the pool at index type, so type must be within the array's bounds.
        GameObject particle = particlePool_gemPickup[type].getNextObject();
        if (particle == null)
        {
            return;
        }
        particle.transform.position = position;
        particle.SetActive(true);
    }
    
    public virtual IEnumerator Start()
    {
        bool flag = true;
        if (errorTest == flag)
        {
            yield return new WaitForSeconds(0.5f);
            levelG.loadNextLevel();
        }
    }
    
    /// <summary>
    /// Starting from 0, delay25 is true on the first frame and then whenever the counter reads 25
    /// or 50; after 50 it wraps to 1, keeping the 25-frame spacing.
    /// </summary>
    public virtual void Update()
    {
        if (frameCounter % 25 == 0)
        {
            delay25 = true;
        }
        else
        {
            delay25 = false;
        }
        frameCounter++;
        if (frameCounter > 50)
        {
            frameCounter = 1;
        }
    }
    
    /// <summary>
    /// Writes to textDebugger, which must be assigned before this is called.
    /// </summary>
    public virtual void setDebugger(string txt)
    {
        textDebugger.text = txt;
    }
    
    /// <summary>
    /// Starts the level's finish coroutine on this component.
    /// </summary>
    public virtual void finishLevel_Console()
    {
        StartCoroutine_Auto(levelG.levelFinished());
    }
    
    public virtual void Main()
    {
    }
}
