/*
 * Loads the level named loadLevel after loadDelay seconds when the scene starts, but only on
 * iPhone, Android or the macOS editor when loadOnStart is set. Other platforms stay in this scene
 * unless loadInit is started. isAndroidLodTestDone reports whether the androidPerformanceTestDone
 * preference key exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class firstInit : MonoBehaviour
{
	/// <summary>
	/// Sets the default of true; a value serialized in the scene replaces it after construction.
	/// </summary>
	public firstInit() {
loadOnStart = true; }
	
	public float loadDelay;
	public string loadLevel;
	public bool loadOnStart;

    public virtual IEnumerator Start()
    {

        if(loadOnStart)
        {
            
            if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                yield return new WaitForSeconds(loadDelay);
                Application.LoadLevel(loadLevel);
            }
            
            if(Application.platform == RuntimePlatform.OSXEditor)
            {
                yield return new WaitForSeconds(loadDelay);
                Application.LoadLevel(loadLevel);
            }
            
            if(Application.platform == RuntimePlatform.Android)
            {
                yield return new WaitForSeconds(loadDelay);
                Application.LoadLevel(loadLevel);
            }
        }
    }
	
	/// <summary>
	/// Being a coroutine, this has no effect unless it is run through StartCoroutine.
	/// </summary>
	public virtual IEnumerator loadInit()
    {
        yield return new WaitForSeconds(loadDelay);
        Application.LoadLevel(loadLevel);
    } 

    public virtual bool isAndroidLodTestDone()
    {
        return PlayerPrefs.HasKey("androidPerformanceTestDone");
    } 

}
