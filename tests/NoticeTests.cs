/*
 * Checks how notices reach the screen. RegisterToast builds the toast widget and its list view and
 * registers both as resources. The first test shows NotificationManager filling text placeholders
 * and keeping one toast up at a time. The second checks that the mail, SMS and web-view components
 * log their texts. The third checks that ShowNotification opens a named view under a ViewManager
 * and closes it again. Toasts reads back every visible toast text, and Logs collects log messages.
 */
using System;
using System.Collections.Generic;
using pririTo;
using UnityEngine;
using Xunit;

// Notices and composers.
public class NoticeTests : EngineTest
{
	// The toast prefab as the game ships it under Resources/GUI: a ListView whose widget has a "text" label.
	internal static void RegisterToast()
	{
		// The widget stays inactive while its components are added, so they wake only once their
		// fields are set.
		var w = new GameObject("toastWidget"); w.SetActive(false);
		var label = new GameObject("text"); label.AddComponent<UILabel>(); label.transform.parent = w.transform;
		w.AddComponent<SerializeObject>(); w.AddComponent<widgetFade>().duration = 0.3f;
		EngineHost.RegisterResource("GUI/widgetNotification", w); w.SetActive(true);
		var p = new GameObject("listViewNotification"); p.SetActive(false);
		// The list view gets the registered widget through guiWidget; the list view itself is
		// registered as its own resource.
		p.AddComponent<ListView>().guiWidget = w;
		EngineHost.RegisterResource("GUI/listViewNotification", p); p.SetActive(true);
	}

	internal static List<string> Toasts()
	{
		var l = new List<string>();
		// Only labels named "text" are counted, so other labels in the scene are ignored and each
		// toast gives one string.
		foreach (UILabel u in UnityEngine.Object.FindObjectsOfType(typeof(UILabel))) if (u.name == "text") l.Add(u.text);
		return l;
	}

	static List<string> Logs()
	{
		var l = new List<string>();
		// Only the message string is kept; the type and stack trace are dropped. The returned list
		// keeps filling as later logs arrive.
		Application.RegisterLogCallback((c, s, t) => l.Add(c));
		return l;
	}

	[Fact]
	public void ToastShowsOneTextAtATimeThenGoes()
	{
		RegisterToast();
		// Clearing first stops placeholders left by other tests from reaching this text;
		// "[reward]" becomes "7" in the coin text.
		NotificationManager.textParser.Clear();
		NotificationManager.textParser.AddKeyValue("[reward]", "7");
		NotificationManager.showNotification("coinIcon", "coinAward", 2f);
		// A second request while a toast is up does not add a second text, as the assertion shows.
		NotificationManager.showNotification("coinIcon", "checkPoint", 2f);
		Assert.Equal(new[] { "Thank you!\nYour reward: 7 coins!" }, Toasts());
		Frames(100);
		// After 100 frames nothing is left, so the checkPoint request made during the first toast
		// never appears on its own.
		Assert.Empty(Toasts());
		NotificationManager.showNotification("coinIcon", "checkPoint", 2f);
		Assert.Equal(new[] { "Checkpoint reached!" }, Toasts());
	}

	[Fact]
	public void ComposersAndWebViewOpenWithTheirTexts()
	{
		var log = Logs();
		GlobalValueManager.instance.SetData("shareText", "Play with me");
		var conn = new GameObject("c").AddComponent<DataConnection>();
		// The composers read "shareText" from GlobalValueManager through this connection.
		conn.dataSource.value = GlobalValueManager.instance;
		var go = new GameObject("share"); go.SetActive(false);
		var mail = go.AddComponent<ShowMailComposer>(); mail.subject = "Hi"; mail.textSource = conn; mail.dataId = "shareText";
		var sms = go.AddComponent<ShowSmsComposer>(); sms.textSource = conn; sms.dataId = "shareText";
		var web = go.AddComponent<ShowWebView>(); web.url = "file:///help.html";
		go.SetActive(true);
		mail.Execute(); sms.Execute(); web.Execute();
		// The mail log carries the subject, the SMS log the text fetched through the connection,
		// and the web-view log the URL.
		Assert.Contains("EtceteraAndroid mail: Hi", log);
		Assert.Contains("EtceteraAndroid SMS: Play with me", log);
		Assert.Contains("EtceteraAndroid web view: file:///help.html", log);
	}

	[Fact]
	public void ShowNotificationOpensItsViewWithTheTextThenClosesIt()
	{
		// The hierarchy is Notices/toast/root/text; ShowNotification finds the manager and the
		// view by these GameObject names.
		var vm = new GameObject("Notices"); vm.SetActive(false);
		var t = new GameObject("toast"); t.transform.parent = vm.transform;
		var root = new GameObject("root"); root.transform.parent = t.transform;
		var label = new GameObject("text").AddComponent<UILabel>(); label.transform.parent = root.transform;
		var view = t.AddComponent<GUIView>();
		vm.AddComponent<ViewManager>();
		vm.SetActive(true);
		var go = new GameObject("show"); go.SetActive(false);
		var n = go.AddComponent<ShowNotification>();
		n.viewManagerName = "Notices"; n.viewName = "toast"; n.textId = "checkPoint"; n.showForSeconds = 2f;
		go.SetActive(true);
		n.Execute();
		Assert.True(view.IsOpen);
		Assert.Equal("Checkpoint reached!", label.text);
		// After 70 frames the 2-second notice is over and the view is closed.
		Frames(70);
		Assert.False(view.IsOpen);
	}
}
