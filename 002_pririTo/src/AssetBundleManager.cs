/*
 * Keeps a named table of asset bundles set in the inspector and loads them with Unity's
 * version-aware cache. Awake runs Init, which picks the server path from Preferences when asked
 * and fills assetBundlesDict from assetBundles. Each cAssetBundle loads itself in a coroutine
 * started by downloadAssetBundle or DownloadFromCache. Its WWW is kept for progress and done
 * queries. The loaded AssetBundle then serves loadResource as a fallback when Resources has no
 * match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using pririTo;



// inherit from Singleton
public class AssetBundleManager : Singleton<AssetBundleManager> {
	
	// serializable, so that this object is shown in the inspector
	[System.Serializable]
	public class cAssetBundle {
		
		public string name; // name of the AssetBundle 
		public string bundlePath 
		{
			get
			{
				// An override set through OverrideBundlePath wins. Otherwise the path is built
				// from the server path, e.g. serverBundlePath + "levels" + ".unity3d" for name
				// "levels".
				if(overrideAssetBundlePath.notNullOrEmpty())
				{
					return overrideAssetBundlePath;
				}
				return Singleton<AssetBundleManager>.instance.serverBundlePath + name + ".unity3d";
			}
		}
		
		public int version; // version of the AssetBundle
		public int megaByte; // AssetBundle size in MB
		[HideInInspector]
		public AssetBundle assetBundle;
		
		public System.Action bundleLoadedEvent;
		
		public WWW download;
		
		public string overrideAssetBundlePath;
		
		
		public IEnumerator downloadAssetBundleRoutine()
		{
			string bPath = bundlePath;
			if(overrideAssetBundlePath.notNullOrEmpty())
			{
				bPath = overrideAssetBundlePath;
			}
			DebugManager.Log(this, "downloadAssetBundleRoutine, Start: " + bPath);
			
			// LoadFromCacheOrDownload uses the cached copy when this exact version is cached, and
			// downloads and caches it otherwise. Raising version therefore forces a fresh
			// download.
			download = WWW.LoadFromCacheOrDownload(bPath, version);
			
			yield return download;
			
			// On error the routine stops, so assetBundle keeps its old value and bundleLoadedEvent
			// is not raised.
			if(download.error.notNullOrEmpty())
			{
				DebugManager.Log(this, "errors", "downloadAssetBundleRoutine: " + name + ": " + download.error);
				yield break;
			}
			
			DebugManager.Log(this, "downloadAssetBundleRoutine Finished: " + name);
			if(download.assetBundle == null)
			{
				DebugManager.LogWarning(this, "downloadAssetBundleRoutine: download.assetBundle = null");
			}
			assetBundle = download.assetBundle;
			
			// The event fires even when assetBundle came back null; the null case is only logged
			// above.
			if(bundleLoadedEvent != null) bundleLoadedEvent();
		}
		
		
	}
	
	private int bundleCount = 1;
	public cAssetBundle[] assetBundles;
	/// <summary>
	/// Filled once in Init from assetBundles; every name-based lookup below reads this map, not the
	/// array.
	/// </summary>
	public Dictionary<string, cAssetBundle> assetBundlesDict = new Dictionary<string, cAssetBundle>();
	public bool getServerBundlePathFromPreferences = false;
	public string serverBundlePath = "http://server.com/bundles/";
	
	
	
	void Awake()
	{
		// Init is guarded by initialized, so the call here and any later call build the table only
		// once.
		DiagnosticManager.AwakeBegin(this);
		DebugManager.Log(this, "Awake");
		Init();
		DiagnosticManager.AwakeEnd(this);
	}
	
	public override void Init()
	{
		if(initialized) return;
		initialized = true;
		
		DebugManager.Log(this, "Init");
		
		// don't destory these Bundles
		DontDestroyOnLoad(this);
		
		// do we want to work with Server Bundle Preferences?
		if(getServerBundlePathFromPreferences)
		{
			if(cGlobals.isPlatformIPhonePlayer()) serverBundlePath = Preferences.instance.serverBundlePath_iOS;
			if(cGlobals.isPlatformAndroidPlayer()) serverBundlePath = Preferences.instance.serverBundlePath_Android;
			// Checked last, so a Chinese build replaces the platform path set by the two lines
			// before it.
			if(Preferences.instance.isChineseBuild) serverBundlePath = Preferences.instance.serverBundlePath_Chinese;
		}
		
		foreach(cAssetBundle cAB in assetBundles)
		{
			DebugManager.Log(this, "Init: " + cAB.name);
			// Dictionary.Add throws on a repeated name, so bundle names in the inspector must be
			// unique.
			assetBundlesDict.Add(cAB.name, cAB);
			
	
			
		}
	}
	
	public void DownloadFromCache()
	{
		foreach(cAssetBundle bundle in assetBundles)
		{

			// Only bundles whose current version is already cached are loaded here; uncached ones
			// wait for downloadAssetBundle.
			if (Caching.IsVersionCached (bundle.bundlePath, bundle.version))
			{
				
				
				StartCoroutine(bundle.downloadAssetBundleRoutine());
			}
		}
	}	
	
	
	
	public bool isSpaceAvailableForAllAssetBundles()
	{
		return true;
	}
	
	/// <summary>
	/// An unknown name logs an error and returns false, the same result as a bundle that is not
	/// cached.
	/// </summary>
	public bool isAssetBundleCached(string assetBundleName)
	{
		if(assetBundlesDict.ContainsKey(assetBundleName))
		{
			Debug.Log("isCached:");
			Debug.Log("assetBundlesDict[assetBundleName].bundlePath: " + assetBundlesDict[assetBundleName].bundlePath);
			Debug.Log(Caching.IsVersionCached(assetBundlesDict[assetBundleName].bundlePath, assetBundlesDict[assetBundleName].version));
			
			if(Caching.IsVersionCached(assetBundlesDict[assetBundleName].bundlePath, assetBundlesDict[assetBundleName].version))
			{
				return true;
			}
			else
			{
				return false;
			}
		} 
		else
		{
			pririTo.DebugManager.LogError(this, "isAssetBundleCached: Asset bundle key not found: " + assetBundleName);
			return false;
		}
	}
	
	public void OverrideBundlePath(string assetBundleName, string bundlePath)
	{
		if(assetBundlesDict.ContainsKey(assetBundleName))
		{
			// Because bundlePath returns this override, later cache checks and downloads for this
			// bundle use the new path.
			assetBundlesDict[assetBundleName].overrideAssetBundlePath = bundlePath;
		}
		else
		{
			pririTo.DebugManager.LogError(this, "isAssetBundleCached: Asset bundle key not found: " + assetBundleName);
		}
	}
	
	/// <summary>
	/// Returns 0 both for an unknown name and for a bundle whose download has not started.
	/// </summary>
	public float getDownloadProgress(string assetBundleName)
	{
		if(assetBundlesDict.ContainsKey(assetBundleName))
		{
			if(assetBundlesDict[assetBundleName].download != null)
			{
				return assetBundlesDict[assetBundleName].download.progress;
			}
			else
			{
				return 0f;
			}
		}
		else
		{
			return 0f;
		}
	}
	
	/// <summary>
	/// False for an unknown name or a download not yet started; true once the WWW has finished,
	/// whether or not it failed.
	/// </summary>
	public bool isDownloadDone(string assetBundleName)
	{
		if(assetBundlesDict.ContainsKey(assetBundleName))
		{
			if(assetBundlesDict[assetBundleName].download != null)
			{
				return assetBundlesDict[assetBundleName].download.isDone;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}
	
	public object loadResource(string path, string assetName, string assetBundleName)
	{
		return loadResource(path, assetName, assetBundleName, null);
	}
	
	
	/// <summary>
	/// Resources is tried first with path and assetName joined directly, e.g. "UI/" + "button". The
	/// bundle is tried only when that yields nothing. A null result is logged as a warning and
	/// returned to the caller.
	/// </summary>
	public object loadResource(string path, string assetName, string assetBundleName, System.Type type)
	{
		// try to load from Resources
		object asset;
		if(type == null)
		{
			asset = Resources.Load(path + assetName);
		} 
		else 
		{
			asset = Resources.Load(path + assetName, type);
		}
		
		if(asset == null)
		{
			
			if(assetBundlesDict.ContainsKey(assetBundleName))
			{
				AssetBundle assetBundle = assetBundlesDict[assetBundleName].assetBundle;
				// if the bundle is available, load the asset from there
				if(assetBundle != null)
				{
					if(type == null)
					{
						asset = assetBundle.Load(assetName);
					} 
					else 
					{
						asset = assetBundle.Load(assetName, type);
					}
				}
				else // bundle not available
				{
					pririTo.DebugManager.LogError(this, "loadResource: Asset bundle object is null: " + assetBundleName);
				}
				
			}
			else 
			{
				pririTo.DebugManager.LogError(this, "loadResource: Asset bundle key not found: " + assetBundleName);
			}
		}
		if(asset == null)
		{
			pririTo.DebugManager.LogWarning(this, "loadResource: no asset found under the path '" + path + assetName + "'");
		}
		return asset;
	}
		
	/// <summary>
	/// Unknown names are ignored without logging, and nothing here stops a second coroutine for a
	/// bundle already downloading.
	/// </summary>
	public void downloadAssetBundle(string assetBundleName)
	{
		if(assetBundlesDict.ContainsKey(assetBundleName))
		{
			pririTo.DebugManager.Log(this, "downloadAssetBundle: " + assetBundleName);
			StartCoroutine(assetBundlesDict[assetBundleName].downloadAssetBundleRoutine());				
		}
	}
}
