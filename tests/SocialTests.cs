/*
 * Exercises the Facebook layer against a fake Graph. FB.testGraph answers each query with the
 * first dictionary entry whose key is a prefix of it, or with an empty data list. SignIn fills
 * that dictionary with granted permissions, the user "me1" and the friend "f1", starts
 * SocialNetworkingInterface and returns the dictionary, so a test can add or change answers that
 * later queries will see. Friend builds user JSON whose picture URL points to a small file made by
 * Pic. The constructor and Dispose both clear the fake user, the graph and the login.
 */
using System;
using System.Collections.Generic;
using System.IO;
using pririTo;
using UnityEngine;
using Xunit;

// Facebook login and friends; requests, gifts, invites, feed.
public class SocialTests : EngineTest, IDisposable
{
	static string Pic(string name, int w)
	{
		string f = Path.Combine(EngineHost.DataPath, name + ".png");
		var b = new byte[24];
		// The file holds the PNG signature and the IHDR chunk header. Bytes 19 and 23 are the low
		// bytes of the big-endian width and height, so w must be at most 255.
		new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(b, 0);
		b[19] = (byte)w; b[23] = (byte)w;
		File.WriteAllBytes(f, b);
		return new Uri(f).AbsoluteUri;
	}

	/// <summary>
	/// Ids and names go into the JSON unescaped, and every friend's picture is 50 pixels wide, the
	/// width the tests assert.
	/// </summary>
	static string Friend(string id, string name) { return "{\"id\":\"" + id + "\",\"name\":\"" + name + "\",\"first_name\":\"" + name + "\",\"last_name\":\"X\",\"picture\":{\"data\":{\"url\":\"" + Pic(id, 50) + "\"}}}"; }

	// The Facebook user as the Graph answers for them: "me1" with friend "f1"; other queries give what the test adds.
	internal static Dictionary<string, string> SignIn()
	{
		var graph = new Dictionary<string, string> {
			{ "me/permissions", "{\"data\":[{\"permission\":\"public_profile\",\"status\":\"granted\"},{\"permission\":\"user_friends\",\"status\":\"granted\"}]}" },
			{ "/me?", Friend("me1", "Me") }, { "me/friends", "{\"data\":[" + Friend("f1", "Ann") + "]}" } };
		FB.testUserId = "me1";
		// The lambda captures the dictionary itself, so entries added after SignIn returns are
		// answered too.
		FB.testGraph = q => { foreach (var kv in graph) if (q.StartsWith(kv.Key)) return kv.Value; return "{\"data\":[]}"; };
		var go = new GameObject("SocialNetworkingInterface"); go.SetActive(false);
		go.AddComponent<SocialNetworkingInterface>().permissions = new[] { "public_profile", "user_friends" };
		go.SetActive(true);
		ChFbInterface.instance.Init();
		return graph;
	}

	/// <summary>
	/// xUnit builds a new instance for each test and calls Dispose after it, so the FB state is
	/// cleared on both sides of every test.
	/// </summary>
	public SocialTests() { Dispose(); }
	public void Dispose() { FB.testUserId = null; FB.testGraph = null; FB.Logout(); }

	[Fact]
	public void LoginButtonSignsInAndLoadsFriendsWithPictures()
	{
		SignIn();
		var go = new GameObject("friendsButton"); go.SetActive(false);
		var b = go.AddComponent<FriendsButtonGameMap>();
		b.LoginButton = new GameObject("login"); b.FriendsButton = new GameObject("friends");
		go.SetActive(true);
		Frames(1);
		Assert.True(b.LoginButton.activeSelf);
		// Login through SendMessage plus three frames must hide the login button, show friends and
		// load Ann with a 50-pixel picture. After Logout the friend must be gone.
		go.SendMessage("login");
		Frames(3);
		Assert.False(b.LoginButton.activeSelf);
		Assert.True(b.FriendsButton.activeSelf);
		Assert.Equal("Ann", FacebookFriends.instance.getUserNameByUid("f1"));
		Assert.Equal("me1", FacebookFriends.instance.getMeUid());
		Assert.Equal(50, FacebookFriends.instance.getUserPic("f1").width);
		Assert.True(SocialNetworkingInterface.instance.isFacebookUseable());
		SocialNetworkingInterface.instance.Logout();
		Assert.False(SocialNetworkingInterface.instance.isFacebookActivatedByUser());
		Assert.False(FacebookFriends.instance.userExist("f1"));
	}

	static void LogIn()
	{
		SocialNetworkingInterface.instance.LoginAndActivate();
		// Waits three frames, the same count the button login test uses.
		Frames(3);
	}

	[Fact]
	public void RequestsArePolledOnTheMapAndGiftsSent()
	{
		var graph = SignIn();
		// The request id "r1_me1" is later stored as "r1" in the semicolon-separated record
		// checked below.
		graph["me?fields=apprequests"] = "{\"apprequests\":{\"data\":[{\"id\":\"r1_me1\",\"from\":{\"id\":\"f1\",\"name\":\"Ann\"},\"data\":\"a_kit\"}]}}";
		var asked = new List<string>();
		graph["dialog/apprequests"] = "{\"request\":\"r2\",\"to\":[\"f1\"]}";
		// This replacement also records every query, so the dialog calls can be checked by their
		// text.
		FB.testGraph = q => { asked.Add(q); foreach (var kv in graph) if (q.StartsWith(kv.Key)) return kv.Value; return "{\"data\":[]}"; };
		var timers = new GameObject("RequestTimers"); timers.SetActive(false);
		// startTime is set while the object is inactive, so it is in place before Awake.
		timers.AddComponent<RequestTimers>().startTime = 3600f;
		timers.SetActive(true);
		new GameObject("special").AddComponent<SpecialCode>().AskFriendsForLife();
		// The ask for a life goes out with data a_kit and an empty recipient list.
		Assert.Contains("dialog/apprequests?data=a_kit&to=", asked);
		Application.LoadLevel("gameMap");
		AppRequestManager.instance.Reload();
		Assert.Equal(1, ChFbInterface.instance.getNewRequestCount());
		Assert.Equal("r1;f1;Ann;N;a_kit;0", PlayerPrefs.GetString("AppRequestManager-Data"));
		// Gifting f1 sends a g_kit request to f1 and must leave the "f1gkit" timer unfinished.
		ChFbInterface.instance.userClickedForGiftMedikit("f1");
		Assert.Contains("dialog/apprequests?data=g_kit&to=f1", asked);
		Assert.False(RequestTimers.instance.hasTimerFinished("f1gkit"));
	}

	[Fact]
	public void InvitedFriendsWhoJoinArePaidAndShown()
	{
		var graph = SignIn();
		graph["me/friends"] = "{\"data\":[" + Friend("n1", "Nia") + "," + Friend("n2", "Ned") + "," + Friend("n3", "Noa") + "]}";
		// n1 is repeated and n4 is not among the friends. The counts 1 and 2 fit n4 alone and the
		// two distinct ids n1 and n2.
		graph["dialog/apprequests"] = "{\"request\":\"r3\",\"to\":[\"n4\",\"n1\",\"n2\",\"n1\"]}";
		graph["n1?"] = "{\"name\":\"Nia\"}"; graph["n2?"] = "{\"name\":\"Ned\"}"; graph["n3?"] = "{\"name\":\"Noa\"}"; graph["n4?"] = "{\"name\":\"Max\"}";
		LogIn();
		ChFbInterface.instance.fbFriendsBoxClickInvite();
		Assert.Equal(1, ChFriendInvite.instance.getInvitedFriendsCount());
		Assert.Equal(2, ChFriendInvite.instance.getSuccessfullyInvitedFriendsCount());
		Assert.False(PremiumAccount.IsPremiumUser());
		// Inviting n3, the third friend in the list, turns premium on.
		graph["dialog/apprequests"] = "{\"request\":\"r4\",\"to\":[\"n3\"]}";
		ChFbInterface.instance.fbFriendsBoxClickInvite();
		Assert.True(PremiumAccount.IsPremiumUser());
		var slot = new GameObject("invite1").AddComponent<GridViewFbUserPic>();
		slot.tex = slot.gameObject.AddComponent<UITexture>();
		// Index 0 of the successfully invited list must get the 50-pixel picture made by Pic.
		slot.SendMessage("setUserPic", ChFriendInvite.instance.getSuccessfullyInvitedUidByIndex(0));
		Assert.Equal(50, slot.tex.mainTexture.width);
		var view = new GameObject("newFriends"); view.SetActive(false);
		var nf = view.AddComponent<NewFriendsView>();
		nf.container = new GameObject("grid").AddComponent<UIGrid>();
		nf.friends = new UnseenFriendFoto[3];
		// Each of the three slots gets its own label and texture.
		for (int i = 0; i < 3; i++) { nf.friends[i] = new GameObject("f" + i).AddComponent<UnseenFriendFoto>(); nf.friends[i].name = nf.friends[i].gameObject.AddComponent<UILabel>(); nf.friends[i].pic = nf.friends[i].gameObject.AddComponent<UITexture>(); }
		view.SetActive(true);
		Frames(1);
		Assert.Equal(new[] { "Nia", "Ned", "Noa" }, Array.ConvertAll(nf.friends, f => f.name.text));
		// All three new friends must show by name, with the grid at x -200.
		Assert.Equal(-200f, nf.container.transform.localPosition.x);
	}

	[Fact]
	public void FeedPostAsksForPublishingFirst()
	{
		var graph = SignIn();
		var posted = new List<string>();
		Messenger.AddListener<string>(EventName.Facebook.FeedPostSucceeded, posted.Add);
		var go = new GameObject("FeedPostManager"); go.SetActive(false);
		go.AddComponent<FeedPostManager>().feedPosts = new[] { new FeedPost { identifier = "level5", linkURL = "file:///game" } };
		go.SetActive(true);
		ChFeedManager.instance.SetPostLevel(5);
		LogIn();
		// publish_actions is granted only after login, and the feed dialog answer is added at the
		// same time.
		graph["me/permissions"] = graph["me/permissions"].Replace("]", ",{\"permission\":\"publish_actions\",\"status\":\"granted\"}]");
		graph["dialog/feed?link=file:///game"] = "{\"id\":\"me1_77\"}";
		// FeedPost returns false here, yet the success event must fire once for "level5", and
		// level 5 can no longer post.
		Assert.False(FeedPostManager.instance.FeedPost(true, "level5", null));
		Assert.Equal(new[] { "level5" }, posted);
		Assert.False(ChFeedManager.instance.CanPostInLevel(5));
	}

	[Fact]
	public void FriendsProgressOnALevelShowsOnTheMapAndInTheList()
	{
		var graph = SignIn();
		// The friend's object carries level "3" among the keys listed in fbDataKeys.
		graph["me1/objects/"] = "{\"data\":[{\"id\":\"o1\",\"updated_time\":\"2026-12-01T10:00:00+0000\",\"data\":{\"count\":\"120\",\"level\":\"3\",\"totalscore\":\"900\",\"premiumuser\":\"false\"}}]}";
		SocialNetworkingInterface.instance.fbDataKeys = new[] { "count", "level", "totalscore", "premiumuser" };
		SocialNetworkingInterface.instance.getObjectPostTime = true;
		FacebookFriends.instance.getUserOwnedObjects = true;
		var av = new GameObject("avatar"); av.SetActive(false);
		var pic = new GameObject("fbFriend"); pic.AddComponent<UITexture>(); pic.transform.parent = av.transform;
		av.AddComponent<fbFriendPic>();
		av.AddComponent<ActivationAction>().targets = new[] { new GameObject("plain"), new GameObject("premium") };
		// The avatar is registered while inactive, holding its child texture and activation
		// targets, and is then activated.
		EngineHost.RegisterResource("GUI/fbFriend", av); av.SetActive(true);
		new GameObject("pics").tag = "fbFriendsPicsParent";
		var marker = new GameObject("2").AddComponent<FriendsLevelProgress>();
		var other = new GameObject("3").AddComponent<FriendsLevelProgress>();
		LogIn();
		// After sort, only the marker named "2" holds a picture, one with a 50-pixel texture, and
		// the marker named "3" holds none.
		CHFriendsLevelData.instance.sort();
		Assert.Empty(other.picObjects);
		Assert.Equal(50, Assert.Single(marker.picObjects).GetComponentInChildren<UITexture>().mainTexture.width);
		var row = new GameObject("row"); row.SetActive(false);
		var uid = new GameObject("uid"); uid.transform.parent = row.transform;
		var t = uid.AddComponent<GridViewDeactButtonRequestTimer>();
		t.button = new GameObject("b").AddComponent<cButton>(); t.button.transform.parent = row.transform;
		t.medikit = new GameObject("kit"); t.medikit.transform.parent = row.transform;
		EngineHost.RegisterResource("GUI/friendRow", row); row.SetActive(true);
		// maxPerLine of 1 puts one element on each line of the list grid.
		var g = new GameObject("grid"); g.SetActive(false); g.AddComponent<UIGrid>().maxPerLine = 1; g.AddComponent<ExtendedTransformationInfo>();
		EngineHost.RegisterResource("GUI/friendGrid", g); g.SetActive(true);
		var go = new GameObject("friendsProgressGridView"); go.SetActive(false);
		var grid = go.AddComponent<GridView>(); grid.gridPath = "GUI/friendGrid"; grid.elementPath = "GUI/friendRow"; grid.contentParent = go;
		go.SetActive(true);
		ObjectManager.addObject("friendsProgressGridView", go);
		// After showList(3) and 20 frames there must be exactly one row, with its medikit hidden.
		ChFbInterface.instance.showList(3);
		Frames(20);
		var rows = (GridViewDeactButtonRequestTimer[])UnityEngine.Object.FindObjectsOfType(typeof(GridViewDeactButtonRequestTimer));
		Assert.False(Assert.Single(rows).medikit.activeSelf);
	}
}
