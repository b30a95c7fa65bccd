/*
 * Collects objects tagged dataMaster on Start; changeBtnNames then passes this button object to
 * each of them through setBtnNames.
 */
using UnityEngine;

public class btnNamesBtn : MonoBehaviour {
	
	public GameObject[] targets;
	private GameObject btn;
	
	void Start () {
		targets = GameObject.FindGameObjectsWithTag("dataMaster");
		btn = this.gameObject;
	}
	
	void changeBtnNames(){
		foreach( GameObject go in targets){
			go.SendMessage("setBtnNames", btn, SendMessageOptions.DontRequireReceiver); 
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
