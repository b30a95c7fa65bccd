/*
 * Debug console page that shows the device level-of-detail flags from lodInfo and a stored aFps
 * string as buttons that do nothing when pressed.
 */
using UnityEngine;

[RequireComponent(typeof(GameConsole))]
public class LodInfoConsole : BaseConsole {
	
	/// <summary>
	/// Stays empty until PlayerPrefs holds an aFps key; it is read on Awake and again each time the
	/// level named mainMenu loads.
	/// </summary>
	string aFps = "";
	
	void Awake() {
		getaFps();
		RegisterConsole("Lod Info", this);
	}
	
	
	public override void RenderConsole() {
		GUILayout.Label("Lod Info: ");
		GUILayout.Space(20);

		if(GUILayout.Button("Render detail: "+lodInfo.getRenderDetail(), GameConsole.guiStyle, GameConsole.buttonStyle)) {
			
		}
		GUILayout.Space(20);
		if(GUILayout.Button("Ram bound: "+lodInfo.isRamBound(), GameConsole.guiStyle, GameConsole.buttonStyle)) {
			
		}
		GUILayout.Space(20);
		if(GUILayout.Button("Grass: "+lodInfo.isGrass(), GameConsole.guiStyle, GameConsole.buttonStyle)) {
			
		}
		GUILayout.Space(20);
		if(GUILayout.Button("Glow: "+lodInfo.isGlow(), GameConsole.guiStyle, GameConsole.buttonStyle)) {
			
		}			
		GUILayout.Space(20);
		if(GUILayout.Button("aFps: "+aFps, GameConsole.guiStyle, GameConsole.buttonStyle)) {
			
		}
	}	
	
	void getaFps(){
        if (PlayerPrefs.HasKey("aFps"))
        {
            aFps = PlayerPrefs.GetString("aFps");
        }
	}

	void OnLevelWasLoaded(int levelIndex) {
		if(Application.loadedLevelName=="mainMenu"){
			getaFps();
		}
	}
}
