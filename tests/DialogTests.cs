/*
 * Provides shared scene helpers and the dialog tests. Answers records each message it receives as
 * text. UiScene builds named child hierarchies, resource managers and the box prefabs that
 * dBoxManager instantiates. It also presses a box's buttons between timed steps. Boxes must run
 * before any box is made, because it registers the prefabs and resets the close listener. The
 * tests cover ask and hint boxes answering their caller, and the back key opening a single quit
 * box or an Android quit alert.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using pririTo;
using UnityEngine;
using Xunit;

// Keeps what a dialog sends back to its caller and what a screen is told.
public class Answers : MonoBehaviour
{
	public List<string> got = new List<string>();
	/// <summary>
	/// Records the first int parameter of the forwarded function, so 1 stands for yes and 0 for no
	/// or ok.
	/// </summary>
	void answer(forwardFuncDef f) { got.Add("answer " + f.paramInt[0]); }
	void hide() { got.Add("hide"); }
	void show() { got.Add("show"); }
	/// <summary>
	/// Any argument is formatted with its ToString, so a GameObject shows as its name followed by
	/// its type in brackets.
	/// </summary>
	void hit(object o) { got.Add("hit " + o); }
}

// Scene pieces that the menu, dialog and button tests share, built as the scenes and prefabs hold them.
static class UiScene
{
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		// With a null parent the object stays at the scene root.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	public static void Resources(params string[] ids)
	{
		GameObject go = new GameObject("ResourceManager");
		// The manager stays inactive until its resource list is set, so its start-up code reads
		// the list.
		go.SetActive(false);
		var res = new List<ResourceManager.Resource>();
		foreach (string id in ids) res.Add(new ResourceManager.Resource { resourceId = id });
		go.AddComponent<ResourceManager>().enterResources = res.ToArray();
		go.SetActive(true);
	}

	static cButton Button(GameObject parent, string name, int id, string result)
	{
		cButton b = Child(parent, name).AddComponent<cButton>();
		b.btnID = id;
		b.dialogBoxResult = result;
		return b;
	}

	// The prefab GUI/<type> that dBoxManager instantiates: btn_mode_1 holds "ok", btn_mode_2 "yes" and "no";
	// the quit box's own buttons answer "accept" and "cancel".
	public static void BoxPrefab(string type)
	{
		GameObject root = new GameObject(type);
		root.AddComponent<UIRoot>();
		GameObject panel = Child(Child(Child(root, "Camera"), "Anchor"), "Panel");
		Child(panel, "Label_headline").AddComponent<UILabel>();
		Child(panel, "Label_txt").AddComponent<UILabel>();
		Child(panel, "bg").transform.localScale = new Vector3(400f, 300f, 1f);
		Child(panel, "img").AddComponent<UITexture>();
		Button(Child(panel, "btn_mode_1"), "ok", 0, "");
		GameObject two = Child(panel, "btn_mode_2");
		Button(two, "yes", 1, "");
		Button(two, "no", 0, "");
		if (type == "quitBox") { Button(panel, "accept", 0, "accept"); Button(panel, "cancel", 0, "cancel"); }
		EngineHost.RegisterResource("GUI/" + type, root);
	}

	// The game keeps dBoxManager's close listener for the whole run; each test starts with an empty Messenger.
	public static dBoxCreate Boxes()
	{
		// Forces dBoxManager's static constructor to run first, so nothing it sets up can come
		// after the remove and add that follow.
		RuntimeHelpers.RunClassConstructor(typeof(dBoxManager).TypeHandle);
		Messenger.RemoveListener<GameObject>(EventName.dBoxManager.DestroyDialogBox, dBoxManager.destroyDialogBox);
		Messenger.AddListener<GameObject>(EventName.dBoxManager.DestroyDialogBox, dBoxManager.destroyDialogBox);
		BoxPrefab("stdBox");
		BoxPrefab("quitBox");
		return new GameObject("dBoxCreate").AddComponent<dBoxCreate>();
	}

	// NGUI selects a pressed button; the box's buttons wait out their start pause and action delay.
	public static void Press(GameObject box, string button)
	{
		EngineHost.Step(10, 1f / 30f);
		// Also searches inactive children, because a box's button rows may be switched off.
		foreach (cButton b in box.GetComponentsInChildren<cButton>(true))
			if (b.name == button) b.SendMessage("OnSelect", true);
		EngineHost.Step(10, 1f / 30f);
	}
}

// Dialog boxes.
public class DialogTests : EngineTest
{
	[Fact]
	public void AskBoxShowsItsTextAndSendsTheAnswerToTheCaller()
	{
		dBoxCreate boxes = UiScene.Boxes();
		Answers host = new GameObject("host").AddComponent<Answers>();
		// askBox fills the headline from askForReset and hides the one-button row; pressing yes
		// answers 1 and destroys the box.
		GameObject box = boxes.askBox("answer", host.gameObject, "", "askForReset", 1f);
		Assert.Equal("Are you sure, you want\nto reset the whole game?", box.transform.Find("Camera/Anchor/Panel/Label_headline").GetComponent<UILabel>().text);
		Assert.False(box.transform.Find("Camera/Anchor/Panel/btn_mode_1").gameObject.activeSelf);
		UiScene.Press(box, "yes");
		Assert.Equal(new[] { "answer 1" }, host.got);
		Assert.True(box == null);

		// hintBox answers 0 when ok is pressed.
		box = boxes.hintBox("answer", host.gameObject, "", "askForReset", 1f);
		UiScene.Press(box, "ok");
		Assert.Equal(new[] { "answer 1", "answer 0" }, host.got);
	}

	[Fact]
	public void BackKeyOpensOneQuitBoxWhoseAnswerQuitsOrCancels()
	{
		UiScene.Boxes();
		new GameObject("AndroidQuit").AddComponent<AndroidQuit>();
		EngineHost.SetKey(KeyCode.Escape, true);
		// Holding Escape for three frames and then pressing it again still leaves a single UIRoot,
		// so only one quit box exists.
		Frames(3);
		EngineHost.SetKey(KeyCode.Escape, false);
		EngineHost.SetKey(KeyCode.Escape, true);
		Frames(1);
		GameObject box = GameObject.Find("quitBox(Clone)");
		Assert.Single(Object.FindObjectsOfType(typeof(UIRoot)));
		// Pressing cancel closes the box without asking the application to quit.
		UiScene.Press(box, "cancel");
		Assert.True(box == null);
		Assert.False(EngineHost.QuitRequested);

		EngineHost.SetKey(KeyCode.Escape, false);
		EngineHost.SetKey(KeyCode.Escape, true);
		Frames(1);
		UiScene.Press(GameObject.Find("quitBox(Clone)"), "accept");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void HeldBackKeyAsksOnceToQuitTheGameAndOnlyYesQuits()
	{
		int alerts = 0;
		Application.RegisterLogCallback((text, stack, type) => { if (text.StartsWith("EtceteraAndroid alert: Quit")) alerts++; });
		GameGlobals globals = GameGlobals.instance;
		// With testButtonPressed set to 2, holding Escape logs one quit alert and neither pauses
		// nor quits the game; with 1, the next press quits.
		Prime31.EtceteraAndroid.testButtonPressed = 2;
		EngineHost.SetKey(KeyCode.Escape, true);
		Frames(3);
		Assert.Equal(1, alerts);
		Assert.False(globals.isMasterGamePause());
		Assert.False(EngineHost.QuitRequested);

		Prime31.EtceteraAndroid.testButtonPressed = 1;
		EngineHost.SetKey(KeyCode.Escape, false);
		EngineHost.SetKey(KeyCode.Escape, true);
		Frames(1);
		Assert.True(EngineHost.QuitRequested);
	}
}
