/*
 * Cycles a global shader texture: each time the timer passes texSwitchDuration, the texture named
 * texName is set to the next entry of textures, wrapping at the end.
 */
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class switchGlobalTexture : UnityEngine.MonoBehaviour
{
    private globals global;
    private int texIndex;
    private float texSwitchTimer;
    public float texSwitchDuration;
    public string texName;
    public UnityEngine.Texture2D[] textures;
    
    // Use this for initialization
    public virtual void Start()
    {
        texIndex = 0;
    }
    
    public virtual void Update()
    {
        // With a duration of 0, the first frame only adds deltaTime; every later frame then
        // switches.
        if (texSwitchTimer > texSwitchDuration)
        {
            UnityEngine.Shader.SetGlobalTexture(texName, textures[texIndex]);
            texIndex++;
            if (texIndex >= Extensions.get_length(((System.Array)(textures))))
            {
                texIndex = 0;
            }
            texSwitchTimer = 0;
        }
        texSwitchTimer += UnityEngine.Time.deltaTime;
    }
    
    public virtual void Main()
    {
    }
}
