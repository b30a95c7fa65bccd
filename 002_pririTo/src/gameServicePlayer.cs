/*
 * Plain player record holding an id, an alias and an avatar texture. The path constructor fetches
 * the avatar over Http and sets avatar when the response event fires, so avatar stays null until
 * then.
 */
using UnityEngine;
using pririTo;

public class GameServicePlayer {
	public string id;
	public string alias;
	public Texture2D avatar;
	
	private Http avatarDownload;
	
	
	
	
	/// <summary>
	/// The given texture is used directly and nothing is downloaded.
	/// </summary>
	public GameServicePlayer(string _id, string _alias, Texture2D _avatar){
		DebugManager.Log(this,"GameServicePlayer(string _id,string _alias,Texture2D _avatar)");
		id = _id;
		alias = _alias;
		avatar=_avatar;
	}
	
	public GameServicePlayer(string _id, string _alias, string _avatarPath){
		DebugManager.Log(this,"GameServicePlayer(string _id,string _alias,string _avatarPath)");
		id = _id;
		alias = _alias;
		
		downloadAvatar(_avatarPath);
	}
	
	void downloadAvatar(string avatarPath){
		avatarDownload = new Http();
		avatarDownload.Get(avatarPath);
		avatarDownload.OnResponseReceived += downloadResponse;
	}
	
	void downloadResponse(string result){
		avatar = avatarDownload.download.texture;
	}
}
