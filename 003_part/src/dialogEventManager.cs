/*
 * Plays the Tutorial scene's timed opening; other scenes do nothing. Fog is off and the stronger
 * glow is used until 17.5 seconds pass, then normal rendering returns and the camera widens and
 * slowly zooms back. knReaction runs the wake-up animation, two timed thought boxes and the first
 * tutorial stage, while the special crate is triggered and the crate and normal music start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class dialogEventManager : MonoBehaviour
{
    private globals global;
    public dBoxCreate dBoxGUI;
    public Texture2D[] boxTextures;
    public GameObject realGroup;
    public GameObject virtGroup;
    public GameObject specialCrate;
    public GameObject rEye;
    public GameObject lEye; 
    private Hashtable eDialogText;
    public AudioSource crateMusic;
    public TutorialManager tManager;

    public virtual IEnumerator Start ()
    {
        GameObject go = GameObject.FindWithTag("globals");
        global = (globals)go.GetComponent("globals");
        if(Application.loadedLevelName == "Tutorial")
        {
            
            RenderSettings.fog = false;     
            // Glow is switched only when lodInfo.isGlow() is true, which matches the restore call
            // below.
            if(lodInfo.isGlow()) global.mCamera.setAnimaticGlow();    
            
            yield return new WaitForSeconds(17.5f);

            global.pauseOn();
            RenderSettings.fog = true;
            if(lodInfo.isGlow()) global.mCamera.setNormalGlow();
            
            // FOV heads toward 70 at the current speed. After 0.25 s it eases back to 60 at just
            // 1.25 degrees per second, a slow settle that knReaction later speeds up.
            global.mCamera.setZoomFactor(70);
            
            yield return new WaitForSeconds(0.25f);
            global.mCamera.setZoomSpeed(1.25f);
            global.mCamera.setZoomFactor(60);
               
            // Started without waiting, so the crate trigger 1.6 s later runs while the reaction
            // continues.
            StartCoroutine(knReaction());

            yield return new WaitForSeconds(1.6f);
                
            if(specialCrate != null)
            specialCrate.SendMessage("triggerObject");
            
            yield return new WaitForSeconds(0.05f);
            crateMusic.Play();
            global.mManager.playNormal();
              
        }
    }

    private IEnumerator knReaction()
    {
        global.playerCtrl.playAnimation("wakeUp");
        Debug.Log("PPPPALYYY!!!!!");

        yield return new WaitForSeconds(3.25f);

        GameObject box1 = dBoxCreate.instance.thinkBox("whereAmI");
        langManager.instance.swapFonts();
        
        yield return new WaitForSeconds(2);
        
        Destroy(box1);
        
        GameObject box2 = dBoxCreate.instance.thinkBox("whereAmI2");
        langManager.instance.swapFonts();
        
        yield return new WaitForSeconds(3.5f);
        
        Destroy(box2);
        
        // Finishes any remaining slow zoom quickly before the tutorial stage begins.
        global.mCamera.setZoomSpeed(24);
        global.mCamera.setZoomFactor(60);

        tManager.tutorialStage1();
    }
}
