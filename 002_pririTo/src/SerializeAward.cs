/*
 * Writes an award value from the AwardManager singleton into a UILabel, optionally grouped by the
 * numeric delimiter helper. The label is filled each time the component is enabled; nothing here
 * listens for changes, so other code must call updateView to refresh it.
 */
using UnityEngine;

public class SerializeAward : MonoBehaviour {

    public string awardId;
    public UILabel label;
    public bool delimiter;
    public string delimiterChar;

    private void OnEnable() {
        if(label == null) {
            label = gameObject.GetComponent<UILabel>();
        }
        updateView();
    }

    public void updateView () {
        if(label) {
            if(delimiter) {
                // A null or empty delimiterChar falls back to the helper's one-argument overload.
                if(StringExtension.notNullOrEmpty(delimiterChar)) {
                    label.text = pririTo.hlpManager.nummeric.delimiter(pririTo.Singleton<AwardManager>.instance.GetAwardValue(awardId).ToString(), delimiterChar);
                }
                else {
                    label.text = pririTo.hlpManager.nummeric.delimiter(pririTo.Singleton<AwardManager>.instance.GetAwardValue(awardId).ToString());
                }
            }
            else {
                label.text = pririTo.Singleton<AwardManager>.instance.GetAwardValue(awardId).ToString() ;
            }
        }

    }

}
