/*
 * Plays child objects as a flipbook. Start collects the children by their index names, enables
 * their renderers, and hides them all. activateSwitcher restarts from frame 0. FixedUpdate then
 * shows one child at a time and hides the previous one. After the last child it either loops or
 * stops, optionally leaving the last one visible.
 */
using UnityEngine;

[System.Serializable]
public class meshSwitcher : MonoBehaviour
{
    public string prefix;

    public bool loopAnimation;
    public bool showLast;
    public int frameDelay;
    int delayCount;


    GameObject[] meshes;

    int meshIndex;
    int meshCount;

    bool switcherActive;


    public new void Start()
    {
        // Overwriting the prefix means children must be named "0", "1" and so on; a missing name
        // makes Find return null and the lookup fails.
        prefix = string.Empty;

        meshCount = transform.childCount;
        meshes = new GameObject[meshCount];

        for (int i = 0; i < meshCount; i++)
        {
            meshes[i] = transform.Find(prefix + i.ToString()).gameObject;
            meshes[i].renderer.enabled = true;
        }

        meshIndex = 0;
        delayCount = 0;

        deactivateSwitcher();
    }

    public void resetObject()
    {
        deactivateSwitcher();
    }

    public void activateSwitcher()
    {
        meshIndex = 0;
        delayCount = 0;

        switcherActive = true;
        // Resets the rotation so every playback starts with the same orientation.
        transform.rotation = Quaternion.identity;
    }

    public void deactivateSwitcher()
    {
        for (int i = 0; i < meshCount; i++)
        {
            meshes[i].active = false;
        }

        switcherActive = false;
    }

    public new void FixedUpdate()
    {
        if (switcherActive == true)
        {
            // A frame is shown when delayCount reaches frameDelay, and the counter then wraps to
            // 0. This advances one child every frameDelay + 1 fixed steps; for example, with
            // frameDelay 2, children change on steps 3, 6, 9 and so on.
            if (delayCount >= frameDelay)
            {
                meshes[meshIndex].active = true;

                // At index 0 the previous frame is the last child, which closes the loop.
                if (meshIndex - 1 > -1)
                    meshes[meshIndex - 1].active = false;
                else
                    meshes[meshCount - 1].active = false;


                meshIndex++;
                if (meshIndex >= meshCount)
                {
                    meshIndex = 0;

                    if (loopAnimation == false)
                    {
                        deactivateSwitcher();

                        // deactivateSwitcher hides every child first, so the last one is turned
                        // back on afterwards.
                        if (showLast == true)
                            meshes[meshCount - 1].active = true;
                    }
                }
            }

            delayCount++;
            if (delayCount > frameDelay)
                delayCount = 0;
        }
    }

}
