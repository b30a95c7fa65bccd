/*
 * Debug page registered as "Level Console", with buttons that set named timers, reload or finish
 * the level, and clear the stored performance-test flag.
 */
using UnityEngine;
using pririTo;

[RequireComponent(typeof(GameConsole))]
public class LevelConsole : BaseConsole
{
    private static string levelIndex;

    void Awake()
    {
        RegisterConsole("Level Console", this);
    }

    public override void RenderConsole()
    {
        GUILayout.Label("Level Console");
        GUILayout.Space(20); // Apply spacing


		if (GUILayout.Button("Finish MegaOffer Timer", GameConsole.guiStyle, GameConsole.buttonStyle))
        {
			// Sets this timer to 60 * 60 = 3600; the offer timer below gets 60 * 17 = 1020.
			TimerManager.setTime("megaOfferTimer",60*60);
        }
		
		if (GUILayout.Button("Finish Offer Timer", GameConsole.guiStyle, GameConsole.buttonStyle))
        {
			TimerManager.setTime("offerTimer",60*17);
        }

        if (GUILayout.Button("Reload Level", GameConsole.guiStyle, GameConsole.buttonStyle))
		{
			Singleton<cGlobals>.instance.reloadLevel();
		}


        if (GUILayout.Button("Finish Level", GameConsole.guiStyle, GameConsole.buttonStyle))
        {
            // Finishing works by sending a message to the object tagged "globals"; when no such
            // object is found, nothing happens.
            GameObject go = GameObject.FindWithTag("globals");
            if (go != null)
            {
                go.SendMessage("finishLevel_Console");
            }
        }

        if (GUILayout.Button("Reset Perf Test", GameConsole.guiStyle, GameConsole.buttonStyle))
        {
            // Deletes the key and saves PlayerPrefs, so the flag is gone on the next launch.
            PlayerPrefs.DeleteKey("isPerformanceTestDone");
            PlayerPrefs.Save();
        }
    }
}
