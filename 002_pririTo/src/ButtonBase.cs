/*
 * Keeps one static switch, shared by all ButtonBase subclasses, that turns button interaction off
 * and on.
 */
using UnityEngine;

public class ButtonBase : MonoBehaviour 
{
	protected static bool buttonInteractionAllowed = true;
	
	public static void DeactivateButtonInteraction()
	{
		buttonInteractionAllowed = false;
	}
	
	public static void ActivateButtonInteraction()
	{
		buttonInteractionAllowed = true;
	}
}
