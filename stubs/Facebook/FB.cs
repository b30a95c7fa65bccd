// Stand-in for the Facebook Unity SDK (FB, FBResult, the delegates, Facebook.HttpMethod): no Facebook app or
// network is reached and no user logs in. Init reports ready; Login answers as a login the user did not
// complete; Graph calls and dialogs answer as the SDK does without an access token (an error with the
// Graph error body as text). All answers go to the caller's delegate. A test signs a user in by setting
// FB.testUserId (Login then answers logged in) and answers Graph calls and dialogs ("dialog/apprequests",
// "dialog/feed") with its own FB.testGraph; a null answer is the answer without a session.
using System;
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
	public static string testUserId;
	public static Func<string, string> testGraph;
	static bool loggedIn;

	static void NoSession(FacebookDelegate callback, string query = null)
	{
		string answer = IsLoggedIn && testGraph != null && query != null ? testGraph(query) : null;
		if (answer != null && callback != null)
			callback(new FBResult(answer));
		else if (callback != null)
			callback(new FBResult("{\"error\":{\"message\":\"An active access token must be used to query information about the current user.\",\"type\":\"OAuthException\",\"code\":2500}}", "400 Bad Request"));
	}

	public static bool IsLoggedIn { get { return loggedIn && testUserId != null; } }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void ActivateApp() { }

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		loggedIn = testUserId != null;
		if (callback != null)
			callback(new FBResult("{\"is_logged_in\":" + (loggedIn ? "true" : "false") + ",\"user_id\":\"" + testUserId + "\",\"access_token\":\"\"}"));
	}

	public static void Logout() { loggedIn = false; }

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null) { NoSession(callback, query + (formData != null && formData.ContainsKey("q") ? "?q=" + formData["q"] : "")); }

	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null) { NoSession(callback, "dialog/apprequests?data=" + data + "&to=" + (to == null ? "" : string.Join(",", to))); }

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null) { NoSession(callback, "dialog/feed?link=" + link); }
}
