/*
 * Decides whether to ask the player for a rating, using a persisted event counter and two flags
 * stored in an InHouse-encoded HardDisk table named RateManager. Each method that changes state
 * updates its field and calls SaveData right away.
 */
using Prime31;
using pririTo;
using UnityEngine;

namespace pririTo {
	public class RateManager : Singleton<RateManager>{
	
		private HardDisk hardDisk = new HardDisk("RateManager",Enums.Encryption.InHouse);
		[SerializeField]
		private int rateEventCountMax;
		private int rateEventCount;
		private bool rated;
		private bool neverRate;		
	
		void Awake(){
			Init();
		}

		public override void Init(){
			if(initialized) return;
			DontDestroyOnLoad(this);
			initialized = true;

			LoadData();
		}
	
		public void LoadData(){
			hardDisk.Load();
			// Missing keys load as false or 0, so a first run starts unrated with a zero count.
			rated = hardDisk.GetData<bool>("rated");
			rateEventCount = hardDisk.GetData<int>("rCount");
			neverRate = hardDisk.GetData<bool>("neverRate");
		}

		public void SaveData(){
			hardDisk.SetData("rated",rated);
			hardDisk.SetData("rCount",rateEventCount);
			hardDisk.SetData("neverRate",neverRate);
			hardDisk.Save();
		}
		
		public void AddRateEvent(int value){
			rateEventCount += value;
			hardDisk.SetData("rCount",rateEventCount);
			SaveData();
		}
		
		public void SetRateEvent(int value){
			rateEventCount = value;
			hardDisk.SetData("rCount",rateEventCount);
			SaveData();
		}
		
		public void RateApp(){
			rated = true;
			SaveData();			
			EtceteraAndroid.openReviewPageInPlayStore(false);
		}
		
		/// <summary>
		/// Restarts the count from zero, so the prompt waits for another rateEventCountMax events.
		/// </summary>
		public void RateAppLater(){
			rateEventCount = 0;
			SaveData();
		}
		
		public void NeverRateApp(){
			neverRate = true;
			SaveData();
		}
		
		public bool HasAppBeenRated(){
			return rated;
		}
		
		public bool CanAppBeRated(){
			if(!rated && rateEventCount >= rateEventCountMax && !neverRate) {
				return true;
			}
			return false;
		}
	}
}
