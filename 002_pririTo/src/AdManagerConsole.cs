/*
 * Debug page for ad playback: it registers as "Ad Manager" with the GameConsole and draws two rows
 * of buttons. The first row calls each provider manager's ShowVideoAd with the placement
 * "gamemap", and the second shows an interstitial directly through the Chartboost SDK.
 */
using UnityEngine;
using pririTo;

[RequireComponent(typeof(GameConsole))]
public class AdManagerConsole : BaseConsole
{
    void Awake()
    {
        RegisterConsole("Ad Manager", this);
    }

    public override void RenderConsole()
    {
        GUILayout.Label("Ad Manager");
        GUILayout.Space(20); // Apply spacing

		
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Show Unity VidAd",GameConsole.guiStyle,GameConsole.buttonStyle))
		{
            Singleton<UnityAdManager>.instance.ShowVideoAd("gamemap");
		}
		
		if (GUILayout.Button("Show AdColony VidAd",GameConsole.guiStyle,GameConsole.buttonStyle))
		{
            Singleton<AdColonyManager>.instance.ShowVideoAd("gamemap");
		}
		
		if (GUILayout.Button("Show Chartboost VidAd",GameConsole.guiStyle,GameConsole.buttonStyle))
		{
            Singleton<ChartboostManager>.instance.ShowVideoAd("gamemap");
		}

        if (GUILayout.Button("Has Chartboost VidAd",GameConsole.guiStyle,GameConsole.buttonStyle))
		{
            // Only logs the result of the availability check; no ad is shown.
            bool val = Singleton<ChartboostManager>.instance.HasVideoAdTest("gamemap");
            Debug.Log("HasVideoAd: " + val);
		}
		
		if (GUILayout.Button("Log Main Provider",GameConsole.guiStyle,GameConsole.buttonStyle))
		{
			// Logs which provider the ad manager currently treats as its main video source.
			string val = Singleton<AdManager>.instance.MainVideoAdProvider.ToString();
            Debug.Log("MainVideoAdProvider: " + val);
		}
		
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
		GUILayout.Space(20); // Apply spacing
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button("Show Chartboost Ad MM",GameConsole.guiStyle,GameConsole.buttonStyle))
		{
			// Calls the SDK's static method with the main-menu location instead of going through a
			// manager singleton.
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.MainMenu);
		}

		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
    }
}
