/*
 * Inspector list of prefix, column and suffix entries that GridView joins into one label.
 */
using UnityEngine;

public class DataGridFieldSelector : MonoBehaviour {

	[System.Serializable]
	public class fieldSelector{
		public string prefix;
		public string dbField;
		public string suffix;
	}
	public fieldSelector[] fieldSelection;
	
}
