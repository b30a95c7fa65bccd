/*
 * Builds a ViewManager named "Main" while its object is inactive, then turns it on so the View and
 * GUIView components start with their children in place. The tests switch views through FSM
 * states, change GUIView text and element state through step components, and create and destroy a
 * popup view from a registered prefab. Each step component finds the manager by the name "Main",
 * so that name must match what Screen creates.
 */
using System.Collections.Generic;
using NodeCanvas.StateMachines;
using UnityEngine;
using Xunit;
using pririTo;

// Views.
public class ViewTests : EngineTest
{
	// A ViewManager "Main" with a plain view "menu" and a GUIView "options" (label "title", button "ok").
	static ViewManager Screen()
	{
		GameObject main = new GameObject("Main");
		main.SetActive(false);
		// Adds View to "menu" itself, which is the parent of the "root" child just created.
		UiScene.Child(UiScene.Child(main, "menu"), "root").transform.parent.gameObject.AddComponent<View>();
		GameObject options = UiScene.Child(main, "options");
		GameObject root = UiScene.Child(options, "root");
		UiScene.Child(root, "title").AddComponent<UILabel>().text = "Score: #";
		GameObject ok = UiScene.Child(root, "ok");
		ok.AddComponent<UISprite>();
		ok.AddComponent<nGuiButton>();
		options.AddComponent<GUIView>();
		ViewManager views = main.AddComponent<ViewManager>();
		main.SetActive(true);
		return views;
	}

	static FSMViewState State(FSM fsm, string view)
	{
		FSMViewState state = UiScene.Child(fsm.gameObject, view).AddComponent<FSMViewState>();
		state.viewId = view;
		// menu is added before options, and the test expects menu to start shown.
		fsm.states.Add(state);
		return state;
	}

	static SendViewEvent Event(string name)
	{
		SendViewEvent e = new GameObject(name).AddComponent<SendViewEvent>();
		// The manager is found by the name "Main", which matches Screen.
		e.viewManagerName = "Main";
		e.eventName = name;
		return e;
	}

	[Fact]
	public void ViewStatesShowAndHideViewsOnTheirEvents()
	{
		ViewManager views = Screen();
		FSM fsm = new GameObject("fsm").AddComponent<FSM>();
		fsm.agent = views;
		FSMViewState menu = State(fsm, "menu"), options = State(fsm, "options");
		menu.outConnections.Add(new FSMConnection { eventName = "options", targetState = options });
		options.outConnections.Add(new FSMConnection { eventName = "back", targetState = menu });
		Frames(1);
		GameObject menuRoot = views.GetView("menu").RootObject, optionsRoot = views.GetView("options").RootObject;
		Assert.True(menuRoot.activeSelf);
		Assert.False(optionsRoot.activeSelf);

		Event("options").Execute();
		Assert.Equal("options", views.LastEvent);
		Assert.False(menuRoot.activeSelf);
		Assert.True(optionsRoot.activeSelf);
		Event("back").Execute();
		// The second "back" arrives while menu is shown, and menu has no "back" transition, so the
		// views stay as they are.
		Event("back").Execute();
		Assert.True(menuRoot.activeSelf);
		Assert.False(optionsRoot.activeSelf);
	}

	[Fact]
	public void GuiViewStepsChangeWhatTheViewShows()
	{
		Screen();
		GameObject go = new GameObject("steps");
		ReplaceGuiViewText replace = go.AddComponent<ReplaceGuiViewText>();
		replace.viewManagerName = "Main";
		replace.viewName = "options";
		replace.textFieldName = "title";
		// Every "#" in "Score: #" is replaced, giving "Score: 12".
		replace.replaceParser = "#";
		replace.stringValue = "12";
		replace.Execute();
		GUIView options = (GUIView)ViewManager.GetViewManager("Main").GetView("options");
		Assert.Equal("Score: 12", options.GetText("title"));

		SetGuiViewText text = go.AddComponent<SetGuiViewText>();
		text.viewManagerName = "Main";
		text.viewName = "options";
		text.textFieldName = "title";
		// The text is looked up by category and key, and the lookup yields "Controls: tilt".
		text.textCategory = "button";
		text.textValue = "label_ctrlTilt";
		text.Execute();
		Assert.Equal("Controls: tilt", options.GetText("title"));
		// With Direct text aimed at "menu", the options title stays the same.
		text.textType = SetGuiViewText.TextType.Direct;
		text.viewName = "menu";
		text.Execute();
		Assert.Equal("Controls: tilt", options.GetText("title"));

		SetGuiViewElementState state = go.AddComponent<SetGuiViewElementState>();
		state.viewManagerName = "Main";
		state.viewName = "options";
		state.elementName = "ok";
		state.operation = SetGuiViewElementState.Operation.Deactivate;
		Frames(1);
		state.Execute();
		// The deactivated button's sprite fades to alpha 0.4, compared to 3 decimal places.
		Assert.Equal(0.4f, options.GetComponentsInChildren<UISprite>(true)[0].alpha, 3);
	}

	[Fact]
	public void DynamicViewsAreMadeOnOpenAndDestroyedOnClose()
	{
		GameObject prefab = new GameObject("popup");
		UiScene.Child(prefab, "root");
		prefab.AddComponent<View>();
		// Registered as a resource, so OpenView("popup") builds an instance under the manager.
		EngineHost.RegisterResource("popupPrefab", prefab);
		ViewManager views = Screen();
		views.dynamicViews = new List<GameObject> { prefab };
		views.OpenView("popup");
		View popup = views.GetView("popup");
		Assert.True(popup.RootObject.activeSelf);
		Assert.Equal(views.transform, popup.transform.parent);
		views.CloseViewAfter("popup", 0.5f);
		// Halfway through the 0.5 s delay the popup still exists. Ten frames later Unity's null
		// check reports it destroyed.
		Frames(10);
		Assert.True(popup != null);
		Frames(10);
		Assert.True(popup == null);
		views.OpenView("popup");
		// Reopening after the close creates a new instance.
		Assert.NotSame(popup, views.GetView("popup"));

		ViewExecution open = new GameObject("open").AddComponent<ViewExecution>();
		open.viewManagerName = "Main";
		open.viewName = "options";
		Frames(1);
		open.Execute();
		Assert.True(views.GetView("options").IsOpen);
		// The same step is switched to Close, and running it hides the view it opened.
		open.operation = ViewExecution.Operation.Close;
		open.Execute();
		Assert.False(views.GetView("options").RootObject.activeSelf);
	}
}
