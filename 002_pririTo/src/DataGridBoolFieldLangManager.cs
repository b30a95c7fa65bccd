/*
 * Shows one of two localized texts on a label, chosen by a boolean column of a data row; GridView
 * calls setData for matching children.
 */
using UnityEngine;
using System.Data;
using pririTo;

public class DataGridBoolFieldLangManager : MonoBehaviour {

	public string dbField;
	public string lanCat;
	public string falseLangKey;
	public string trueLangKey;
	
	public UILabel label;
	
	public void setData(DataRowView r){
		bool one = (bool)r[dbField];
		
		if(one){
			label.text = langManager.instance.getText(lanCat,trueLangKey);
		}else{
			label.text = langManager.instance.getText(lanCat,falseLangKey);
		}
	}
}
