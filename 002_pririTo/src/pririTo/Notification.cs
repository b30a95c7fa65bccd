/*
 * Constructing an instance opens a named view in a named ViewManager, fills its main text and
 * image from Preferences keys, and schedules the view to close after showForSeconds.
 */
using UnityEngine;

namespace pririTo
{
	public class Notification 
	{
		private GUIView guiView;
		private GameObject viewObject;
		
		public Notification(string viewManagerName, string viewName, string imageName, string textId, float showForSeconds)
		{
			ViewManager manager = ViewManager.GetViewManager(viewManagerName);
			
			if(manager != null)
			{
				manager.OpenView(viewName);
				
				guiView = manager.GetView(viewName) as GUIView;
				
				if (guiView != null)
				{
					guiView.SetLocalizedText(Singleton<Preferences>.instance.strings.mainTextName, textId);
					
					// imageName is resolved under the Preferences image path, so "icon" with image
					// path "Images" loads Images/icon.
					Texture2D guiImage = (Resources.Load(Singleton<Preferences>.instance.resourcesPath.imagePath + "/" + imageName)) as Texture2D;
					
					guiView.SetImage(Singleton<Preferences>.instance.strings.mainImageName, guiImage);
				}
				else
				{
					DebugManager.LogError(this, viewName + ": View cast to GUIView failed!");
				}
				
				// The close is scheduled even when the cast to GUIView fails, so the opened view
				// does not stay up.
				manager.CloseViewAfter(viewName, showForSeconds);
			}
			else
			{
				DebugManager.LogError(this, "View Manager with the name " + viewManagerName + " not found!");
			}
		}

		public GUIView GuiView
		{
			get { return guiView; }
		}

		public void RemoveNotfication()
		{
			
		}
	}
}
