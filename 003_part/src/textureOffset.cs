/*
 * Scrolls the main texture of renderObject's shared material vertically, so every renderer using
 * that material moves together.
 */
using Boo.Lang.Runtime;

[System.Serializable]
public class textureOffset : UnityEngine.MonoBehaviour
{
    public UnityEngine.Renderer renderObject;
    private float offset;
    public float offsetSpeed;
    private int maxOffset;
    
    public textureOffset()
    {
        float maxOffsetF;
        maxOffsetF = 1.0f;
        offsetSpeed = 0.1f;
        maxOffset = (int)maxOffsetF;
    }
    
    // Update is called once per frame
    public virtual void Update()
    {
        if (renderObject && offsetSpeed != 0)
        {
            // At the default 0.1 per second, the offset passes 1 after ten seconds and jumps back
            // to 0.
            offset += offsetSpeed * UnityEngine.Time.deltaTime;
            if (offset > maxOffset)
            {
                offset = 0;
            }
            renderObject.sharedMaterial.SetTextureOffset("_MainTex", new UnityEngine.Vector2(0, offset));
        }
    }
    
    public virtual void Main()
    {
    }
}
