/*
 * Fetches the level asset bundle, and on iOS an extra "Resources2" bundle, before the game map
 * opens, driving a progress sprite and an info label. Start calls tryDownload, which branches by
 * platform. On Android it waits for the expansion OBB file, requesting it if absent, then points
 * the levels bundle at that local file. On iOS it checks connectivity and disk space first. Both
 * paths end in downloadContent, which starts only uncached bundles and then the self-restarting
 * checkProgress coroutine, which loads "gameMap" once the levels bundle reports done.
 */
using UnityEngine;
using System.Collections;

public class DownloadAdditionalContent : pririTo.Singleton<DownloadAdditionalContent> {

	public UIFilledSprite fSprite;

	public UILabel infoBox;
	
	/// <summary>
	/// Set to true only when the iOS disk-space check fails, and cleared once it passes, so
	/// resuming retries only after a failed space check.
	/// </summary>
	private bool retryDownload = false;

	public UILabel dots;
	
	string expPath = string.Empty;
	
	private bool downloadStarted;
	
	/// <summary>
	/// Unity calls this with pause false when the app resumes.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if(!pause)
		{
			if(retryDownload)
			{
				tryDownload();
			}
		}
	}

	void Start(){
		
		tryDownload();
	}

	private void tryDownload()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			StartCoroutine(tryDownloadAndroid());
		}
		
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			tryDownloadIOS();
		}
	}
	
	private IEnumerator tryDownloadAndroid()
	{
		Debug.Log("tryDownloadAndroid");
		infoBox.text = infoBox.text.Replace("65", "50");
		
		if(!cGlobals.isInternetReachable())
		{
			NotificationManager.showNotification("inetIcon", "noInt", 10);
			Debug.Log("isInternetReachable NOT!");
			yield break;
		}
		
		expPath = GooglePlayDownloader.GetExpansionFilePath();
		
		Debug.Log("expPath: " + expPath);
		
		// With no storage path, no loading coroutine is started and the screen stays as it is.
		if(expPath == null)
		{
			Debug.Log("External storage is not available!");

		}
		else
		{
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			Debug.Log("mainPath: " + mainPath);
					
			if(mainPath.isNullOrEmpty())
			{
				Debug.Log("FetchOBB");
				
				yield return new WaitForSeconds(2);
				
				GooglePlayDownloader.FetchOBB();
			}
			else
			{
				infoBox.text = pririTo.Singleton<langManager>.instance.getText("dbox", "unpackInfo");
			}
			
			// Runs whether the OBB was already present or only just requested; the coroutine polls
			// until a path appears.
			StartCoroutine(AndroidCoroutineLoadLevel());
		}
	}
	
	protected IEnumerator AndroidCoroutineLoadLevel() {
		
		string mainPath;

		// Polls every half second with no upper bound; the loop ends only once GetMainOBBPath
		// returns non-null.
		do {
			
			yield return new WaitForSeconds (0.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			
			Debug.Log("cr - mainPath: " + mainPath);

		} while (mainPath == null);
		
		infoBox.text = pririTo.Singleton<langManager>.instance.getText("dbox", "unpackInfo");
		
		string uri = "file://" + mainPath;
		
		Debug.Log("uri: " + uri);
		
		AssetBundleManager.instance.OverrideBundlePath(Preferences.instance.LevelsPackageName, uri);
		
		downloadContent();
	}
	
	
	private void tryDownloadIOS()
	{
		NotificationManager.removeNotfication();
		infoBox.text = pririTo.Singleton<langManager>.instance.getText("dbox", "downloadInfo");
		
		if(!cGlobals.isInternetReachable())
		{
			NotificationManager.showNotification("inetIcon", "noInt", 10);
			return;
		}
		
		if(AssetBundleManager.instance.isSpaceAvailableForAllAssetBundles())
		{
			retryDownload = false;
			downloadContent();
		}
		else
		{
			retryDownload = true;
			infoBox.text = pririTo.Singleton<langManager>.instance.getText("dbox", "noDiskSpace");
		}
		
	}
	
	private IEnumerator checkProgress()
	{
		Debug.Log("checkProgress");
		yield return new WaitForSeconds(0.1f);
		
		
		float progress = AssetBundleManager.instance.getDownloadProgress(Preferences.instance.LevelsPackageName);
		
		progress += AssetBundleManager.instance.getDownloadProgress("Resources2");
		
		// On iOS both bundles are fetched, so halving averages them: 0.6 + 0.4 gives 0.5. The
		// clamp keeps the fill within 0 to 1.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			progress /= 2;
		}
		
		progress = Mathf.Clamp01(progress);
		
		fSprite.fillAmount = progress ;
				
		Debug.Log("progress: " + progress);
		
		// Completion depends only on the levels bundle, so "Resources2" may still be loading when
		// the map opens.
		if(AssetBundleManager.instance.isDownloadDone(Preferences.instance.LevelsPackageName))
		{
			Debug.Log("isDownloadDone: true");
			cGlobals.hideActivityView();
			Application.LoadLevel("gameMap");
		}
		else
		{
			// Restarts itself by name, so progress is sampled roughly every 0.1 s until done.
			StartCoroutine("checkProgress");
		}
	}
	

	public void downloadContent()
	{
		Debug.Log("downloadContent");
		
		if(Application.platform == RuntimePlatform.IPhonePlayer && !AssetBundleManager.instance.isAssetBundleCached("Resources2"))
		{
			Debug.Log("downloadContent: Resources2");
			AssetBundleManager.instance.downloadAssetBundle("Resources2");
		}
		
		if(!AssetBundleManager.instance.isAssetBundleCached(Preferences.instance.LevelsPackageName))
		{
			Debug.Log("downloadContent: LevelsPackage");
			AssetBundleManager.instance.downloadAssetBundle(Preferences.instance.LevelsPackageName);
		}
		
		StartCoroutine("checkProgress");
	
	}

}
