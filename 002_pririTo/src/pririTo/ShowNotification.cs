/*
 * Builds a Notification from its fields; the constructor does all the work, so the returned object
 * is not kept.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class ShowNotification : Execution 
	{
		public string viewManagerName;
		public string viewName;
		
		public string imageName;
		public string textId;
		
		public float showForSeconds;

		public override void Execute()
		{
			Notification notification = new Notification(viewManagerName, viewName, imageName, textId, showForSeconds);
		}	
	}
}
