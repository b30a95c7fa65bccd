/*
 * Runs the power-slide tutorial as a numbered step machine. Init locks all player actions, records
 * the player's position, sets the step to 0 and calls tutorialStageSlide, which acts on
 * currentStageStep. nextStep, nextStepFast and tryAgain change the step after a delay and then
 * call it again. The overlay coroutines call it back once their box is shown. Step 5 saves
 * progress and loads the return level.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pririTo;


[Serializable]
public class TutorialManagerSlide : MonoBehaviour
{
    private globals global;
    public dBoxCreate dBoxGUI;
    public GUITexture slideLeftTex;
    public GUITexture slideRightTex;
    public Texture2D slideLeftTex_Trans_de;
    public Texture2D slideRightTex_Trans_de;
    public Texture2D slideLeftTex_Trans_en;
    public Texture2D slideRightTex_Trans_en;
    public GameObject[] stepObjects;
    public Transform stepObjectTransform;
    public GameObject currentStepObject;
    public GameObject tntBarrel;
    public GameObject box1;
    public GameObject box2;
    private float grabTimer;
    private bool gemsSubtracted;
    private int currentStageStep;
    private Hashtable eDialogText;
    private int langInt;
    private string lang;
    private Vector3 basePos;
    private dBoxCreate dBox;

    public virtual void Init ()
    {
        var go = GameObject.FindWithTag ("globals");
        global = go.GetComponent ("globals") as globals;
        global.comboActionAllowed = false;
        global.boxAllowed = false;
        global.rollAllowed = false;
        global.rotateAllowed = false;
        global.jumpAllowed = false;
        global.doubleJumpAllowed = false;
        global.grabAllowed = false;
        global.upperCutAllowed = false;
        dBox = GetComponent (typeof(dBoxCreate)) as dBoxCreate;
        // Update pins the player to basePos every frame, so the character stays in place for the
        // whole tutorial.
        basePos = global.playerCtrl.gameObject.transform.position;

        // PlayerPrefs.GetInt returns 0 when the key is absent.
        langInt = PlayerPrefs.GetInt ("cl");
        lang = langInt.ToString ();

        // Each message key ends in 0 for the German text and 1 for the English one.
        eDialogText = new Hashtable ();

        eDialogText.Add ("try0", "Ups! Das kannst du besser,\nversuche es erneut!");
        eDialogText.Add ("try1", "Whoops! You can do better,\ntry again!");

        eDialogText.Add ("slide0", "Benutze den 'Power Slide',\num Gegner, Kisten und Fässer\ngezielt zu stoßen!");
        eDialogText.Add ("slide1", "Use the Power Slide\nto push enemies, crates and barrels\nmore precisely!");

        eDialogText.Add ("yeah0", "Yes you can!\nMal sehen, was du gelernt hast.");
        eDialogText.Add ("yeah1", "Yes you can!\nShow us what you can do.");


        transform.position = Vector3.zero;
        currentStageStep = 0;
        global.boneDeformAllowed = false;
        cGlobals.hideActivityView ();

        tutorialStageSlide ();
    }

    public virtual void Update ()
    {
        // This relies on Init having run first, because global and basePos are only set there.
        global.playerCtrl.gameObject.transform.position = basePos;
    }

    public virtual IEnumerator nextStep (int result)
    {
        yield return new WaitForSeconds (1f);
        currentStageStep++;
        tutorialStageSlide ();
    }

    public virtual IEnumerator nextStepFast ()
    {
        yield return new WaitForSeconds (0.5f);
        currentStageStep++;
        tutorialStageSlide ();
    }

    public virtual IEnumerator tryAgain ()
    {
        global.pauseOn ();
        var lBox = dBox.grabTutorTry ("");
        yield return new WaitForSeconds (1.65f);
        Destroy (lBox);
        // Stepping back one and rerunning replays the current stage. For example, from step 2 the
        // step becomes 1, which shows the left slide area again and then respawns stepObjects[0].
        currentStageStep--;
        tutorialStageSlide ();
    }

    IEnumerator showSlideBox ()
    {
        yield return new WaitForSeconds (1.8f);
        // The name passed is nextStepFast, the coroutine that moves the tutorial from step 0 to
        // step 1.
        dBox.slideTutor ("nextStepFast");
    }

    void tutorialStageSlide ()
    {
        global.gHud.hideHudHeader ();
        MonoBehaviour.print (currentStageStep + " " + Time.time);

        switch (currentStageStep) {
            case 0:
                global.comboActionAllowed = false;
                global.boxAllowed = false;
                global.rollAllowed = false;
                global.rotateAllowed = false;
                global.jumpAllowed = false;
                global.doubleJumpAllowed = false;
                global.grabAllowed = false;
                global.upperCutAllowed = false;
                global.playerCtrl.clearBuffers ();
                StartCoroutine (showSlideBox ());
                break;
            case 1:
                global.comboActionAllowed = true;
                global.boxAllowed = true;
                // StartCoroutine runs showSlideLeft up to its first wait, then the step is raised
                // to 2 here. When the coroutine resumes 0.1 s later and calls tutorialStageSlide,
                // step 2 spawns the first step object. Without this increment, the overlay would
                // be shown again and again.
                StartCoroutine (showSlideLeft ());
                currentStageStep++;
                break;
            case 2:
                // Any previous step object is destroyed before a fresh copy is parented under
                // stepObjectTransform at zero local offset and rotation.
                Destroy (currentStepObject);
                currentStepObject = (GameObject)Instantiate (
                    stepObjects [0]);
                currentStepObject.transform.parent = stepObjectTransform
                ;
                currentStepObject.transform.localPosition = Vector3.zero;
                currentStepObject.transform.localRotation = Quaternion.identity;
                break;
            case 3:
                global.comboActionAllowed = true;
                global.boxAllowed = false;
                StartCoroutine (showSlideRight ());
                currentStageStep++;
                break;
            case 4:

                Destroy (currentStepObject);
                // This uses index 2, so stepObjects needs at least three entries.
                currentStepObject = (GameObject)Instantiate (
                    stepObjects [2]);
                currentStepObject.transform.parent = stepObjectTransform
                ;
                currentStepObject.transform.localPosition = Vector3.zero;
                currentStepObject.transform.localRotation = Quaternion.identity;
                break;
            case 5:
                StartCoroutine (finish ());
                break;
        }
    }

    public virtual IEnumerator finish ()
    {
        // Writes a fresh table with nextTutor set to 0 and saves it under sval.
        gCodec.createNewTable ();
        gCodec.addValue ("nextTutor", 0);
        gCodec.save ("sval");

        global.playerCtrl.playAnimation ("levelFinished");
        global.playerCtrl.playSound ("yeah");

        global.mCamera.setZoomFactor (50);
        global.mCamera.setCloseUpValues ();

        string backLevel = PlayerPrefs.GetString ("backLevel");

        // PlayerPrefs.GetString returns an empty string for a missing key, so tipps becomes the
        // fallback level.
        if (backLevel == string.Empty)
            backLevel = "tipps";


        // The one-second wait lets the finishing animation and sound start before the level
        // changes.
        yield return new WaitForSeconds (1.0f);

        Application.LoadLevel (backLevel);
    }

    public virtual IEnumerator showSlideLeft ()
    {
        global.pauseOn ();
        box1 = dBoxCreate.instance.slideLeftArea ();
        langManager.instance.swapFonts ();
        yield return new WaitForSeconds (0.1f);
        // The game is unpaused 0.1 s after the overlay is created, then the step machine runs with
        // the step the caller has already raised.
        global.pauseOff ();
        tutorialStageSlide ();
    }

    public virtual void hideLayers ()
    {
        Destroy (box1);
        Destroy (box2);
    }

    public virtual IEnumerator showSlideRight ()
    {
        global.pauseOn ();
        box2 = dBoxCreate.instance.slideRightArea ();
        langManager.instance.swapFonts ();
        yield return new WaitForSeconds (0.1f);
        global.pauseOff ();
        tutorialStageSlide ();
    }
}
