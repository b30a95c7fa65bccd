/*
 * A label whose text setter decorates the value before storing it and flags the label as changed.
 */
using pririTo;
using UnityEngine;

public class cUILabel : UILabel {

    public string prefix;
    public string sufix;
    public string prefixFromGlobalValues;
    public string sufixFromGlobalValues;

    public string locPrefixFromGlobalValues;
    public string locSufixFromGlobalValues;

    public bool addDelimiter;
    public int maxCharactersAllowed;
    public GameObject targetOnChange;
    public string callMethodOnChange;

    public new string text {
        get {
            return mText;
        }
        set {
            // Null or empty clears the text and still marks a change. The comparison is against
            // the stored, already decorated text, so passing the same raw value again rebuilds the
            // decorations.
            if (string.IsNullOrEmpty(value)) {
				if (!string.IsNullOrEmpty(mText)) {
					mText = string.Empty;
				}
				hasChanged = true;
			}
			else if (mText != value) {
				mText = value;
                if (Application.isPlaying) {
                    if (maxCharactersAllowed > 0) {
                        // Example: with maxCharactersAllowed 5, "Champion" becomes "Champ..". The
                        // clamp keeps Substring in range, and 0 disables the limit.
                        int end = Mathf.Clamp(maxCharactersAllowed, 0, mText.Length);
                        if (mText.Length > maxCharactersAllowed) {
                            mText = mText.Substring(0, end) + "..";                            
                        }
                    }

                    // Plain affixes go innermost, then values from GlobalValueManager, then
                    // localized texts looked up in the global section, so the localized prefix
                    // ends up outermost. The delimiter pass runs last over the whole string.
                    if (prefix.notNullOrEmpty()) {
                        mText = prefix + mText;
                    }
                    if (sufix.notNullOrEmpty()) {
                        mText = mText + sufix;
                    }
                    if (sufixFromGlobalValues.notNullOrEmpty()) {
                        mText = mText + (string)GlobalValueManager.instance.GetData(sufixFromGlobalValues);
                    }
                    if (prefixFromGlobalValues.notNullOrEmpty()) {
                        mText = (string)GlobalValueManager.instance.GetData(prefixFromGlobalValues) + mText;
                    }

                    if (locSufixFromGlobalValues.notNullOrEmpty()) {
                        mText = mText + Singleton<langManager>.instance.getText("global", (string)GlobalValueManager.instance.GetData(locSufixFromGlobalValues));
                    }
                    if (locPrefixFromGlobalValues.notNullOrEmpty()) {
                        mText = Singleton<langManager>.instance.getText("global", (string)GlobalValueManager.instance.GetData(locPrefixFromGlobalValues)) + mText;
                    }

					if (addDelimiter) {			
						mText = hlpManager.nummeric.delimiter(mText);
					}
                }
				hasChanged = true;
			}

		    // The change callback fires on every assignment, even when the text did not change.
		    if (targetOnChange != null) {
                targetOnChange.SendMessage(callMethodOnChange);
            }
		}
    }
}
