/*
 * On Awake, copies three things into global shader properties: the direction of the object tagged
 * mainLight, its light colour multiplied by its intensity, and the scene's ambient colour. Changes
 * made after Awake are not picked up.
 */
using UnityEngine;

public class ShaderGlobals : MonoBehaviour 
{

	void Awake () 
    {
        DiagnosticManager.AwakeBegin(this);

		GameObject mainLight = GameObject.FindGameObjectWithTag("mainLight");

		if(mainLight != null)
		{
			Shader.SetGlobalVector("_LightVec", mainLight.transform.forward);		
			Shader.SetGlobalColor("_LightColor", mainLight.light.color * mainLight.light.intensity);
			Shader.SetGlobalColor("_AmbientColor", RenderSettings.ambientLight);
		}

        DiagnosticManager.AwakeEnd(this);
	}
}
