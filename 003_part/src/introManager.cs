/*
 * Runs an intro sequence. Start lays out the headline through hTrans, caches the globals, can
 * deactivate the object, and destroys the listed objects. Each OnEnable starts three timed
 * coroutines. One plays this object's audio and can stop the main music. Another shows the
 * headline in slow motion. The third broadcasts instObject to children.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class introManager : MonoBehaviour
{
    private globals global;

    public hudTransform hTrans;
    public bool deactivateOnStart;

    public GUITexture introHeadline;
    public float hDelay;

    public float tScale;
    public float slowMotionDuration;

    public float soundDelay;
    public bool stopMainMusic;

    public float instObjectDelay;
    public GameObject[] objectsToDestroy;


    public new void Start()
    {
        if (introHeadline)
        {
            introHeadline.enabled = false;
            introHeadline.transform.position = new Vector3(0.3f, 0.7f, 10f);

            introHeadline = hTrans.setSize(introHeadline, 2.25f, 1.0f);
            introHeadline = hTrans.setPosition(introHeadline);

            introHeadline = hTrans.resetTransform(introHeadline);
        }


        GameObject globalObject = GameObject.FindWithTag("globals");
        global = (globals)globalObject.GetComponent("globals");



        // Deactivating the object stops the coroutines started by OnEnable; enabling it again
        // later restarts them.
        if (deactivateOnStart == true)
            gameObject.SetActiveRecursively(false);

        // destroy objects
        if (objectsToDestroy != null && objectsToDestroy.Length > 0)
        {
            for (int i = 0; i < objectsToDestroy.Length; i++)
            {
                Destroy(objectsToDestroy[i]);
            }
        }
    }

    public new void OnEnable()
    {
        StartCoroutine(playSound());

        if (introHeadline)
            StartCoroutine(showHeadline());

        // A delay of 0 means instObject is never broadcast.
        if (instObjectDelay != 0)
            StartCoroutine(instObject());
    }


    // play the sounds
    private IEnumerator playSound()
    {
        yield return new WaitForSeconds(soundDelay);

        if (stopMainMusic == true)
            global.mManager.stop();

        if (audio)
            audio.Play();
    }

    private IEnumerator instObject()
    {
        yield return new WaitForSeconds(instObjectDelay);

        gameObject.BroadcastMessage("instObject");
    }

    public IEnumerator showHeadline()
    {
        // An hDelay of -1 turns the headline off.
        if (hDelay == -1)
            yield break;

        yield return new WaitForSeconds(hDelay);
        if (!global.levelG.introAborted)
        {
            Time.timeScale = tScale;
            introHeadline.enabled = true;
            // WaitForSeconds counts scaled time, so multiplying by tScale makes the pause last
            // slowMotionDuration real seconds. For example, with tScale 0.25 and a duration of 2,
            // it waits 0.5 game seconds, which is 2 real seconds.
            yield return new WaitForSeconds(slowMotionDuration * tScale);
            Time.timeScale = 1.0f;
            introHeadline.enabled = false;
        }
    }
}
