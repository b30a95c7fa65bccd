/*
 * Looks up a text field in a named GUIView and replaces every occurrence of replaceParser in it
 * with a string value.
 */
using UnityEngine;

namespace pririTo
{
	public class ReplaceGuiViewText : Execution 
	{
		public string viewManagerName;
		public string viewName;
		public string textFieldName;
		
		public string replaceParser;
		
		public string stringValue;
		public string globalStringValue;
		
		public override void Execute()
		{
			ViewManager manager = ViewManager.GetViewManager(viewManagerName);
			
			if(manager != null)
			{
				GUIView view = manager.GetView(viewName) as GUIView;
				
				if(view != null)
				{
					string temp = view.GetText(textFieldName);
						
					string value = string.Empty;
						
					// globalStringValue is checked second, so when both are set the value from
					// GlobalValueManager wins; with neither set the token is replaced by an empty
					// string.
					if(stringValue.notNullOrEmpty() == true)
						value = stringValue;
						
					if(globalStringValue.notNullOrEmpty() == true)
						value = (string)(Singleton<GlobalValueManager>.instance.GetData(globalStringValue));
					
					temp = temp.Replace(replaceParser, value);
					
					view.SetText(textFieldName, temp);
				}
				else
				{
					DebugManager.LogError(this, viewName + ": View cast to GUIView failed!");
				}
				
			}
			else
			{
				DebugManager.LogError(this, "View Manager with the name " + viewManagerName + " not found!");
			}
		}
	}
}
