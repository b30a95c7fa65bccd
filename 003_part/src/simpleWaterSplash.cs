/*
 * One-shot splash: Start hides the emitter and plane, then the coroutine shows them, plays a
 * random clip, broadcasts particle and switcher start messages, and destroys the object after five
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class simpleWaterSplash : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject emitter;
    public UnityEngine.GameObject specPlane;
    public UnityEngine.AudioClip[] audioClips;
    
    // Use this for initialization
    public virtual void Start()
    {
        emitter.active = false;
        specPlane.active = false;
        StartCoroutine(activateSplash());
    }
    
    public virtual IEnumerator activateSplash()
    {
        emitter.active = true;
        specPlane.active = true;
        // The integer Random.Range excludes its upper bound, so the index stays in 0..length-1.
        audio.clip = audioClips[UnityEngine.Random.Range(0, Extensions.get_length(((System.Array)(audioClips))))];
        audio.Play();
        yield return new UnityEngine.WaitForSeconds(0.01f);
        gameObject.BroadcastMessage("emitParticlesForSeconds", 1f);
        gameObject.BroadcastMessage("activateSwitcher");
        UnityEngine.Object.Destroy(gameObject, 5);
    }
    
    public virtual void Main()
    {
    }
}
