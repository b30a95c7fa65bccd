/*
 * Plays a timed cutscene around the player, then loads "emptyLevel" with a destination name stored
 * in PlayerPrefs. Start finds the shared globals component by tag; boxTouched and doAlarm both act
 * through it. doAlarm is a coroutine: it saves progress unless saved data shows the tutorial was
 * already done, locks input, and runs a sequence of animations, sounds, camera effects and spawned
 * shadow, beam and particle objects. Update grows the spawned shadow each frame and, while addFog
 * is set, thickens and darkens the fog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[System.Serializable]
public class KidNappingLevel : UnityEngine.MonoBehaviour
{
    private globals global;
    public dBoxCreate dBoxGUI;
    public UnityEngine.GameObject knParticleType;
    public UnityEngine.GameObject blobShadowType;
    public UnityEngine.GameObject tractorBeamType;
    public UnityEngine.Texture2D[] boxImages;
    private bool addFog;
    private UnityEngine.GameObject blobShadow;
    private UnityEngine.GameObject tractorBeam;
    private Hashtable eDialogText;
    private dBoxCreate dBox;
    private int langInt;
    
    // Use this for initialization
    public virtual void Start()
    {
        UnityEngine.GameObject gGameObject;
        gGameObject = UnityEngine.GameObject.FindWithTag("globals");
        // boxTouched and doAlarm read everything through global, so they depend on Start having
        // run first; this line throws if no object carries the "globals" tag.
        global    = ((globals)(gGameObject.GetComponent("globals")));
    }
    
    /// <summary>
    /// Unpauses the game and runs the player controller's letsRoll coroutine on this component, so
    /// that coroutine stops if this object is disabled or destroyed.
    /// </summary>
    public virtual void boxTouched()
    {
        global.pauseOff();
        StartCoroutine(global.playerCtrl.letsRoll());
    }
    
    public virtual IEnumerator doAlarm()
    {
        UnityEngine.MonoBehaviour.print("doAlarm!");
        // The tutorial-finished event is logged only when running as the iPhone player.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            EventTracker.LogEvent("Tutorial_Finished");
        }
        Hashtable hTable;
        // The loaded save table picks the destination. A missing table, or one without the "btC"
        // key, calls saveGame and later routes to "gameMap". A table that has the key skips saving
        // and routes to "mainMenu".
        hTable = (Hashtable)gCodec.load("sval");
        bool tutAlreadyDone;
        tutAlreadyDone = false;
        if (hTable != null)
        {
            if (!(hTable.ContainsKey("btC")))
            {
                UnityEngine.MonoBehaviour.print("KidNappingLevel: saveGame!");
                global.levelG.saveGame();
            }
            else
            {
                tutAlreadyDone = true;
            }
        }
        else
        {
            UnityEngine.MonoBehaviour.print("KidNappingLevel: saveGame!");
            global.levelG.saveGame();
        }
        // Input is paused and the player's buffers are cleared before the scripted animations
        // start, so leftover input cannot act during the cutscene.
        global.inputPause = true;
        global.playerCtrl.clearBuffers();
        global.playerCtrl.resetMainChildRotation();
        global.playerCtrl.setGameplayMode(8);
        // The waits add up to 0.25 + 1 + 1.65 + 0.6 + 1.4 + 3 + 0.01 = 7.91 seconds from here
        // until the level load.
        yield return new UnityEngine.WaitForSeconds(0.25f);
        global.playerCtrl.playAnimation("jumpToCam");
        global.playerCtrl.queueAnimation("scared");
        global.mCamera.earthQuakeOn();
        global.gHud.setScreenFadingTexture(1);
        global.gHud.hideHudHeader();
        UnityEngine.MonoBehaviour.print("playAnimation!");
        global.mCamera.setZoomSpeed(6);
        global.mCamera.setZoomFactor(100);
        global.mManager.stop();
        audio.Play();
        blobShadow = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(blobShadowType, global.playerCtrl.transform.position, UnityEngine.Quaternion.identity)));
        blobShadow.transform.eulerAngles = new UnityEngine.Vector3(90, 90, 0);
        float bsy;
        // The shadow keeps the player's x and z but is pinned to y = -1. Update then adds 1.5 per
        // second to each scale axis, so after the 2.65 s before the beam appears it is about 3.98
        // larger on each axis.
        bsy = -1;
        UnityEngine.Vector3 shadowPos;
        shadowPos = blobShadow.transform.position;
        shadowPos.y = bsy;
        blobShadow.transform.position = shadowPos;
        yield return new UnityEngine.WaitForSeconds(1);
        global.playerCtrl.playSound("ohNo");
        yield return new UnityEngine.WaitForSeconds(1.65f);
        global.playerCtrl.playAnimation("antiGrav");
        tractorBeam = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(tractorBeamType, global.playerCtrl.transform.position, UnityEngine.Quaternion.identity)));
        float tby;
        // The beam is placed the same way as the shadow: at the player's x and z, at y = -1.
        tby = -1;
        UnityEngine.Vector3 beamPos;
        beamPos = tractorBeam.transform.position;
        beamPos.y = tby;
        tractorBeam.transform.position = beamPos;
        UnityEngine.Object.Instantiate(knParticleType, global.playerCtrl.transform.position, UnityEngine.Quaternion.identity);
        yield return new UnityEngine.WaitForSeconds(0.6f);
        global.playerCtrl.playSound("whaaa");
        yield return new UnityEngine.WaitForSeconds(1.4f);
        global.gHud.setFader(-0.4f);
        yield return new UnityEngine.WaitForSeconds(3);
        cGlobals.showActivityView();
        yield return new UnityEngine.WaitForSeconds(0.01f);
        // Both branches load "emptyLevel"; only the stored "loadLevel" string differs between
        // them.
        if (tutAlreadyDone == true)
        {
            UnityEngine.PlayerPrefs.SetString("loadLevel", "mainMenu");
            UnityEngine.Application.LoadLevel("emptyLevel");
        }
        else
        {
            UnityEngine.PlayerPrefs.SetString("loadLevel", "gameMap");
            UnityEngine.Application.LoadLevel("emptyLevel");
        }
    }
    
    // Update is called once per frame
    public virtual void Update()
    {
        if (addFog)
        {
            // Per second, fog density rises by 1/12, and fog red falls by 1/4 and green by 1/3. At
            // 60 fps, each frame adds about 0.0014 to the density.
            UnityEngine.RenderSettings.fogDensity += UnityEngine.Time.deltaTime / 12;
            float fcR;
            fcR = UnityEngine.RenderSettings.fogColor.r - UnityEngine.Time.deltaTime / 4;
            UnityEngine.Color fogColorR;
            fogColorR = UnityEngine.RenderSettings.fogColor;
            fogColorR.r = fcR;
            UnityEngine.RenderSettings.fogColor = fogColorR;
            float fcG;
            fcG = UnityEngine.RenderSettings.fogColor.g - UnityEngine.Time.deltaTime / 3;
            UnityEngine.Color fogColorG;
            fogColorG = UnityEngine.RenderSettings.fogColor;
            fogColorG.g = fcG;
            UnityEngine.RenderSettings.fogColor = fogColorG;
        }
        // The Unity object check is false until doAlarm spawns the shadow.
        if (blobShadow)
        {
            blobShadow.transform.localScale += new UnityEngine.Vector3(1.5f, 1.5f, 1.5f) * UnityEngine.Time.deltaTime;
        }
    }
    
    public virtual void Main()
    {
    }
}
