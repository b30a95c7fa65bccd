/*
 * Switches the sprite's material to a shader that takes alpha from a separate texture, and loads
 * that texture from Resources at ButtonAlphas/<atlas name>_alpha; when none is found, _Alpha is
 * left as it was.
 */
using UnityEngine;

public class SeperateAlpha : MonoBehaviour {

    private UISprite sprite;

	// Use this for initialization
	void Start () {
        DiagnosticManager.StartBegin(this);

        sprite = gameObject.GetComponent<UISprite>();
        sprite.material.shader = Shader.Find("Unlit/Transparent Colored Seperated Alpha");

        string name = sprite.atlas.name;
        Texture2D alpha = Resources.Load("ButtonAlphas/" + name + "_alpha") as Texture2D;
        if(alpha != null) {
            sprite.material.SetTexture("_Alpha", alpha);
        }
        DiagnosticManager.StartEnd(this);

    }
}
