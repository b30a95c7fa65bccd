/*
 * In the macOS editor, and in edit mode too because of ExecuteInEditMode, copies the
 * mainLight-tagged light's direction, its color multiplied by intensity, and the scene ambient
 * color into global shader properties every Update. On other platforms it does nothing.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class eUpdate : MonoBehaviour
{
    private GameObject lightSource;


    public new void Awake()
    {
        if (Application.platform == RuntimePlatform.OSXEditor)
            lightSource = GameObject.FindWithTag("mainLight");
    }


    public new void OnEnable()
    {
        if (Application.platform == RuntimePlatform.OSXEditor)
            lightSource = GameObject.FindWithTag("mainLight");
    }

    public new void Update()
    {
        // Skips the update when no object tagged mainLight was found.
        if (Application.platform == RuntimePlatform.OSXEditor && lightSource != null)
        {
            Shader.SetGlobalVector("_LightVec", lightSource.transform.forward);
            Shader.SetGlobalColor("_LightColor", lightSource.light.color * lightSource.light.intensity);
            Shader.SetGlobalColor("_AmbientColor", RenderSettings.ambientLight);
        }
    }

}
