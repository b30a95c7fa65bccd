/*
 * Debug console page with buttons that post a fixed feed story through FeedPostManager or reset
 * the SocialNetworkingInterface object; the share button does nothing.
 */
using UnityEngine;
using pririTo;

[RequireComponent(typeof(GameConsole))]
public class SocialConsole : BaseConsole {
	
	void Awake() {
		RegisterConsole("SocialConsole", this);
	}
	
	public override void RenderConsole() {
		GUILayout.Label("social: ");
		GUILayout.Space(20);
		if(GUILayout.Button("send ding", GameConsole.guiStyle, GameConsole.buttonStyle)) {
			PostRandomStory();
		}
		GUILayout.Space(20);
		if(GUILayout.Button("send share", GameConsole.guiStyle, GameConsole.buttonStyle)) {
		
		}
		GUILayout.Space(20);
		if(GUILayout.Button("Reset Facebook", GameConsole.guiStyle, GameConsole.buttonStyle)) {
			SocialNetworkingInterface.instance.ResetObject();
		}		
	}
	
	
	
	void PostRandomStory(){
		FeedPostManager.instance.FeedPost(false,"rf16",null);
	}


}
