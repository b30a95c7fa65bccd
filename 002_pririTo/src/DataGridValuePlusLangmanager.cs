/*
 * Builds a label's text from a data row. For each entry in order, it appends the column value and
 * then the localized text, skipping any part that is unset.
 */
using UnityEngine;
using System.Data;
using pririTo;

public class DataGridValuePlusLangmanager : MonoBehaviour {

	public UILabel label;
	
	[System.Serializable]
	public class data{
		public string field;
		public string langCat;
		public string langKey;
	}
	public data[] insert;
	
	public void set(DataRowView r){
		DebugManager.Log(this, "set!");
		
		string s = string.Empty;
		foreach (data one in insert)
		{
			if(one.field.notNullOrEmpty()){
				s += r[one.field].ToString();
			}
			
			if(one.langCat.notNullOrEmpty() && one.langKey.notNullOrEmpty()){
				s += langManager.instance.getText(one.langCat,one.langKey);
			}
		}
		
		label.text = s;
		
		
	}
}
