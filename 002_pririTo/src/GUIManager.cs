/*
 * Switches between named GUI states. Start indexes guiActions by actionName. showGUI then turns
 * off every other state, destroying the objects it created and sending its deactivation message.
 * It turns the requested state on by activating its objects, creating fresh copies of its prefabs
 * and resources, and sending its activation message.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31 ;

public class GUIManager : MessageDispatcher 
{
	[System.Serializable]
	public class GuiAction
	{
		public string actionName ;
		public GameObject[] activateObjects ;
		public GameObject[] instantiateObjectsByReference ;
		public string[] instantiateObjectsFromResource ;
		
		public string messageOnActivation ;
		public string messageOnDeactivation ;
		[HideInInspector]
		public List<GameObject> instObjectsList = new List<GameObject>() ;
	}
	
	public static GUIManager instance ;
	
	public string resourcePrefix = string.Empty ;
	
	public Dictionary<string,GuiAction> guiActionList = new Dictionary<string, GuiAction>() ;
	public GuiAction[] guiActions ;
	
	void Start() 
	{
		DiagnosticManager.StartBegin(this);
    	instance = this;
		foreach( GuiAction action in guiActions )
		{
			// Dictionary.Add throws if two actions share a name.
			guiActionList.Add( action.actionName , action ) ;
		}
		DiagnosticManager.StartEnd(this);
	}
	
	// Destroys what an action instantiated; the list is cleared so destroyed objects are not
	// destroyed again on the next switch.
	static void destroyInstantiated( GuiAction action )
	{
		foreach( GameObject go in action.instObjectsList )
		{
			if( go )
				GameObject.Destroy( go ) ;
		}
		action.instObjectsList.Clear() ;
	}
	
	public void showGUI( string actionName )
	{
		foreach ( GuiAction action in guiActionList.Values )
		{
			if ( actionName != action.actionName )
			{
				foreach( GameObject go in action.activateObjects )
				{
					go.SetActive( false ) ;
				}
				
				destroyInstantiated( action ) ;
				
				// Sent for every other state on each call, whether or not that state was shown.
				dispatchMessage( action.messageOnDeactivation ) ;
			}
		}
		
		// An unknown name leaves every state switched off.
		if ( guiActionList.ContainsKey( actionName ) )
		{
			GuiAction action = guiActionList[ actionName ] ;
			
			foreach( GameObject go in action.activateObjects )
			{
				go.SetActive( true ) ;
			}
			
			// Showing the active state again replaces its created objects instead of adding a
			// second set.
			destroyInstantiated( action ) ;
			
			foreach( GameObject go in action.instantiateObjectsByReference )
			{
				GameObject instObj = GameObject.Instantiate( go ) as GameObject ;
				action.instObjectsList.Add( instObj ) ;
			}
			
			foreach( string go in action.instantiateObjectsFromResource )
			{
				// With resourcePrefix "GUI/" and entry "Menu", the path is "GUI/Menu".
				Object obj = Resources.Load( resourcePrefix + go ) ;
				GameObject instObj = GameObject.Instantiate( obj ) as GameObject ;
				action.instObjectsList.Add( instObj ) ;
			}
			
			dispatchMessage( action.messageOnActivation ) ;
		}
	}
}
