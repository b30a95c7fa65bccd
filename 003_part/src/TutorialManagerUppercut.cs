/*
 * Runs a short uppercut tutorial as steps on currentStageStep, with tutorialStageSlide as a plain
 * method that acts on the current step at once. Init locks most abilities, fills eDialogText with
 * German lines (keys ending 0) and English lines (keys ending 1), and enters step 0. Step 0 shows
 * the uppercut box after 1.8 s and passes it the name nextStepFast, which moves to step 1 after
 * 0.5 s. Step 1 enables combo and box actions and shows the uppercut area, then step 2 spawns the
 * step object. Step 3 saves progress and loads the return level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialManagerUppercut : MonoBehaviour
{
	private globals global;
    public dBoxCreate dBoxGUI;
    public GUITexture slideLeftTex;
    public Texture2D slideLeftTex_de;
    public Texture2D slideLeftTex_en;

    public GameObject[] stepObjects;
    public Transform stepObjectTransform;
    public GameObject currentStepObject;

    public GameObject box1;

    private int currentStageStep;

    private Hashtable eDialogText;

    private int langInt;
    private string lang;

    private dBoxCreate dBox;

    public void Init()
    {
        GameObject go = GameObject.FindWithTag("globals");
        global = (globals)go.GetComponent("globals");
        global.comboActionAllowed = false;
        global.boxAllowed = false;
        global.rollAllowed = false;
        global.rotateAllowed = false;
        global.jumpAllowed = false;
        global.doubleJumpAllowed = false;
        global.grabAllowed = false;

        dBox = (dBoxCreate)GetComponent(typeof(dBoxCreate));

        langInt=PlayerPrefs.GetInt("cl");
        lang=langInt.ToString();

        eDialogText=new Hashtable();
        eDialogText.Add("try0", "Ups! Das kannst du besser,\nversuche es erneut!");
        eDialogText.Add("try1", "Whoops! You can do better,\ntry again!");

        eDialogText.Add("uppercut0", "Benutze den Uppercut,\num Gegner in die Lüfte zu pfeffern!");
        eDialogText.Add("uppercut1", "Use the Uppercut\nto send your enemies flying!");

        eDialogText.Add("yeah0", "Sehr gut! Jetzt werden Spankos sich\nvor Angst in die Hose machen!");
        eDialogText.Add("yeah1", "Very Good! Now Spankos are\ngonna wet their pants!");

        transform.position = Vector3.zero;

        currentStageStep=0;

        global.boneDeformAllowed = false;
        cGlobals.hideActivityView();
        tutorialStageSlide();
    }

    public IEnumerator nextStep(int result)
    {
        yield return new WaitForSeconds(1.0f);
        currentStageStep++;
        tutorialStageSlide();
    }

    public IEnumerator nextStepFast()
    {
        yield return new WaitForSeconds(0.50f);
        currentStageStep++;
        tutorialStageSlide();
    }

    /// <summary>
    /// Moves one step back after a 1.65 s retry box. From step 2 this reruns step 1, which shows
    /// the area box again and returns to step 2, respawning the step object.
    /// </summary>
    public IEnumerator tryAgain()
    {
        global.pauseOn();
        GameObject newBox = dBox.uppercutTutorTry("");
        yield return new WaitForSeconds(1.65f);
        Destroy(newBox);
        currentStageStep--;
        tutorialStageSlide();
    }

    private IEnumerator showSlideBox()
    {
        yield return new WaitForSeconds(1.8f);
        dBox.uppercutTutor("nextStepFast");
    }

    private void tutorialStageSlide()
    {
        global.gHud.hideHudHeader();
        Debug.Log(currentStageStep+" "+Time.time);
        switch(currentStageStep)
        {
            case 0:
                global.comboActionAllowed = false;
                global.boxAllowed = false;
                global.rollAllowed = false;
                global.rotateAllowed = false;
                global.jumpAllowed = false;
                global.doubleJumpAllowed = false;
                global.grabAllowed = false;
                global.playerCtrl.clearBuffers();

                StartCoroutine(showSlideBox());
                break;

            case 1:
                global.comboActionAllowed = true;
                global.boxAllowed = true;
                // showSlideLeft runs to its first yield here, pausing and creating box1. The step
                // is raised to 2 right after, so when showSlideLeft calls tutorialStageSlide 0.1 s
                // later it runs step 2.
                StartCoroutine(showSlideLeft());
                currentStageStep++;
                break;

            case 2:
                // Removes the object from a previous pass before spawning stepObjects[0] at the
                // local origin of stepObjectTransform.
                Destroy(currentStepObject);

                currentStepObject = (GameObject)Instantiate(stepObjects[0]);
                currentStepObject.transform.parent = stepObjectTransform;
                currentStepObject.transform.localPosition = Vector3.zero;
                currentStepObject.transform.localRotation = Quaternion.identity;
                break;

            case 3:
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

        // An empty value means the key is absent, so the tutorial returns to tipps.
        string backLevel = PlayerPrefs.GetString("backLevel");
        if(backLevel == string.Empty)
            backLevel = "tipps";

        yield return new WaitForSeconds(1);

        Application.LoadLevel(backLevel);
    }

    public IEnumerator showSlideLeft()
    {
        global.pauseOn();
        box1 = dBoxCreate.instance.slideUppercutArea();
        langManager.instance.swapFonts();

        yield return new WaitForSeconds(0.1f);

        // Unpausing comes before the dispatch so that step 2 starts with the game running.
        global.pauseOff();
        tutorialStageSlide();
    }

    public void hideLayers()
    {
        Destroy(box1);
    }

}
