/*
 * Finds the forwarding target by name through ObjectManager in Start, replacing any Inspector
 * value. When onDrag is set, drag deltas are also forwarded.
 */
using UnityEngine;

public class cUIForwardEvents : UIForwardEvents {
    public string getTargetFromObjectName;

    private bool touch;

    void Start() {
        DiagnosticManager.StartBegin(this);
        target = ObjectManager.getGameObject(getTargetFromObjectName);
        DiagnosticManager.StartEnd(this);
    }

    void OnDrag(Vector2 delta) {
        if (onDrag && (target != null)) {
            target.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
        }
    }
}
