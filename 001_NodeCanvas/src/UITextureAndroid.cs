/*
 * Gives the sibling UITexture a material using the Android GUI shader from Preferences, creating
 * one from its shader if none is set, and loads an alpha texture from Resources into _Alpha. It
 * loads images/alpha/ plus the main texture's name, or texturePath when that is set.
 */
using UnityEngine;

public class UITextureAndroid : MonoBehaviour {

	public string texturePath;

	// Use this for initialization
	void Start () {
		UITexture uiTex = GetComponent<UITexture>();

		if(uiTex != null) {
			if(uiTex.material == null) {

				Material mat = new Material(uiTex.shader);
				uiTex.material = mat;

			}
			
			if(uiTex.material != null) {
				uiTex.material.shader = pririTo.Singleton<Preferences>.instance.androidGuiShader;
				
				string texName = "images/alpha/" +uiTex.mainTexture.name;
				
				if(texturePath.notNullOrEmpty()) {
					texName = texturePath;
				}
				
				Texture2D tex2D = Resources.Load<Texture2D>(texName);
				
				if(tex2D != null) {
					uiTex.material.SetTexture("_Alpha", tex2D);
				}
				else {
					Debug.Log ("tex2D = null!");
				}
			}
			else {
				Debug.Log("uiTex.material = null!");
			}
		}
	}
}
