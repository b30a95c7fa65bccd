// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network is reached. On Android and iOS the service
// initialises and every zone is then ready; a shown ad plays to nobody, so the result callback reports it
// Skipped (Failed when the service is not ready).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public enum DebugLevel { None = 0, Error = 1, Warning = 2, Info = 4, Debug = 8 }

		public static DebugLevel debugLevel;
		public static bool allowPrecache;
		public static bool isInitialized { get; private set; }

		public static bool isSupported
		{
			get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
		}

		public static void Initialize(string appId, bool testMode = false)
		{
			if (isSupported)
				isInitialized = true;
		}

		public static bool isReady(string zoneId = null) { return isInitialized; }

		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			if (options != null && options.resultCallback != null)
				options.resultCallback(isReady(zoneId) ? ShowResult.Skipped : ShowResult.Failed);
		}
	}
}
