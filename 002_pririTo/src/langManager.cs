using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using pririTo;

// Texts in the device language: German (ID 0, "de") or else English (ID 1, "en"). The dialog texts
// ("dbox"), tips ("tippText") and achievements ("achievment") come from the tables of dBoxText,
// tippText and cAchievementText, which Init creates; the others, and a dialog text that dBoxText
// lacks in that language, from the TextAsset "lang", one "textAsset/category[/subCategory] TAB
// German TAB English" per line. An unknown text gives its key.
public class langManager : Singleton<langManager> {
	public static event Action languageDidChangeEvent;

	private static int langID = -1;
	private Dictionary<string, string[]> texts = new Dictionary<string, string[]>();

	void Awake() {
		Init();
	}

	public override void Init() {
		if (initialized) return;
		DontDestroyOnLoad(this);
		initialized = true;
		gameObject.AddComponent<dBoxText>();
		gameObject.AddComponent<tippText>();
		gameObject.AddComponent<cAchievementText>();

		TextAsset asset = Resources.Load("lang") as TextAsset;
		if (asset != null)
			foreach (string line in asset.text.Split('\n')) {
				string[] cols = line.TrimEnd('\r').Split('\t');
				if (cols.Length == 3)
					texts[cols[0]] = cols;
			}
	}

	// The device language may change while the game is in the background.
	void OnApplicationPause(bool pause) {
		if (pause) return;
		int oldID = getLangID();
		langID = -1;
		if (oldID != getLangID() && languageDidChangeEvent != null)
			languageDidChangeEvent();
	}

	public static int getLangID() {
		if (langID < 0)
			langID = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de" ? 0 : 1;
		return langID;
	}

	public string getLangEntity() {
		return getLangID() == 0 ? "de" : "en";
	}

	public string getText(string textAsset, string category) {
		return getText(textAsset, category, string.Empty);
	}

	public string getText(string textAsset, string category, string subCategory) {
		int id = getLangID();
		Dictionary<string, string> table = textAsset == "dbox" ? dBoxText.labelTexts[id] : textAsset == "tippText" ? tippText.labelTexts[id] : null;
		string text;
		if (table != null && table.TryGetValue(category, out text))
			return text;
		cAchievementText.AchText ach;
		if (textAsset == "achievment" && cAchievementText.achText[id].TryGetValue(category, out ach))
			return subCategory == "title" ? ach.title : ach.description;
		string key = textAsset + "/" + category + (string.IsNullOrEmpty(subCategory) ? "" : "/" + subCategory);
		string[] cols;
		return texts.TryGetValue(key, out cols) ? cols[id + 1] : key;
	}

	public void setLabelText() {
		foreach (SetLabelText label in FindObjectsOfType(typeof(SetLabelText)))
			label.Execute();
	}

	// German and English use the labels' own font, so there is no font to swap.
	public void swapFonts() {
	}
}
