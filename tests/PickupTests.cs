using UnityEngine;
using Xunit;

public class PickupTests : EngineTest
{
	// A pickup as the levels place it: a sphere trigger with its fade script, tagged by kind.
	public static GameObject Item(string tag)
	{
		GameObject g = new GameObject(tag); g.tag = tag; g.SetActive(false);
		g.AddComponent<SphereCollider>(); g.AddComponent<MeshRenderer>(); g.AddComponent<fadeItem>();
		g.SetActive(true);
		return g;
	}

	// Gems, coins and a bonus coin are counted into levelGlobals, the HUD hint and the save; an apple heals.
	[Fact]
	public void GemsAndCoinsAreCounted()
	{
		playerController pc = PlayerScene.Rolling();
		globals g = GameObject.FindWithTag("globals").GetComponent<globals>();
		foreach (string t in new[] { "gemA", "gemC", "aCoin", "bG_1" }) EngineHost.SendTrigger(pc.gameObject, Item(t));
		g.levelG.health = 3; g.levelG.maxHealth = 6;
		GameObject apple = Item("apple"); apple.SetActive(false);
		instGameObject core = apple.AddComponent<instGameObject>(); core.createOnStart = false; core.gameObjectClass = new GameObject("core"); core.destroyAfterInst = true;
		apple.SetActive(true);
		EngineHost.SendTrigger(pc.gameObject, apple);
		Frames(2);
		Assert.Equal(4, g.levelG.health);
		Assert.NotNull(GameObject.Find("core(Clone)"));
		Assert.Equal(11, g.levelG.getGemCount());
		Assert.Equal("10", g.gHud.scoreHint.text);
		Assert.Equal(2, g.levelG.coinCount);
		Assert.Equal(1, pririTo.Singleton<ResourceManager>.instance.getResourceValue("coinCount"));
		Assert.Equal(1, (int)gCodec.load("sval")["5c1"]);
	}

	// Helmet and honey come as textCom hands them on; the magnet pulls layer-14 items; a speed-up boosts after its hold.
	[Fact]
	public void HelmetHoneyMagnetAndSpeedUp()
	{
		PlayerScene.Save("heartSt", 0, "magnetSt", 1);
		playerController pc = PlayerScene.Rolling();
		globals g = GameObject.FindWithTag("globals").GetComponent<globals>();
		pc.triggeredAction("addHelmet", 0);
		Assert.True(g.gamePause);
		Frames(50);
		Assert.Equal(1, pc.getHelmetStatus());
		Assert.True(pc.transform.Find("iHelmet0").gameObject.activeSelf);
		Assert.False(g.gamePause);
		pc.triggeredAction("doHoney", 0);
		Assert.True(pc.transform.Find("honeyInteractive").gameObject.activeSelf);
		GameObject gem = Item("gemA"); gem.layer = 14;
		gem.transform.position = pc.transform.position + new Vector3(0, 0, 1f);
		Frames(5);
		Assert.True((gem.transform.position - pc.transform.position).magnitude < 0.8f);
		GameObject s = Item("speedUp");
		EngineHost.SendTrigger(pc.gameObject, s);
		Frames(2);
		Assert.Equal(12, pc.getGameplayMode());
		Frames(30);
		Assert.Equal(1, pc.getGameplayMode());
		Assert.True(PlayerScene.F<bool>(pc, "speedUp"));
		Frames(300);
		Assert.False(pc.transform.Find("honeyInteractive").gameObject.activeSelf);
	}
}
