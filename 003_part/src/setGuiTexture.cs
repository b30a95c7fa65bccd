/*
 * At start, hands this object's GUITexture and both ratios to hudTransform and keeps the texture
 * it returns; objects without a GUITexture are skipped.
 */
using Boo.Lang.Runtime;

[System.Serializable]
public class setGuiTexture : UnityEngine.MonoBehaviour
{
    public hudTransform hTrans;
    public float widthRatio;
    public float heightRatio;
    private UnityEngine.GUITexture guiTex;
    
    // Use this for initialization
    public virtual void Start()
    {
        guiTex  = ((UnityEngine.GUITexture)(GetComponent(typeof(UnityEngine.GUITexture))));
        if (guiTex)
        {
            guiTex    = hTrans.setGuiTextureTransform(guiTex, widthRatio, heightRatio);
        }
    }
    
    public virtual void Main()
    {
    }
}
