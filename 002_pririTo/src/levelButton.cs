/*
 * Start caches the gameMapManager component found on the object tagged gameMapManager.
 */
using UnityEngine;

public class levelButton : MonoBehaviour {
	int buttonIndex;
	gameMapManager gMap;
	
	void Start(){
		DiagnosticManager.StartBegin(this);
		gMap = GameObject.FindWithTag("gameMapManager").GetComponent<gameMapManager>();
		setCurrentLevel();
		DiagnosticManager.StartEnd(this);
	}
	
	public void setCurrentLevel(){
		
	}
}
