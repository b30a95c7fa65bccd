/*
 * Plays a frame-by-frame texture animation on this object's Renderer, or on its GUITexture when it
 * has no Renderer. activateSwitcher and deactivateSwitcher restart the animation at its first
 * frame and show or hide the object; the splash scripts here call activateSwitcher through
 * broadcasts. FixedUpdate advances frames at the physics step, waiting frameDelay steps between
 * frames. A non-looping animation hides itself after its last frame. Start also stretches a
 * GUITexture to the screen size.
 */
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class textureswitcher : UnityEngine.MonoBehaviour
{
    private globals global;
    public bool activateOnStart;
    public UnityEngine.Texture2D[] textures;
    public int frameDelay;
    public bool loopAnimation;
    private int delayCount;
    private int texIndex;
    private bool switcherActive;
    
    // Use this for initialization
    public virtual void Start()
    {
        bool startActive = (activateOnStart == true);
        if (startActive)
        {
            activateSwitcher();
        }
        else
        {
            deactivateSwitcher();
        }
        if (GetComponent<UnityEngine.GUITexture>() != null)
        {
            int resWidth;
            resWidth = UnityEngine.Screen.width;
            UnityEngine.Rect rec;
            rec = GetComponent<UnityEngine.GUITexture>().pixelInset;
            rec.width = ((float)(resWidth));
            // The width and height of pixelInset are set to the current screen size; its x and y
            // are kept.
            GetComponent<UnityEngine.GUITexture>().pixelInset = rec;
            int resHeight;
            resHeight = UnityEngine.Screen.height;
            UnityEngine.Rect recHeight;
            recHeight = GetComponent<UnityEngine.GUITexture>().pixelInset;
            recHeight.height = ((float)(resHeight));
            GetComponent<UnityEngine.GUITexture>().pixelInset = recHeight;
        }
    }
    
    public virtual void deactivateSwitcher()
    {
        texIndex = 0;
        delayCount = 0;
        switcherActive = false;
        if (GetComponent<UnityEngine.Renderer>())
        {
            GetComponent<UnityEngine.Renderer>().enabled = false;
        }
        else
        {
            GetComponent<UnityEngine.GUITexture>().enabled = false;
        }
    }
    
    public virtual void activateSwitcher()
    {
        texIndex = 0;
        delayCount = 0;
        switcherActive = true;
        if (GetComponent<UnityEngine.Renderer>())
        {
            GetComponent<UnityEngine.Renderer>().enabled = true;
        }
        else
        {
            GetComponent<UnityEngine.GUITexture>().enabled = true;
        }
    }
    
    public virtual void FixedUpdate()
    {
        bool isActive = (switcherActive == true);
        if (isActive)
        {
            // delayCount counts 0..frameDelay and then resets, so a frame is shown every
            // frameDelay + 1 steps. With frameDelay 2, frames show on steps 3, 6, 9; with 0, they
            // show on every step.
            if (delayCount >= frameDelay)
            {
                if (GetComponent<UnityEngine.Renderer>())
                {
                    GetComponent<UnityEngine.Renderer>().material.mainTexture = textures[texIndex];
                }
                else
                {
                    GetComponent<UnityEngine.GUITexture>().texture = textures[texIndex];
                }
                texIndex++;
                if (texIndex >= Extensions.get_length(((System.Array)(textures))))
                {
                    texIndex = 0;
                    // After the last frame, the index wraps to 0. A non-looping animation then
                    // hides the object, and activateSwitcher is needed to play it again.
                    if (!(loopAnimation))
                    {
                        deactivateSwitcher();
                    }
                }
            }
            delayCount++;
            if (delayCount > frameDelay)
            {
                delayCount = 0;
            }
        }
    }
    
    public virtual void Main()
    {
    }
}
