/*
 * Logs the user in and activates, or logs out, through the SocialNetworkingInterface singleton;
 * only the Login and Logout operations lead to a call.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class FacebookExecution : Execution
	{
		public Operation operation;
		
		public enum Operation
		{
			Login,
			Logout,
			FeedPost
		}

		public string feedName;
		public string feedKey;
		public string feedCaption;

		public override void Execute()
		{
			if(operation == Operation.Login)
				Singleton<SocialNetworkingInterface>.instance.LoginAndActivate();
			
			if(operation == Operation.Logout)
				Singleton<SocialNetworkingInterface>.instance.Logout();
		}
	}
}
