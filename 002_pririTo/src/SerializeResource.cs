/*
 * Shows one resource's value from the ResourceManager singleton in a UILabel, optionally grouped
 * with delimiterChar, which becomes "," when empty. updateView gets the id of the changed resource
 * and redraws only when it matches resourceId.
 */
using UnityEngine;

public class SerializeResource : MonoBehaviour {

    public string resourceId;
    public UILabel label;
    public bool delimiter;
    public string delimiterChar;

    private void OnEnable() {
        if(label == null) {
            label = gameObject.GetComponent<UILabel>();
        }
        updateView(resourceId);
        // Subscribed here and removed in OnDisable so a disabled or destroyed label is not updated
        // by the static event.
        ResourceManager.resourceChangedEvent += updateView;
    }

    private void OnDisable() {
        ResourceManager.resourceChangedEvent -= updateView;
    }

    public void updateView (string resourceId) {
        if(this.resourceId == resourceId && label) {
            if(delimiterChar == string.Empty) {
                delimiterChar = ",";
            }
            if(delimiter) {
                label.text = pririTo.hlpManager.nummeric.delimiter(pririTo.Singleton<ResourceManager>.instance.getResourceValue(resourceId).ToString(), delimiterChar);
            }
            else {
                label.text = pririTo.Singleton<ResourceManager>.instance.getResourceValue(resourceId).ToString() ;
            }
        }

    }

}
