/*
 * Fills the sibling UILabel with text looked up by text asset category, category and subcategory
 * in the language manager. This happens once in Start, again on each language change while
 * enabled, and whenever Execute is invoked through the Execution base.
 */
using UnityEngine;
using pririTo;

public class SetLabelText : Execution {

    public bool changeLanguage;
    public string textAssetCategory = string.Empty;
    public string category = string.Empty;
    public string subCategory = string.Empty;

    private void OnEnable() {
        langManager.languageDidChangeEvent += setText;
    }

    private void OnDisable() {
        langManager.languageDidChangeEvent -= setText;
    }

	// Use this for initialization
	void Start () {
        DiagnosticManager.StartBegin(this);
        setText();
        DiagnosticManager.StartEnd(this);
    }

    public override void Execute() {
        setText();
    }

    private void setText() {
        UILabel lab = GetComponent<UILabel>();
        if(lab) {
            lab.text = Singleton<langManager>.instance.getText(textAssetCategory, category, subCategory);
        }
    }
}
