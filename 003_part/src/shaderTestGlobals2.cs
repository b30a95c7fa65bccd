/*
 * Start publishes the mainLight-tagged light's direction, its color times intensity and the
 * scene's ambient color as global shader values. It then turns off that light's shadows and limits
 * it to a fixed set of layers. The values are taken once, and nothing happens if no such light
 * exists.
 */
using UnityEngine;


[System.Serializable]
public class shaderTestGlobals2 : MonoBehaviour
{
    public shaderTestGlobals2 ()
    {
    }

    public virtual void Start ()
    {
        GameObject theLight = GameObject.FindWithTag ("mainLight");

        if (theLight != null) {
            Shader.SetGlobalVector ("_LightVec", theLight.transform.forward);
            Shader.SetGlobalColor ("_LightColor", theLight.light.color * theLight.light.intensity);
            Shader.SetGlobalColor (
                "_AmbientColor", RenderSettings.ambientLight);
            theLight.light.shadows = LightShadows.None;

            int i1 = 1 << 15;
            int i2 = 1 << 16;
            int i3 = 1 << 17;
            int i4 = 1 << 18;
            int i5 = 1 << 20;
            int i6 = 1 << 21;
            int i7 = 1 << 22;

            // The mask covers layers 15 to 18 and 20 to 22, leaving layer 19 out.
            int cullMask = i1 | i2 | i3 | i5 | i6 | i7 | i4;
            theLight.light.cullingMask = cullMask;
        }

    }

}
