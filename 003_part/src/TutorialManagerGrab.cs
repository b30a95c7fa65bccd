/*
 * Drives a grab, then aim, then shoot tutorial as a state machine on currentStageStep. Init locks
 * most player abilities, records the player's position and runs tutorialStageGrab, which starts
 * whatever the current step needs. Update holds the player at that position every frame. Steps
 * move forward through nextStep, through nextStepFast, or through Update noticing that the spawned
 * grabSpanko has been parented under a Player-tagged object; tryAgain moves one step back before
 * rerunning the dispatcher. Step 3 saves progress and loads the return level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialManagerGrab : MonoBehaviour
{
    private globals global;
    public dBoxCreate dBoxGUI;
    public GUITexture grabTex;
    public GUITexture aimTex;
    public GUITexture shootTex;
    public Texture2D grabTex_en;
    public Texture2D grabTex_de;
    public Texture2D aimTex_en;
    public Texture2D aimTex_de;
    public Texture2D shootTex_en;
    public Texture2D shootTex_de;

    public GameObject[] stepObjects;
    public Transform stepObjectTransform;
    public GameObject currentStepObject;

    public GameObject box;
    public GameObject box2;
    public GameObject box3;

    private GameObject grabSpanko;
    private float grabTimer = 0;

    private bool gemsSubtracted;

    private int currentStageStep;

    private Hashtable eDialogText;

    private int langInt;
    private string lang;
    /// <summary>
    /// Player position captured in Init; Update writes it back each frame so the player stays in
    /// place during the tutorial.
    /// </summary>
    private Vector3 basePos;

    private dBoxCreate dBox;

    public void Init()
    {
        GameObject go = GameObject.FindWithTag("globals");
        global = (globals)go.GetComponent("globals");
        global.comboActionAllowed = false;
        global.grabAllowed = false;
        global.rotateAllowed = false;
        global.boxAllowed = false;
        global.slideAllowed = false;
        global.rollAllowed = false;
        global.jumpAllowed = false;
        global.upperCutAllowed = false;

        dBox = (dBoxCreate)GetComponent(typeof(dBoxCreate));

        // GetInt returns 0 when the "cl" key is absent.
        langInt=PlayerPrefs.GetInt("cl");
        lang=langInt.ToString();

        transform.position = Vector3.zero;

        currentStageStep=0;

        basePos = global.playerCtrl.gameObject.transform.position;

        global.boneDeformAllowed = false;
        cGlobals.hideActivityView();
        StartCoroutine(tutorialStageGrab());
    }

    public void Update ()
    {
        global.playerCtrl.gameObject.transform.position = basePos;
        // Only in step 1 and outside pauses, a grab counts once grabSpanko's parent is the
        // Player-tagged object. Grab is then disabled, the game pauses, the step moves to 2 and
        // the grab hint box is removed before aim and shoot are shown.
        if(currentStageStep==1 && !global.gamePause)
        {
            if(grabSpanko.transform.parent != null)
            {
                if(grabSpanko.transform.parent.gameObject.tag == "Player")
                {
                    global.grabAllowed = false;
                    global.pauseOn();
                    currentStageStep++;

                    hideLayers();
                    StartCoroutine(tutorialStageGrab());
                }
            }
        }
    }

    /// <summary>
    /// Waits one second, then advances; result is not read.
    /// </summary>
    public IEnumerator nextStep(int result)
    {
        yield return new WaitForSeconds(1.0f);
        currentStageStep++;
        StartCoroutine(tutorialStageGrab());
    }

    public void nextStepFast()
    {
        currentStageStep++;
        StartCoroutine(tutorialStageGrab());
    }

    /// <summary>
    /// Removes the shoot box and shows a retry box for 1.65 s, then steps back one step. From step
    /// 2 this reruns step 1, which destroys and respawns the step object and grabSpanko.
    /// </summary>
    public IEnumerator tryAgain()
    {
        Destroy(box3);
        global.pauseOn();
        GameObject newBox = dBox.grabTutorTry("");
        yield return new WaitForSeconds(1.65f);
        Destroy(newBox);
        currentStageStep--;
        StartCoroutine(tutorialStageGrab());
    }

    //////tutorial
    private IEnumerator tutorialStageGrab()
    {
        global.gHud.hideHudHeader();
        switch(currentStageStep)
        {
            // Step 0 enables grab and rotate and clears input buffers. After 1.8 s it hands the
            // grab tutor box the name nextStepFast.
            case 0:
                global.comboActionAllowed = true;
                global.grabAllowed = true;
                global.rotateAllowed = true;
                global.boxAllowed = false;
                global.slideAllowed = false;
                global.rollAllowed = false;
                global.jumpAllowed = false;
                global.upperCutAllowed = false;
                global.playerCtrl.clearBuffers();
                yield return new WaitForSeconds(1.8f);
                dBox.grabTutor("nextStepFast");
                break;

            case 1:
                //show grab infobox
                if(currentStepObject)
                    Destroy(currentStepObject);
                if(grabSpanko)
                    Destroy(grabSpanko);
                // The prefab is placed at the local origin of stepObjectTransform; it needs a
                // child named grabSpanko, since the gameObject access on the Find result throws
                // otherwise.
                currentStepObject = (GameObject)Instantiate(stepObjects[0]);
                currentStepObject.transform.parent = stepObjectTransform;
                currentStepObject.transform.localPosition = Vector3.zero;
                currentStepObject.transform.localRotation = Quaternion.identity;

                grabSpanko = currentStepObject.transform.Find("grabSpanko").gameObject;

                StartCoroutine(showGrab());
                // showGrab has already paused by this point, so grab becomes usable once it
                // unpauses 0.1 s later.
                global.grabAllowed = true;
                break;

            case 2:
                StartCoroutine(showAimShoot());
                break;

            case 3:
                Destroy(box3);
                StartCoroutine(finish());
                break;
        }
    }

    public IEnumerator finish()
    {
        gCodec.createNewTable();
            gCodec.addValue("nextTutor", 0);
        gCodec.save("sval");

        global.playerCtrl.playAnimation("levelFinished");
        global.playerCtrl.playSound("yeah");

        global.mCamera.setZoomFactor(50);
        global.mCamera.setCloseUpValues();

        // GetString returns an empty string when the key is absent, hence the fallback.
        string backLevel = PlayerPrefs.GetString("backLevel");
        if(backLevel == string.Empty)
            backLevel = "tipps";

        // The one-second wait lets the finish animation and sound start before the scene changes.
        yield return new WaitForSeconds(1);

        Application.LoadLevel(backLevel);
    }

    public IEnumerator showGrab()
    {
        global.pauseOn();
        yield return new WaitForSeconds(0.10f);

        box = dBoxCreate.instance.grabDownArea_trans();

        langManager.instance.swapFonts();

        global.pauseOff();
    }

    public void hideLayers()
    {
        Destroy(box);
    }

    /// <summary>
    /// Pauses for one second and shows the aim box for two seconds. It then swaps in the shoot box,
    /// kept in box3 so that step 3 or tryAgain can remove it, and only then unpauses.
    /// </summary>
    public IEnumerator showAimShoot()
    {
	    global.pauseOn();
	    yield return new WaitForSeconds(1.00f);

        box2 = dBoxCreate.instance.aimTouchArea_tilt();
        langManager.instance.swapFonts();

        yield return new WaitForSeconds(2.0f);

        Destroy(box2, 0.1f);

        box3 = dBoxCreate.instance.shootTouchArea();
        langManager.instance.swapFonts();
        global.pauseOff();
    }

}
