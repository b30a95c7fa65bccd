/*
 * Decides whether an ad may be shown and runs one of two follow-up executions. Check requires
 * internet reachability, a non-editor platform, and enough time since the last ad view. Execute
 * calls Check and then runs executeOnSuccess or executeOnFail, skipping whichever is unassigned.
 */
using UnityEngine;

namespace pririTo{
	public class CanShowAd : Execution ,ICondition
	{
		public bool executeOnStart;
		public Execution executeOnSuccess;
		public Execution executeOnFail;

		/// <summary>
		/// When executeOnStart is set, the check runs once at Start with no outside trigger.
		/// </summary>
		void Start(){
			if(executeOnStart){
				Execute();
			}
		}

		public override void Execute(){
			var canShow = Check();
			if(canShow){
				if(executeOnSuccess != null){
					executeOnSuccess.Execute();
				}
			} else{
				if(executeOnFail != null){
					executeOnFail.Execute();
				}
			}
		}

		public bool Check () {
		
			DebugManager.Log (this, "Check");

			if(Application.internetReachability == NetworkReachability.NotReachable){
				return false;
			}

			// In the Windows or macOS editor this block is skipped, so Check always returns false
			// there.
			if(Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor){
				DebugManager.Log (this, "Platform Ok!");

				DebugManager.Log (this, "Segmentation.instance.GetTimeSinceLastAdView() " + Segmentation.instance.GetTimeSinceLastAdView());
			
				// The check passes when the elapsed time is equal to or greater than
				// timeBetweenAds.
				if (Segmentation.instance.GetTimeSinceLastAdView () >= Preferences.instance.time.timeBetweenAds) {
					return true;
				}
			}

			return false;
		}
	}
}
