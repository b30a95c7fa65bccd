using UnityEngine;
using pririTo;

public class DownloadAssetBundlesFromCache : MonoBehaviour
{
    /// <summary>
    /// The Android override must come before DownloadFromCache so the levels package is read from
    /// the main OBB file. The cache download runs on every platform.
    /// </summary>
    void Awake()
    {
    	if(Application.platform == RuntimePlatform.Android)
		{
			string expPath = GooglePlayDownloader.GetExpansionFilePath();
			if (expPath == null)
			{
				Debug.Log("Awake External storage is not available!");
			}
			else
			{
				string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);

				Debug.Log("Awake mainPath: " + mainPath);

				if(mainPath.notNullOrEmpty())
				{
					string uri = "file://" + mainPath;

					Debug.Log("Awake uri: " + uri);

        			Singleton<AssetBundleManager>.instance.OverrideBundlePath(Singleton<Preferences>.instance.LevelsPackageName, uri);
				}
			}
		}

        //setup manager with cache
        Singleton<AssetBundleManager>.instance.DownloadFromCache();
    }
}
