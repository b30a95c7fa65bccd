/*
 * Adjusts this widget for the running screen in Start, applying three steps in this order. It adds
 * offsets for one design aspect ratio, optionally scales by the screen ratio relative to a texture
 * or design ratio, and applies a per-language scale factor.
 */
using UnityEngine;

public class widgetTransform : MonoBehaviour {

    public bool isiPad;
    public bool scaleByScreenRatio;
    public Vector2 screenRatio;
    public float[] scaleByLanguage;
    public Vector3 positionOffset;
    public Vector3 scaleOffset;

    void Start() {
        DiagnosticManager.StartBegin(this);
        
        float originalScreenRatio = screenRatio.x / screenRatio.y;
        // Both ratios are rounded to two decimals through text before comparing, so ratios such as
        // 1.777 and 1.78 match.
        originalScreenRatio = float.Parse(originalScreenRatio.ToString("0.00"));
        if(Mathf.Approximately(originalScreenRatio, float.Parse(lodInfo.getScreenRatio().ToString("0.00")))) {
            transform.localPosition += positionOffset;
            // The offsets are added before the multiplications below, so scaleOffset is scaled
            // too.
            transform.localScale += scaleOffset;
            gameObject.SendMessage("initScale", SendMessageOptions.DontRequireReceiver);
        }

        if(scaleByScreenRatio) {
            Texture screenTex = GetComponent<UITexture>().material.mainTexture;
            if(screenTex != null) {
                float width = screenTex.width;
                float height = screenTex.height;
                float ratio = width / height;
                // A nonzero screenRatio.x replaces the texture's width/height ratio. A 1024x768
                // texture gives 1.33, and a screen ratio of 1.78 then scales by about 1.33.
                if(screenRatio.x != 0) {
                    ratio = screenRatio.x / screenRatio.y;
                }

                float rel = lodInfo.getScreenRatio() / ratio;
                transform.localScale *= rel;
            }
            else {
                pririTo.DebugManager.Log(this, "screenTex = null");
            }
        }

        // A zero entry leaves the scale unchanged for that language; a non-empty array needs an
        // entry at every language id used.
        if(scaleByLanguage.Length > 0 && scaleByLanguage[langManager.getLangID()] != 0) {
            transform.localScale *= scaleByLanguage[langManager.getLangID()];
        }

        DiagnosticManager.StartEnd(this);
    }
}
