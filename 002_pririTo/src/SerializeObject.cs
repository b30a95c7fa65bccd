/*
 * Holds one panel's widgets and data sources and drives SerializeManager in both directions.
 * serializeGUI records each distinct source and pushes it into the widgets; serializeSource writes
 * checkbox states back into every recorded source, so a source must pass through serializeGUI
 * first.
 */
using UnityEngine;
using System.Collections.Generic;

public class SerializeObject : MonoBehaviour {

    public MonoBehaviour[] uiObjects;
    public bool serializeApplicationData;
    private List<object> sources = new List<object>();

    private CustomData cData = new CustomData();

    public class CustomData {
        public int loadedLevel = 0;
    }

    public void Awake() {
        DiagnosticManager.AwakeBegin(this);

        if(uiObjects == null || uiObjects.Length == 0) {
            // With nothing assigned, every MonoBehaviour on this object and its children becomes a
            // target; ones that are not supported widgets match no type and are left as they are.
            uiObjects = gameObject.GetComponentsInChildren<MonoBehaviour>();
        }

        if(serializeApplicationData) {
            // CustomData's loadedLevel field is filled from the level index, so a child label
            // named loadedLevel shows it.
            cData.loadedLevel = LevelIndexManager.loadedLevel;
            serializeGUI(cData);
        }

        DiagnosticManager.AwakeEnd(this);
    }

    public void serializeGUI(object source) {
        if(!sources.Contains(source)) {
            sources.Add(source);
        }

        if(uiObjects != null && uiObjects.Length != 0) {
            SerializeManager.serialize(uiObjects, source);
        }
    }

    public void serializeSource() {
        foreach (object source in sources) {
            if(source != null) {
                SerializeManager.serialize(source, uiObjects);
            }
        }

    }

}
