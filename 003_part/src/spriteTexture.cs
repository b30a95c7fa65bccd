/*
 * Animates materials in two independent ways each frame: it scrolls the "_MainTex" offset along
 * offsetDir, and it cycles mainTexture through waterTextures at a fixed interval. The targets are
 * the renderTargets array; this object's own Renderer is used only when that array is empty. Child
 * registerObject components can send renderers to registerRenderer from Awake, and Start then
 * copies those collected renderers into renderTargets.
 */
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class spriteTexture : UnityEngine.MonoBehaviour
{
    private globals global;
    public float offsetSpeed;
    public UnityEngine.Vector2 offsetDir;
    public UnityEngine.Renderer[] renderTargets;
    public UnityEngine.Texture2D[] waterTextures;
    private int texIndex;
    private UnityEngine.Vector2 offset;
    private int maxOffset;
    private float texSwitchTime;
    private float texSwitchMaxTime;
    private UnityEngine.Renderer cRenderer;
    private UnityScript.Lang.Array renderTargetsArray;
    
    public spriteTexture()
    {
        float maxOffsetF;
        maxOffsetF = 1.0f;
        offsetSpeed = 0.035f;
        // maxOffset is 1, so each offset component wraps to 0 once its magnitude passes 1. The
        // default direction (0, 1) scrolls only vertically.
        offsetDir = new UnityEngine.Vector2(0, (int)maxOffsetF);
        maxOffset = (int)maxOffsetF;
        texSwitchMaxTime = 0.065f;
    }
    
    // Use this for initialization
    public virtual void Start()
    {
        texIndex = 0;
        if (GetComponent<UnityEngine.Renderer>())
        {
            cRenderer = GetComponent<UnityEngine.Renderer>();
        }
        if ((object)renderTargetsArray != null)
        {
            // If any renderer registered, the collected list replaces the inspector-assigned
            // renderTargets.
            renderTargets = ((UnityEngine.Renderer[])renderTargetsArray.ToBuiltin(typeof(UnityEngine.Renderer)));
        }
    }
    
    public virtual void registerRenderer(UnityEngine.Renderer ren)
    {
        // The first registration creates the list; later calls only append to it.
        if (RuntimeServices.EqualityOperator(renderTargetsArray, null))
        {
            renderTargetsArray = new UnityScript.Lang.Array();
            renderTargetsArray.Add(ren);
        }
        else
        {
            renderTargetsArray.Add(ren);
        }
    }
    
    // Update is called once per frame
    public virtual void Update()
    {
        if (offsetSpeed != 0)
        {
            // Example: at speed 0.035 and direction (0, 1), y grows 0.035 per second and resets to
            // 0 after about 28.6 seconds.
            offset     += (offsetSpeed * offsetDir) * UnityEngine.Time.deltaTime;
            if (UnityEngine.Mathf.Abs(offset.x) > maxOffset)
            {
                offset.x = 0;
            }
            if (UnityEngine.Mathf.Abs(offset.y) > maxOffset)
            {
                offset.y = 0;
            }
            if (Extensions.get_length(((System.Array)(renderTargets))) > 0)
            {
                foreach (UnityEngine.Renderer target in renderTargets)
                {
                    if (target)
                    {
                        // Renderer.material edits this renderer's own material instance, not the
                        // shared asset.
                        target.material.SetTextureOffset("_MainTex", offset);
                    }
                }
            }
            else
            {
                // This fallback needs a Renderer on this object whenever renderTargets is empty.
                cRenderer.material.SetTextureOffset("_MainTex", offset);
            }
        }
        if (Extensions.get_length(((System.Array)(waterTextures))) > 0)
        {
            // The timer is reset to 0 and then gets this frame's deltaTime added. At 60 fps it
            // must reach four frames (0.0667 > 0.065), so the texture changes every fourth frame,
            // 15 times a second.
            if (texSwitchTime > texSwitchMaxTime)
            {
                if (Extensions.get_length(((System.Array)(renderTargets))) > 0)
                {
                    foreach (UnityEngine.Renderer target in renderTargets)
                    {
                        if (target)
                        {
                            target.material.mainTexture = waterTextures[texIndex];
                        }
                    }
                }
                else
                {
                    cRenderer.material.mainTexture = waterTextures[texIndex];
                }
                texIndex++;
                if (texIndex >= Extensions.get_length(((System.Array)(waterTextures))))
                {
                    // The cycle wraps back to the first texture.
                    texIndex = 0;
                }
                texSwitchTime = 0;
            }
            texSwitchTime += UnityEngine.Time.deltaTime;
        }
    }
    
    public virtual void Main()
    {
    }
}
