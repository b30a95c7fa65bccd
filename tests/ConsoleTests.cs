/*
 * Tests the debug console and its diagnostics. Console switches the console preference on, then
 * builds the console with its pages. The tests open pages through GUI button presses and read the
 * labels back. An FPS readout and the DiagnosticManager are checked across a level load. A
 * loopback HTTP listener receives the debug log uploads, so the test can check what is sent and
 * when the log is cleared.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using pririTo;
using UnityEngine;
using Xunit;

// Debug console and diagnostics.
public class ConsoleTests : EngineTest
{
	static GameObject Console()
	{
		Singleton<Preferences>.instance.isGameConsoleActivated = true;
		// The console and its pages share one inactive object and start up together once it is
		// activated.
		GameObject go = new GameObject("console"); go.SetActive(false);
		go.AddComponent<GameConsole>();
		go.AddComponent<LodInfoConsole>();
		go.AddComponent<ResourceManagerConsole>();
		go.AddComponent<DebugManagerConsole>();
		go.SetActive(true);
		return go;
	}

	static void Press(string button) { EngineHost.PressButton(button); Frames(1); }

	[Fact]
	public void ConsoleOpensItsPagesWithTheirManagersValues()
	{
		PlayerPrefs.SetString("aFps", "31.5");
		GameObject rm = new GameObject("rm"); rm.SetActive(false);
		rm.AddComponent<ResourceManager>().enterResources = new[] { new ResourceManager.Resource { resourceId = "coinCount" } };
		rm.SetActive(true);
		Console();
		Frames(1);
		Assert.Contains("Open Game Console", EngineHost.GuiTexts);
		Press("Open Game Console");
		// While the console is open, cButton's static ignoreButtonActions flag is set; closing the
		// console clears it again.
		Assert.True(cButton.ignoreButtonActions);
		Frames(1);
		Assert.Contains("Lod Info", EngineHost.GuiTexts);
		Assert.Contains("Resource Manager", EngineHost.GuiTexts);
		Press("Lod Info");
		Frames(1);
		Assert.Contains("Render detail: " + lodInfo.getRenderDetail(), EngineHost.GuiTexts);
		Assert.Contains("aFps: 31.5", EngineHost.GuiTexts);
		Press("Resource Manager");
		Press("Add coins 50");
		// Adding coins updates both the manager's value and the saved sval entry.
		Assert.Equal(50, Singleton<ResourceManager>.instance.getResourceValue("coinCount"));
		Assert.Equal(50, (int)gCodec.load("sval")["coinCount"]);
		Press("Close Game Console");
		Assert.False(cButton.ignoreButtonActions);
		Frames(1);
		Assert.Contains("Open Game Console", EngineHost.GuiTexts);
	}

	[Fact]
	public void ConsoleOffInPreferencesRemovesItself()
	{
		GameObject go = Console();
		Singleton<Preferences>.instance.isGameConsoleActivated = false;
		Frames(2);
		// Switching the preference off destroys the console object within two frames, and its open
		// button is no longer drawn.
		Assert.False(go);
		Assert.DoesNotContain("Open Game Console", EngineHost.GuiTexts);
	}

	[Fact]
	public void FpsAndDiagnosticsStayAcrossLevels()
	{
		Singleton<Preferences>.instance.showFps = true;
		new GameObject("fps").AddComponent<FPS>();
		new GameObject("diag").AddComponent<DiagnosticManager>();
		string logged = "";
		Application.RegisterLogCallback((m, st, t) => logged += m);
		DiagnosticManager.startWatch("load", true);
		Application.LoadLevel("gameMap");
		DiagnosticManager.stopWatch("load");
		DiagnosticManager.debugTime("load");
		EngineHost.Step(1, 0.05f);
		// One step of 0.05 seconds gives an FPS readout of 20, and the DiagnosticManager survives
		// the level load.
		Assert.Contains("FPS: 20", EngineHost.GuiTexts);
		Assert.NotNull(Object.FindObjectOfType(typeof(DiagnosticManager)));
		Assert.StartsWith("DiagnosticManager: load - ms: ", logged);
	}

	// A loopback server standing for the debug upload page; it answers with the status the test sets.
	static int status;
	static string Serve(HttpListener http, List<string> posts)
	{
		// Picks a port from 18000 to 19999 on loopback. A background task URL-decodes each request
		// body into posts under a lock and answers with the current status. Disposing the listener
		// ends the loop through the exceptions it catches.
		int port = 18000 + new System.Random().Next(2000);
		http.Prefixes.Add("http://127.0.0.1:" + port + "/");
		http.Start();
		Task.Run(() =>
		{
			try
			{
				while (true)
				{
					HttpListenerContext c = http.GetContext();
					lock (posts) posts.Add(WebUtility.UrlDecode(new StreamReader(c.Request.InputStream).ReadToEnd()));
					c.Response.StatusCode = status;
					c.Response.Close();
				}
			}
			catch (HttpListenerException) { }
			catch (System.ObjectDisposedException) { }
		});
		return "http://127.0.0.1:" + port + "/";
	}

	static void Wait(List<string> posts, int n)
	{
		// Polls up to 300 times, one frame and 10 ms each, until n posts have arrived, then waits
		// three more frames so the response is handled.
		for (int i = 0; i < 300 && posts.Count < n; i++) { Frames(1); System.Threading.Thread.Sleep(10); }
		Frames(3);
	}

	[Fact]
	public void DebugManagerUploadsTheCollectedLogAndKeepsItOnFailure()
	{
		List<string> posts = new List<string>();
		using (HttpListener http = new HttpListener())
		{
			DebugManager dm = NodeCanvasTaskTests.DebugOn();
			dm.htmlDebugLink = Serve(http, posts);
			dm.onlineProjectId = 7;
			Console();
			DebugManager.Log(this, "level started");
			Frames(1);
			Press("Open Game Console");
			Press("Debug Manager Data");
			status = 500;
			// After a 500 answer the log is kept: the upload triggered by the logged error still
			// carries "level started". After a 200 answer the next upload no longer does.
			Press("Post Debug");
			Wait(posts, 1);
			Assert.Contains("project=7", posts[0]);
			Assert.Contains("level started", posts[0]);
			status = 200;
			dm.uploadOnUnityError = true;
			Debug.LogError("boom");
			Wait(posts, 2);
			Assert.Contains("level started", posts[1]);
			Assert.Contains("boom", posts[1]);
			Press("Post Debug");
			Wait(posts, 3);
			Assert.DoesNotContain("level started", posts[2]);
			Press("Close Game Console");
		}
	}
}
