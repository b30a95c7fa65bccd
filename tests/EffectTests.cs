/*
 * Checks UI motion and fade components by building minimal GameObjects, advancing fixed frame
 * counts and comparing colours, positions, scales, texture names and layers. The asserts imply
 * that each frame is 1/30 s: 15 frames of a 1 s fade give alpha 0.5, and 30 frames of a 2 s fade
 * do the same. Objects are usually created inactive, wired and then activated, so each component's
 * start-up sees its fields. Messages such as fOut, moveIt and setRenderLayer are sent with
 * SendMessage, the way other objects would trigger them.
 */
using pririTo;
using UnityEngine;
using Xunit;

// UI motion and effects.
public class EffectTests : EngineTest
{
	/// <summary>
	/// Allows 0.01 either side, because alpha and offsets build up per frame in floats.
	/// </summary>
	static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.01f, expected + 0.01f); }

	[Fact]
	public void CinematicLayerFadesInAndOut()
	{
		// Kept inactive until the sprite, colours and root are set, so the layer initialises on
		// start with everything in place.
		GameObject go = new GameObject("cinematic"); go.SetActive(false);
		UISprite black = go.AddComponent<UISprite>();
		CinematicLayer layer = go.AddComponent<CinematicLayer>();
		layer.color = new[] { Color.clear, Color.black };
		layer.initOnStart = true;
		layer.fadeDuration = 1f;
		layer.rootObject = new GameObject("root");
		layer.rootObject.SetActive(false);
		go.SetActive(true);
		Frames(1);
		CinematicLayerExecution fade = new GameObject("exec").AddComponent<CinematicLayerExecution>();
		fade.operation = CinematicLayerExecution.Operation.FadeIn;
		fade.Execute();
		// FadeIn makes the root visible at once, before any frame passes.
		Assert.True(layer.rootObject.activeSelf);
		Frames(15);
		Near(0.5f, black.color.a);
		Frames(20);
		// 35 frames exceed the 30 frames of the one-second fade, so the colour must land exactly
		// on black rather than near it.
		Assert.Equal(Color.black, black.color);
		fade.operation = CinematicLayerExecution.Operation.FadeOut;
		fade.Execute();
		// 31 frames cover the 1 s fade-out. At the end the root is deactivated again.
		Frames(31);
		Assert.Equal(Color.clear, black.color);
		Assert.False(layer.rootObject.activeSelf);
	}

	[Fact]
	public void AutoFadeAndWidgetFadeChangeAlphaOverTime()
	{
		GameObject plane = new GameObject("plane"); plane.SetActive(false);
		plane.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { color = Color.red };
		AutoFade auto = plane.AddComponent<AutoFade>();
		auto.duration = 2f;
		plane.SetActive(true);
		Frames(30);
		// 30 frames are 1 s of the 2 s duration, so alpha is halfway at 0.5.
		Near(0.5f, plane.renderer.material.color.a);
		// With a zero duration, the test expects full red to be restored immediately, without
		// stepping a frame.
		auto.fadeTo(1f, 0f);
		Assert.Equal(Color.red, plane.renderer.material.color);

		GameObject panel = new GameObject("panel");
		// The collider sits on the label's parent. Fading out is expected to disable it, and
		// fading in to enable it again.
		BoxCollider col = panel.AddComponent<BoxCollider>();
		GameObject label = new GameObject("label"); label.transform.parent = panel.transform;
		UILabel text = label.AddComponent<UILabel>();
		GameObject win = new GameObject("win"); win.transform.parent = label.transform;
		win.AddComponent<UISprite>();
		widgetFade wf = label.AddComponent<widgetFade>();
		wf.duration = 0.5f;
		Frames(1);
		label.SendMessage("fOut");
		// 16 frames are just over the 0.5 s (15 frame) duration, so the fade has finished.
		Frames(16);
		Assert.Equal(0f, text.color.a);
		Assert.True(wf.hidden);
		Assert.False(col.enabled);
		label.SendMessage("fIn");
		Frames(16);
		Assert.Equal(1f, text.color.a);
		Assert.True(col.enabled);
		wf.duration = 0f;
		label.SendMessage("fOutAndDestroy");
		Frames(2);
		// Unity's bool conversion is false for a destroyed object, so this asserts the label was
		// destroyed within two frames of a zero-length fade.
		Assert.False(label);
	}

	[Fact]
	public void TexturesMoveAndWindowsSlide()
	{
		// The frames are listed out of name order. The test expects f1 first and f2 after the 0.1
		// s delay, so the switcher orders frames by name.
		Texture2D[] frames = { new Texture2D(2, 2) { name = "f2" }, new Texture2D(2, 2) { name = "f1" }, new Texture2D(2, 2) { name = "f3" } };
		GameObject anim = new GameObject("anim"); anim.SetActive(false);
		UITexture tex = anim.AddComponent<UITexture>();
		tex.material = new Material((Shader)null);
		animTexSwitcher sw = anim.AddComponent<animTexSwitcher>();
		GameObject target = new GameObject("target");
		sw.animTex = new[] { new animTexSwitcher.animTextures { textures = frames, messageTarget = target, functionName = "hide" } };
		target.AddComponent<widgetFade>();
		sw.delayTime = 0.1f;
		anim.SetActive(true);
		Frames(1);
		Assert.Equal("f1", tex.mainTexture.name);
		Frames(4);
		Assert.Equal("f2", tex.mainTexture.name);

		GameObject water = new GameObject("water"); water.SetActive(false);
		water.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
		uvMover uv = water.AddComponent<uvMover>();
		uv.objectUV = water; uv.speedX = 0.5f; uv.speedY = -0.75f;
		water.SetActive(true);
		Frames(45);
		Vector2 off = water.renderer.sharedMaterial.mainTextureOffset;
		Near(0.75f, off.x);
		// 45 frames are 1.5 s. x = 0.5 × 1.5 = 0.75, and y = −0.75 × 1.5 = −1.125, which appears
		// as −0.125, so the offset wraps by whole units.
		Near(-0.125f, off.y);

		GameObject win = new GameObject("win"); win.SetActive(false);
		win.transform.localPosition = new Vector3(10, 0, 0);
		mmMoveWin mw = win.AddComponent<mmMoveWin>();
		mw.switchMove = true; mw.duration = 0.5f; mw.scaleAmount = Vector3.one * 2;
		win.SetActive(true);
		Frames(1);
		win.SendMessage("setPressedVal", new Vector3(0, 100, 0));
		win.SendMessage("moveIt");
		win.SendMessage("scaleIt");
		Frames(20);
		// Only the y of the pressed value is applied. The window keeps its x of 10 and ends at
		// (10, 100, 0) after 20 frames, more than the 0.5 s move.
		Assert.Equal(new Vector3(10, 100, 0), win.transform.localPosition);
		Assert.Equal(Vector3.one * 2, win.transform.localScale);
		win.SendMessage("moveIt");
		Frames(20);
		// With switchMove set, a second moveIt sends the window back to where it started.
		Assert.Equal(new Vector3(10, 0, 0), win.transform.localPosition);
	}

	[Fact]
	public void TweensAndActionsWorkOnTheirTarget()
	{
		GameObject button = new GameObject("button");
		button.transform.localPosition = new Vector3(5, 0, 0);
		GameObject actions = new GameObject("actions"); actions.SetActive(false);
		// The actions object's own position is unrelated to the button, so the asserts show that
		// the tweens and action move tweenObject and targetTransform, not their host.
		actions.transform.localPosition = new Vector3(-50, -50, 0);
		pririTo.TweenPosition tp = actions.AddComponent<pririTo.TweenPosition>();
		tp.tweenObject = button.transform; tp.operation = Enums.Operation.ADD; tp.endValue = new Vector3(0, 2, 0); tp.duration = 0.5f;
		pririTo.TweenScale ts = actions.AddComponent<pririTo.TweenScale>();
		ts.tweenObject = button.transform; ts.operation = Enums.Operation.ADD; ts.endValue = Vector3.one; ts.duration = 0.5f;
		TransformAction ta = actions.AddComponent<TransformAction>();
		ta.targetTransform = button.transform; ta.positionOffset = new Vector3(1, 0, 0);
		actions.SetActive(true);
		tp.Execute(); ts.Execute();
		Frames(20);
		// ADD adds endValue to the start value: (5, 0, 0) + (0, 2, 0) gives (5, 2, 0), and scale 1
		// + 1 gives 2.
		Assert.Equal(new Vector3(5, 2, 0), button.transform.localPosition);
		Assert.Equal(Vector3.one * 2, button.transform.localScale);
		ta.offsetPosition();
		Assert.Equal(new Vector3(6, 2, 0), button.transform.localPosition);
		ta.resetLocalPosition();
		// The reset returns the button to (5, 0, 0), its position before the tweens ran, not to
		// its position before the offset.
		Assert.Equal(new Vector3(5, 0, 0), button.transform.localPosition);

		GameObject root = new GameObject("root");
		GameObject mesh = new GameObject("mesh"); mesh.transform.parent = root.transform;
		mesh.AddComponent<MeshRenderer>();
		SetRenderLayer srl = root.AddComponent<SetRenderLayer>();
		srl.SendMessage("setRenderLayer", (LayerMask)9);
		Assert.Equal(9, root.layer);
		// This overload with MeshRendereInChildren changes the child that carries the
		// MeshRenderer, while the message form above changes the root itself.
		srl.setRenderLayer(8, SetRenderLayer.behaviour.MeshRendereInChildren);
		Assert.Equal(8, mesh.layer);
	}
}
