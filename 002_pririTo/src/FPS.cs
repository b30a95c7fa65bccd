/*
 * Survives scene loads and, while the showFps preference is on, draws 1/deltaTime as the frame
 * rate.
 */
using UnityEngine;
using pririTo;

public class FPS : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(this);
	}
	
	void OnGUI () {
		if(pririTo.Singleton<Preferences>.instance.showFps){
			GUILayout.Label("FPS: "+(1.0f/Time.deltaTime));
		}
	}
}
