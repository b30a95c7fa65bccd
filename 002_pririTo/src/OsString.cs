/*
 * Returns the string set for the running platform. The iOS, Android and Windows Phone players each
 * get their own field, and every other platform, including the editor, gets editor_string.
 */
using UnityEngine;

public class OsString : MonoBehaviour 
{
	
	public string editor_string = null;
	public string ios_string = null;
	public string android_string = null;
	public string wphone_string = null;
	
	
	public string GetString()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return ios_string;	
		}else
		if (Application.platform == RuntimePlatform.Android)
		{
			return android_string;	
		}
		else
		if (Application.platform == RuntimePlatform.WP8Player)
		{
			return wphone_string;	
		}
		else
		{
			return editor_string;
		}
	}
}
