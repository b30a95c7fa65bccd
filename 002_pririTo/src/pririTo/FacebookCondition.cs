/*
 * Checks one condition, whether a Facebook session is valid and activated by the user, and runs
 * executeOnSuccess or executeOnFail to match; with executeOnStart set it runs itself in Start.
 */
using UnityEngine;

namespace pririTo
{
	public class FacebookCondition : Execution, ICondition {	
		public enum Operation
		{
			IsLoggedIn
		}

		public bool executeOnStart;

		public Execution executeOnSuccess;
		public Execution executeOnFail;
		
		public Operation operation;
		
		// Use this for initialization
		void Start () {
			if(executeOnStart) Execute();
		}
		
		public override void Execute(){
			bool success = Check();
			
			if(success){
				if(executeOnSuccess != null){
					executeOnSuccess.Execute();
				}
			}else{
				if(executeOnFail != null){
					executeOnFail.Execute();
				}
			}
		}
		
		public bool Check(){
			
			if(operation == Operation.IsLoggedIn && SocialNetworkingInterface.instance.isSessionValidAndFacebookActivatedByUser()){
				return true;
			}
			
			return false;
		}
		
	}
}
