/*
 * Exercises the menu buttons. nGuiButton sends a delayed view event, a message and its executions,
 * and ignores drags and deactivation. cButton forwards functions, shows GUI actions and loads
 * levels through the empty level. cButton can also start disabled and hide an unchecked box's
 * mark. MessageDispatcher finds its targets by type, and the radio buttons keep one choice and can
 * repeat the last one.
 */
using UnityEngine;
using Xunit;
using pririTo;

// Buttons and screens.
public class ButtonTests : EngineTest
{
	/// <summary>
	/// Presses, drags by the given amount along y and releases, then waits 20 frames so any delayed
	/// release action has time to run.
	/// </summary>
	static void Tap(GameObject button, float drag = 0f)
	{
		button.SendMessage("OnPress", true);
		button.SendMessage("OnDrag", new Vector2(0f, drag));
		button.SendMessage("OnPress", false);
		Frames(20);
	}

	[Fact]
	public void PressSendsItsViewEventRunsItsActionsAndSendsItsMessage()
	{
		GameObject screen = new GameObject("Main");
		ViewManager views = screen.AddComponent<ViewManager>();
		Answers target = new GameObject("target").AddComponent<Answers>();
		GameObject go = UiScene.Child(screen, "shopButton");
		// The button stays inactive until its fields are set, so its start-up code reads the
		// test's values.
		go.SetActive(false);
		nGuiButton button = go.AddComponent<nGuiButton>();
		button.viewEvent = "shop";
		button.target = target.gameObject;
		button.messageOnRelease = "hit";
		button.executionOnRelease = go.AddComponent<CountExecution>();
		button.executionsOnRelease = new Execution[] { go.AddComponent<CountExecution>() };
		go.AddComponent<UISprite>();
		go.SetActive(true);
		Frames(10);
		go.SendMessage("OnPress", true);
		go.SendMessage("OnPress", false);
		Frames(5);
		// Five frames after release the view event has not been sent; fifteen frames later it has,
		// together with the message and one run of each execution.
		Assert.Equal("", views.LastEvent);
		Frames(15);
		Assert.Equal("shop", views.LastEvent);
		Assert.Equal(new[] { "hit shopButton (UnityEngine.GameObject)" }, target.got);
		foreach (CountExecution c in go.GetComponents<CountExecution>()) Assert.Equal(1, c.count);

		// Neither the dragged tap nor the tap while deactivated reaches the target, which still
		// holds a single message.
		Tap(go, 10f);
		button.Deactivate();
		Tap(go);
		Assert.Single(target.got);
		// Deactivating dims the sprite to alpha 0.4; after Activate, the next tap gets through
		// again.
		Assert.Equal(0.4f, go.GetComponent<UISprite>().alpha, 3);
		button.Activate();
		Tap(go);
		Assert.Equal(2, target.got.Count);
	}

	/// <summary>
	/// Builds a cButton through the shared Make helper with the given settings, then waits ten
	/// frames before the test selects it.
	/// </summary>
	static cButton Button(System.Action<cButton> set)
	{
		cButton b = Make(set);
		Frames(10);
		return b;
	}

	[Fact]
	public void CButtonSendsItsFunctionsShowsScreensAndLoadsLevels()
	{
		Answers target = new GameObject("target").AddComponent<Answers>();
		cButton send = Button(b => b.uiFunctions.Add(new forwardFuncDef { name = "answer", targets = new[] { target.gameObject }, paramInt = new[] { 3 } }));
		// OnSelect with true triggers the button, and the forwarded function reaches the target's
		// answer method with its first int parameter, 3.
		send.SendMessage("OnSelect", true);
		Frames(6);
		Assert.Equal(new[] { "answer 3" }, target.got);

		GameObject go = new GameObject("gui");
		go.SetActive(false);
		GUIManager gui = go.AddComponent<GUIManager>();
		GameObject shop = new GameObject("shop"), options = new GameObject("options");
		gui.resourcePrefix = "GUI/";
		EngineHost.RegisterResource("GUI/shopPanel", new GameObject("shopPanel"));
		// Shop turns on its object and instantiates shopPanel from the GUI/ prefix registered
		// above; Options only turns on its object.
		gui.guiActions = new[] {
			new GUIManager.GuiAction { actionName = "Shop", activateObjects = new[] { shop }, instantiateObjectsByReference = new GameObject[0], instantiateObjectsFromResource = new[] { "shopPanel" } },
			new GUIManager.GuiAction { actionName = "Options", activateObjects = new[] { options }, instantiateObjectsByReference = new GameObject[0], instantiateObjectsFromResource = new string[0] } };
		go.SetActive(true);
		Frames(1);
		gui.showGUI("Shop");
		Assert.NotNull(GameObject.Find("shopPanel(Clone)"));
		// Showing Options from a button turns off Shop's object and destroys the panel that Shop
		// instantiated.
		cButton show = Button(b => b.showGUI = "Options");
		show.SendMessage("OnSelect", true);
		Frames(6);
		Assert.True(options.activeSelf);
		Assert.False(shop.activeSelf);
		Assert.Null(GameObject.Find("shopPanel(Clone)"));

		cButton load = Button(b => b.loadLevel = "gameMap");
		load.SendMessage("OnSelect", true);
		Frames(10);
		// A level button goes through the empty level and stores its real destination under
		// loadLevel.
		Assert.Equal("emptyLevel", Application.loadedLevelName);
		Assert.Equal("gameMap", PlayerPrefs.GetString("loadLevel"));
	}

	[Fact]
	public void CButtonKeepsItsStartStateAndItsCheckMark()
	{
		Answers target = new GameObject("target").AddComponent<Answers>();
		forwardFuncDef f = new forwardFuncDef { name = "answer", targets = new[] { target.gameObject }, paramInt = new[] { 1 } };
		// With disableOnStart, the button starts dimmed to alpha 0.4 and ignores selection until
		// Activate is called.
		cButton off = Button(b => { b.disableOnStart = true; b.uiFunctions.Add(f); b.gameObject.AddComponent<UISprite>(); });
		off.SendMessage("OnSelect", true);
		Frames(6);
		Assert.Empty(target.got);
		Assert.Equal(0.4f, off.GetComponent<UISprite>().alpha, 3);
		off.Activate();
		off.SendMessage("OnSelect", true);
		Frames(6);
		Assert.Single(target.got);

		GameObject box = new GameObject("checkBox");
		UICheckbox check = box.AddComponent<UICheckbox>();
		check.checkSprite = UiScene.Child(box, "mark").AddComponent<UISprite>();
		check.isChecked = false;
		// Adding a cButton to an unchecked checkbox's object sets the check mark's alpha to 0.
		box.AddComponent<cButton>();
		Frames(1);
		Assert.Equal(0f, check.checkSprite.alpha);
	}

	[Fact]
	public void DispatcherFindsItsTargetsByTypeAndSendsTheirValues()
	{
		// Stored data that the clear action must remove; the instance is enabled so the dispatcher
		// can find it by type.
		P31Prefs.setString("AppRequestManager-Data", "{}");
		Singleton<AppRequestManager>.instance.enabled = true;
		Answers target = new GameObject("target").AddComponent<Answers>();
		target.gameObject.AddComponent<resetGame>();
		GameObject go = new GameObject("dispatcher");
		go.SetActive(false);
		MessageDispatcher d = go.AddComponent<MessageDispatcher>();
		d.mAction = new[] {
			new MessageDispatcher.MessageAction { actionName = "clear", mData = new[] {
				new MessageDispatcher.MessageData { functionName = "clearPlayerPrefs", targetByObjectType = CustomDataType.ObjectType.AppRequestManager },
				new MessageDispatcher.MessageData { functionName = "hide", targetByObjectType = CustomDataType.ObjectType.ResetGame } } },
			new MessageDispatcher.MessageAction { actionName = "send", mData = new[] { new MessageDispatcher.MessageData { functionName = "hit", target = target.gameObject, passInt = true, intValue = 4, passString = true } } } };
		go.SetActive(true);
		// clear finds its targets through their types, not through set target objects, so the
		// Answers component on the resetGame object receives hide.
		d.dispatchMessage("clear");
		Assert.False(P31Prefs.hasKey("AppRequestManager-Data"));
		Assert.Equal(new[] { "hide" }, target.got);
		d.dispatchMessage("send");
		// An unknown action name adds nothing, while send passes its int 4 to hit.
		d.dispatchMessage("none");
		Assert.Equal(new[] { "hide", "hit 4" }, target.got);
	}

	[Fact]
	public void RadioButtonsKeepOneActiveAndRepeatTheLast()
	{
		Answers target = new GameObject("target").AddComponent<Answers>();
		GameObject go = new GameObject("radio");
		go.SetActive(false);
		RadioButtonController radio = go.AddComponent<RadioButtonController>();
		radio.radioButtons = new RadioButtonController.radioButton[2];
		radio.mAction = new MessageDispatcher.MessageAction[2];
		string[] names = { "stick", "tilt" };
		for (int i = 0; i < 2; i++)
		{
			// Each button gets an object to show when on and one to show when off, plus an action
			// of the same name that sends that name to hit.
			radio.radioButtons[i] = new RadioButtonController.radioButton { name = names[i], activated = new GameObject(names[i] + "On"), deActivated = new GameObject(names[i] + "Off") };
			radio.mAction[i] = new MessageDispatcher.MessageAction { actionName = names[i], mData = new[] { new MessageDispatcher.MessageData { functionName = "hit", target = target.gameObject, passString = true, stringValue = names[i] } } };
		}
		radio.activeOnStart = "stick";
		go.SetActive(true);
		Frames(1);
		Assert.True(radio.radioButtons[0].activated.activeSelf);
		// Only click and clickLast send: both send tilt, and afterwards tilt is shown on and stick
		// off.
		radio.click("tilt");
		radio.setAct("stick");
		radio.clickLast();
		Assert.Equal(new[] { "hit tilt", "hit tilt" }, target.got);
		Assert.True(radio.radioButtons[1].activated.activeSelf);
		Assert.False(radio.radioButtons[1].deActivated.activeSelf);
		Assert.False(radio.radioButtons[0].activated.activeSelf);

		cSimpleButton simple = new GameObject("simple").AddComponent<cSimpleButton>();
		simple.target = target.gameObject;
		simple.actionOnPress = "hit";
		Frames(1);
		simple.SendMessage("OnPress", true);
		simple.SendMessage("OnPress", false);
		// cSimpleButton sends actionOnPress to its target, passing its own GameObject as the
		// argument.
		Assert.Equal("hit simple (UnityEngine.GameObject)", target.got[2]);
		Assert.Equal(3, target.got.Count);
	}
}
