/*
 * Sends eventName to the ViewManager registered under viewManagerName, logging instead when no
 * such manager is found.
 */
using UnityEngine;

namespace pririTo
{
	public class SendViewEvent : Execution 
	{
		public string viewManagerName;
		
		public string eventName;

		public override void Execute()
		{
			ViewManager viewManager = ViewManager.GetViewManager(viewManagerName);
			
			if(viewManager != null)
				viewManager.SendEvent(eventName);
			else
				DebugManager.Log(this, "No ViewManager found with name: " + viewManagerName);
		}	
	}
}
