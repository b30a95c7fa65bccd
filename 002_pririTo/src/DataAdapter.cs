/*
 * Keeps the last object array given to it and invokes OnDataUpdate after every SetData.
 */
using UnityEngine;

public class DataAdapter : MonoBehaviour {

	private object[] objects;
	
	public System.Action OnDataUpdate;
	
	public void SetData(object[] objects) {
		this.objects = objects;
		if(OnDataUpdate != null) {
			OnDataUpdate();
		}
	}
	
	public object[] GetObjectArray(){
		return objects;
	}
}
