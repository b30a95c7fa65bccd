/*
 * On Start, calls Reposition on any component of this object that has it, between the diagnostic
 * begin and end calls.
 */
using UnityEngine;

public class RepositionGridOnStart : MonoBehaviour 
{
	private void Start()
	{
		DiagnosticManager.StartBegin(this);                            
		
		gameObject.SendMessage("Reposition", SendMessageOptions.DontRequireReceiver);
		
		DiagnosticManager.StartEnd(this);                            
	}
}
