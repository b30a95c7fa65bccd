/*
 * Turns NGUI press and select events into SendMessage calls on a target, passing this button's
 * GameObject. Start looks up the target by name in ObjectManager when a name is given, and falls
 * back to this object when none is found or set. Press-down, release and click each send their own
 * configured method name. An empty name sends nothing, and the static ignoreButtonActions flag
 * silences every instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pririTo;

public class cSimpleButton : MonoBehaviour {
    public GameObject target;
    public string targetFromObjectManager;
    public string actionOnSelect;
    public string actionOnPress;
    public string actionOnRelease;

    //global stop
    public static bool ignoreButtonActions;

    void Start() {
        DiagnosticManager.StartBegin(this);
        if (targetFromObjectManager.notNullOrEmpty()) {
            target = ObjectManager.getGameObject(targetFromObjectManager);
        }
        if (target == null) {
            target = gameObject;
        }
        DiagnosticManager.StartEnd(this);
    }

    IEnumerator OnPress(bool isDown) {
        if (ignoreButtonActions) {
            yield break;
        }
        if (isDown) {
            action(actionOnPress);
        }
        else {
            action(actionOnRelease);
        }
    }

    IEnumerator OnSelect(bool clicked) {
        if (ignoreButtonActions) {
            yield break;
        }
        if (clicked) {
            action(actionOnSelect);
        }
    }

    void action(string actionMessage) {
        if (actionMessage.notNullOrEmpty()) {
            target.SendMessage(actionMessage, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }	
}
