using UnityEngine;
using Xunit;

public class BoosterTests : EngineTest
{
	static readonly string[] bought = { "BoosterChewGumBought", "BoosterCrazyPotionBought", "BoosterPowerSlamBought" };
	GameObject[] buttons = new GameObject[3];

	// The pre-level menu under globals as the level scene has it; its buttons send their buy message to it.
	globals Level(int gems, int reached = 5)
	{
		PlayerScene.Save("reachedLevel", reached, "totalGemCount", gems);
		PlayerScene.Make();
		globals g = GameObject.FindWithTag("globals").GetComponent<globals>();
		GameObject m = new GameObject("BoosterMenu"); m.SetActive(false); m.transform.parent = g.transform;
		m.AddComponent<soundManager>();
		m.AddComponent<ActivationAction>().targets = new[] { new GameObject("1"), new GameObject("2"), new GameObject("3") };
		BoosterMenu b = m.AddComponent<BoosterMenu>();
		PlayerScene.Blanks(b);
		b.boosterButtons = b.boosterButtons[..3]; b.boosterNames = b.boosterNames[..3]; b.boosterCheckMarks = b.boosterCheckMarks[..3]; b.boosterGroups = b.boosterGroups[..3];
		b.chewGumCostLabel = new GameObject().AddComponent<UILabel>(); b.crazyPotionCostLabel = new GameObject().AddComponent<UILabel>(); b.powerSlamCostLabel = new GameObject().AddComponent<UILabel>();
		b.videoButton.AddComponent<pririTo.nGuiButton>();
		for (int i = 0; i < 3; i++)
		{
			buttons[i] = b.boosterButtons[i];
			pririTo.nGuiButton n = buttons[i].AddComponent<pririTo.nGuiButton>();
			n.target = m; n.messageOnRelease = bought[i];
		}
		m.SetActive(true);
		Frames(15);
		g.BroadcastMessage("ShowBoosterMenu");
		return g;
	}
	void Click(int i)
	{
		buttons[i].SendMessage("OnPress", true); buttons[i].SendMessage("OnPress", false);
		Frames(20);
	}

	// A booster bought with gems is paid and saved, reaches globals, and the countdown then rolls the player.
	[Fact]
	public void BoughtBoosterIsPaidAndCountdownStartsTheRoll()
	{
		globals g = Level(500);
		Frames(40);
		Click(0);
		Assert.Equal(360, (int)gCodec.load("sval")["totalGemCount"]);
		Assert.True(g.balloonBoosterActivated);
		Frames(100);
		Assert.True(g.gamePause);
		Frames(40);
		Assert.False(g.gamePause);
		Assert.False(g.inputPause);
		Assert.Null(GameObject.Find("BoosterMenu"));
		Vector3 start = g.playerCtrl.transform.position;
		PlayerScene.Slide(100, 300, 500, 20);
		Assert.True(g.playerCtrl.transform.position.z > start.z + 1, "rolled to " + g.playerCtrl.transform.position);
	}

	// The video reward draws among the boosters not bought; a booster the gems don't cover is not bought.
	[Fact]
	public void VideoRewardGivesABoosterNotBought()
	{
		globals g = Level(450);
		Frames(40);
		Click(0); Click(1); Click(2);
		Assert.Equal(120, (int)gCodec.load("sval")["totalGemCount"]);
		Assert.True(g.crazyPotionBoosterActivated);
		Assert.False(g.powerSlamBoosterActivated);
		EngineHost.SetKey(KeyCode.R, true);
		Frames(1);
		Assert.True(g.powerSlamBoosterActivated);
	}

	// Below level 3 the menu is skipped: the level rolls at once.
	[Fact]
	public void EarlyLevelsRollWithoutTheMenu()
	{
		globals g = Level(500, 2);
		Frames(2);
		Assert.False(g.gamePause);
		Assert.Null(GameObject.Find("BoosterMenu"));
	}
}
