/*
 * Each physics step recomputes a named timer's formatted time and pushes its TimeData into the
 * label via SerializeManager, matched by the label's GameObject name.
 */
using UnityEngine;
using System;

[Obsolete("Use pririTo SerializeTimer")]
public class SerializeTimer : MonoBehaviour {
    public string timerName;
    public UILabel targetObject;
    public string info = "obsolete";

    private void FixedUpdate() {
        if(targetObject != null) {
            TimerManager.calculateFormattedTime(timerName);
            TimerManager.TimeData td = TimerManager.getTimer(timerName);
            if(td != null) {
                SerializeManager.serializeGUI(targetObject, td);
            }
        }
    }
}
