/*
 * Drives content and config downloads in the engine host against local files and a loopback HTTP
 * server, stepping frames until each asynchronous result shows up. Dir supplies a folder under the
 * data path that acts as the server for file URLs. Until polls a condition while advancing frames,
 * and Serve starts an HttpListener whose answer for each path a test supplies. Each test sets the
 * platform, preferences or manager fields before it makes the component under test, then steps
 * frames and checks toasts, the loaded scene, cache state, callbacks or errors.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Content and config download.
public class DownloadTests : EngineTest
{
	static string Dir()
	{
		// CreateDirectory does nothing when the folder already exists, so every call returns the
		// same usable folder without any setup step.
		string d = Path.Combine(EngineHost.DataPath, "server");
		Directory.CreateDirectory(d);
		return d;
	}

	/// <summary>
	/// Polls at most 300 times, stepping one frame and sleeping 5 ms each round. On timeout it
	/// returns silently and leaves the following assert to report the failure.
	/// </summary>
	static void Until(Func<bool> done) { for (int i = 0; i < 300 && !done(); i++) { Frames(1); System.Threading.Thread.Sleep(5); } }

	[Fact]
	public void LevelPackDownloadsThenTheMapOpens()
	{
		// The platform matches the only server path the test fills in, the iOS one.
		EngineHost.Platform = RuntimePlatform.IPhonePlayer;
		string dir = Dir();
		File.WriteAllText(Path.Combine(dir, "levels.unity3d"), "bundle");
		File.WriteAllText(Path.Combine(dir, "Resources2.unity3d"), "bundle");
		// A file URI of the folder with a trailing slash, so a bundle name appended to it points
		// at a file written above, such as levels.unity3d.
		Preferences.instance.serverBundlePath_iOS = new Uri(dir).AbsoluteUri + "/";
		Preferences.instance.LevelsPackageName = "levels";
		// Resources2 is listed so that its later version bump can show that a cache load leaves
		// its existing download object in place.
		Make<AssetBundleManager>(m => { m.getServerBundlePathFromPreferences = true; m.assetBundles = new[] { new AssetBundleManager.cAssetBundle { name = "levels", version = 2 }, new AssetBundleManager.cAssetBundle { name = "Resources2", version = 1 } }; });
		NoticeTests.RegisterToast();
		// Starting offline makes the first attempt fail. The test expects exactly one "No internet
		// connection found!" toast, the info box already reading "Downloading content...", and the
		// levels bundle not done.
		EngineHost.Reachability = NetworkReachability.NotReachable;
		var d = Make<DownloadAdditionalContent>(c => { c.fSprite = c.gameObject.AddComponent<UIFilledSprite>(); c.infoBox = c.gameObject.AddComponent<UILabel>(); });
		Frames(30);
		Assert.Equal(new[] { "No internet connection found!" }, NoticeTests.Toasts());
		Assert.Equal("Downloading content...", d.infoBox.text);
		Assert.False(AssetBundleManager.instance.isDownloadDone("levels"));
		EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// After connectivity returns, downloadContent is called explicitly to retry. By the time
		// the gameMap scene loads, the fill sprite is full and the levels bundle is cached.
		d.downloadContent();
		Until(() => Application.loadedLevelName == "gameMap");
		Assert.Equal("gameMap", Application.loadedLevelName);
		Assert.Equal(1f, d.fSprite.fillAmount);
		Assert.True(AssetBundleManager.instance.isAssetBundleCached("levels"));

		bool loaded = false;
		AssetBundleManager.instance.assetBundlesDict["levels"].bundleLoadedEvent = () => loaded = true;
		var r2 = AssetBundleManager.instance.assetBundlesDict["Resources2"];
		WWW old = r2.download;
		// Raising the version to 3 before the cache loader starts, then checking with Assert.Same,
		// shows that no new WWW was created for Resources2.
		r2.version = 3;
		Make<DownloadAssetBundlesFromCache>(c => { });
		Until(() => loaded);
		Assert.NotNull(AssetBundleManager.instance.assetBundlesDict["levels"].assetBundle);
		Assert.Same(old, r2.download);
	}

	// A loopback server for one test: answers each request with the text that answer() gives for its path.
	static HttpListener Serve(Func<string, string> answer, out string url)
	{
		HttpListener l;
		// Picks a free port by binding a TcpListener to port 0 and reading the chosen port before
		// releasing it. Another process can take the port in between, so start is tried up to 21
		// times, and the filter lets the 21st failure escape.
		for (int i = 0; ; i++)
		{
			var t = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0); t.Start();
			int port = ((IPEndPoint)t.LocalEndpoint).Port; t.Stop();
			l = new HttpListener(); l.Prefixes.Add(url = "http://localhost:" + port + "/");
			try { l.Start(); break; } catch (HttpListenerException) when (i < 20) { }
		}
		// Serves until Stop ends listening. GetContext then throws, and every exception, including
		// one thrown by answer, is swallowed so the loop tests IsListening again.
		Task.Run(() => {
			while (l.IsListening)
				try
				{
					HttpListenerContext c = l.GetContext();
					string text = answer(c.Request.Url.AbsolutePath);
					// A null answer becomes a 404 with an empty body. Any other string is sent as
					// UTF-8 with the default status.
					if (text == null) c.Response.StatusCode = 404;
					byte[] b = Encoding.UTF8.GetBytes(text ?? "");
					c.Response.OutputStream.Write(b, 0, b.Length);
					c.Response.Close();
				}
				catch (Exception) { }
		});
		return l;
	}

	[Fact]
	public void PremiumCheckRefusesAnyOtherAnswer()
	{
		EngineHost.Platform = RuntimePlatform.IPhonePlayer;
		int asked = 0;
		string url;
		// The first request gets a 404 and every later one gets "free", so asked == 2 shows
		// exactly one retry after the failure.
		using (HttpListener server = Serve(p => ++asked == 1 ? null : "free", out url))
		{
			var pay = Make<AppstorePaymentManager>(a => a.url = url + "currentDay.txt");
			Frames(1);
			pay.DownloadData();
			// Steps of 0.1 s game time, up to 400 rounds, let any retry delay pass quickly.
			for (int i = 0; i < 400 && !pay.IsDone(); i++) { EngineHost.Step(1, 0.1f); System.Threading.Thread.Sleep(5); }
			server.Stop();
		}
		Assert.Equal(2, asked);
		Assert.Equal("free", AppstorePaymentManager.instance.GetResult());
		// The popup manager is created as StartPopUpBoxes before GetPaidStatus runs. With the
		// answer "free", the test expects the popup to get "common" and the account not to be
		// premium.
		var popups = new GameObject("StartPopUpBoxes").AddComponent<pririTo.ViewManager>();
		new GameObject("map").AddComponent<gameMapManager>().GetPaidStatus();
		Frames(2);
		Assert.Equal("common", popups.LastEvent);
		Assert.False(PremiumAccount.IsPremiumUser());
	}

	[Fact]
	public void AdSettingsComeFromTheShippedXmlOrTheServer()
	{
		AdTests.Register();
		var am = AdManager.instance;
		// Clearing the main provider first makes the next Assert.Same depend on LoadOfflineData
		// alone.
		am.SetMainVideoAdProvider(null);
		am.defaultData = Resources.Load("adInfo") as TextAsset;
		am.LoadOfflineData();
		Assert.Same(AdColonyManager.instance, am.MainVideoAdProvider);
		string f = Path.Combine(Dir(), "ads.xml");
		// The server copy renames the UnityAdManager entry's id to "null" and puts UnityAdManager
		// in the element that closes with </main. Loading it online must therefore switch the main
		// provider.
		File.WriteAllText(f, am.defaultData.text.Replace("<entry id=\"UnityAdManager\">", "<entry id=\"null\">").Replace(">AdColonyManager</main", ">UnityAdManager</main"));
		am.onlineDataPath = new Uri(f).AbsoluteUri;
		am.LoadOnlineData();
		Until(() => am.MainVideoAdProvider == UnityAdManager.instance);
		Assert.Same(UnityAdManager.instance, am.MainVideoAdProvider);
	}

	[Fact]
	public void HttpTakesOneRequestAtATimeAndGivesUpAfterFifteenSeconds()
	{
		var gate = new System.Threading.ManualResetEventSlim();
		var paths = new System.Collections.Generic.List<string>();
		string url;
		// Each request is logged and then held on the gate for up to 5 s, so "slow" stays in
		// flight while the client's timer runs.
		using (HttpListener server = Serve(p => { lock (paths) paths.Add(p); gate.Wait(5000); return "ok " + p; }, out url))
		{
			var http = new Http();
			string error = null, text = null;
			http.OnErrorReceived = e => error = e;
			http.OnResponseReceived = t => text = t;
			http.Get(url + "slow");
			http.Get(url + "second");
			// 44 steps of 0.3 s make 13.2 s with no error. Eight more steps bring the total to
			// 15.6 s, past 15 s, and a timeout is reported for "slow".
			EngineHost.Step(44, 0.3f);
			Assert.Null(error);
			EngineHost.Step(8, 0.3f);
			Assert.Equal("Timeout detected with request: " + url + "slow", error);
			gate.Set();
			http.Get(url + "next");
			Until(() => text != null);
			server.Stop();
			Assert.Equal("ok /next", text);
			// "/second" never reached the server: the Get queued behind the timed-out request was
			// not sent, while the later "next" was.
			lock (paths) Assert.DoesNotContain("/second", paths);
		}
	}
}
