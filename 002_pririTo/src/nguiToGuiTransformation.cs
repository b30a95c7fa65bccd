/*
 * Mirrors an NGUI label with a legacy GUIText. In Start it copies the parent UILabel's text, name
 * and pivot and disables the label; each LateUpdate it then follows the parent. Without a parent
 * UILabel it logs an error and LateUpdate does nothing.
 */
using UnityEngine;

public class nguiToGuiTransformation : MonoBehaviour {

    float rel;
    bool error;

    void Start() {
        DiagnosticManager.StartBegin(this);
        if(transform.parent.GetComponent<UILabel>() != null) {
            guiText.text = transform.parent.GetComponent<UILabel>().text;
            name = transform.parent.name;
            transform.parent.GetComponent<UILabel>().enabled = false;
            guiText.pixelOffset = new Vector2(0f, -10f);
            guiText.anchor = TextAnchor.MiddleCenter;
            // Only the Left, Right and Center pivots are mapped; any other pivot keeps the
            // MiddleCenter anchor set above.
            switch(transform.parent.GetComponent<UILabel>().pivot) {
                case UIWidget.Pivot.Left:
                    guiText.anchor = TextAnchor.MiddleLeft;
                    break;
                case UIWidget.Pivot.Right:
                    guiText.anchor = TextAnchor.MiddleRight;
                    break;
                case UIWidget.Pivot.Center:
                    guiText.anchor = TextAnchor.MiddleCenter;
                    break;
            }

        }
        else {
            Debug.LogError("UI Parent: '" + transform.parent.name + "' has no 'UILabel' Component!");
            error = true;
        }
        // The aspect ratio is taken once here and not updated later.
        rel = (float)Screen.width / (float)Screen.height;

        DiagnosticManager.StartEnd(this);
    }

    void LateUpdate() {
        if(!error) {
            // Maps the parent's x in [-rel, rel] and y in [-1, 1] onto 0..1: with rel 1.5 and
            // parent x 0.75, x becomes 2.25 / 3 = 0.75. The font size is the parent's x scale
            // divided by rel, so a scale of 30 gives 20.
            transform.position = new Vector3((transform.parent.position.x + rel) / (rel * 2), (transform.parent.position.y + 1f) / 2, transform.parent.position.z - 0.5f);
            guiText.fontSize = (int)(transform.parent.localScale.x / rel);
        }
    }

}
