// Stand-in for the Facebook Unity SDK (FB, FBResult, the delegates, Facebook.HttpMethod): no Facebook app or
// network is reached and no user logs in. Init reports ready; Login answers as a login the user did not
// complete; Graph calls and dialogs answer as the SDK does without an access token (an error with the
// Graph error body as text). All answers go to the caller's delegate.
using System.Collections.Generic;

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }
}

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public FBResult(string text, string error = null) { Text = text; Error = error; }
	public string Text { get; private set; }
	public string Error { get; private set; }
}

public static class FB
{
	static void NoSession(FacebookDelegate callback)
	{
		if (callback != null)
			callback(new FBResult("{\"error\":{\"message\":\"An active access token must be used to query information about the current user.\",\"type\":\"OAuthException\",\"code\":2500}}", "400 Bad Request"));
	}

	public static bool IsLoggedIn { get { return false; } }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void ActivateApp() { }

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		if (callback != null)
			callback(new FBResult("{\"is_logged_in\":false,\"user_id\":\"\",\"access_token\":\"\"}"));
	}

	public static void Logout() { }

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null) { NoSession(callback); }

	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null) { NoSession(callback); }

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null) { NoSession(callback); }
}
