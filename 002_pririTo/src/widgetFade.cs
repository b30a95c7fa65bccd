/*
 * Fades a set of NGUI widgets' alpha over duration seconds and enables the BoxCollider on each
 * widget's parent only when fully visible. fadeDirection is 1, -1 or 0, and Update advances the
 * fade only while it is nonzero. fIn, fOut and fOutAndDestroy start fades by name, as viewSlider
 * does through SendMessage. setAlpha stops any fade and jumps to a value.
 */
using UnityEngine;

public class widgetFade : MonoBehaviour {
    public bool hidden = false;
    public bool fadeInOnStart;
    public float duration;

    public UIWidget[] widgets;

    private float alphaFade;
    private int fadeDirection;
    private bool destroyAfterFade;


    // Use this for initialization
    void Start() {
        DiagnosticManager.StartBegin(this);

        // Alpha starts at 1 so a component not marked hidden begins fully visible; getWidgets then
        // hides it when hidden is set.
        alphaFade = 1.0f;
        fadeDirection = 0;
        getWidgets();
        if(fadeInOnStart) {
            fadeDirection = 1;
        }

        DiagnosticManager.StartEnd(this);
    }

    /// <summary>
    /// Though private, it can be reached by name through messages such as viewSlider's "hide"
    /// broadcast.
    /// </summary>
    private void hide() {
        alphaFade = 0.0f;
        foreach(UIWidget w in widgets) {
            w.color = new Color(w.color.r, w.color.g, w.color.b, alphaFade);
        }
        setCollider(false);
    }

    void Update () {
        if(fadeDirection != 0)
            fading();
    }

    void setCollider(bool active) {
        foreach(UIWidget w in widgets) {
            if(w != null && w.transform.parent != null) {
                BoxCollider col = w.transform.parent.GetComponent<BoxCollider>();
                if(col) {
                    col.enabled = active;
                }
            }
        }

    }

    void fading() {
        // A step of deltaTime/duration takes about duration seconds to go from 0 to 1; a zero
        // duration jumps straight to the end of the fade.
        if(duration != 0)
            alphaFade += Time.deltaTime * fadeDirection * (1/duration);
        else
            alphaFade = fadeDirection;
            
        // Alpha is clamped at either end and the fade stops. Reaching 1 makes the widgets shown
        // and clickable; reaching 0 makes them hidden and unclickable.
        if(alphaFade >= 1) {
            fadeDirection = 0;
            alphaFade = 1.0f;

            hidden = false;
            setCollider(true);
        }
        if(alphaFade <= 0) {
            fadeDirection = 0;
            alphaFade = 0.0f;

            hidden = true;
            setCollider(false);
            if(destroyAfterFade) {
                // Destroy takes effect at the end of the frame, so the alpha below is still
                // applied.
                Destroy(gameObject);
            }
        }

        foreach(UIWidget w in widgets) {
            if(w != null) {
                Color col = new Color(w.color.r, w.color.g, w.color.b, alphaFade);
                w.color = col;
            }
        }
    }

    public void fOut() {
        Debug.Log("fadeOut");
        fadeDirection = -1;
    }

    public void fOutAndDestroy() {
        Debug.Log("fadeOut");
        destroyAfterFade = true;
        fadeDirection = -1;
    }

    public void fIn() {
        Debug.Log("fadeIn");
        fadeDirection = 1;
    }

    public void setAlpha(float alpha) {
        fadeDirection = 0;
        alphaFade = alpha;
        foreach(UIWidget w in widgets) {
            w.color = new Color(w.color.r, w.color.g, w.color.b, alphaFade);
        }
        // Only exactly 1.0 counts as shown; any lower value, even 0.99, disables colliders and
        // sets hidden.
        if(alpha == 1.0f) {
            setCollider(true);
            hidden = false;
        }
        else {
            setCollider(false);
            hidden = true;
        }

    }

    public void getWidgets() {
        // A widget on this object is used alone; otherwise every UIWidget in its children is
        // collected.
        UIWidget w = gameObject.GetComponent<UIWidget>();
        if(w == null) {
            widgets = gameObject.GetComponentsInChildren<UIWidget>();
        }
        else {
            widgets = new UIWidget[1];
            widgets[0] = w;
        }

        if(hidden) { hide(); }
    }

}
