using UnityEngine;

/// <summary>
/// A static facade that forwards every call to a replaceable IGuiAction implementation.
/// </summary>
public class GuiAction
{
	/// <summary>
	/// Because this field is public, it can be replaced directly as well as through
	/// SetGuiActionPlugin.
	/// </summary>
	public static IGuiAction guiAction;

	static GuiAction()
	{
		/* default platform plugin for guiAction, still can be replaced at some time in your code by:
		 * GuiAction.SetGuiActionPlugin(IGuiAction guiActionPlugin);
		 */
		guiAction = new nGuiAction();
	    		
	}

	/// <summary>
	/// Every later call goes through the new plugin. Passing null makes those calls throw.
	/// </summary>
	public static void SetGuiActionPlugin(IGuiAction guiActionPlugin)
	{
		guiAction = guiActionPlugin;
	}

	/// <summary>
	/// Scales the object down
	/// </summary>
	/// <param name="uiObject">The gameobject parent</param>
	/// <param name="duration">Duration in seconds</param>
	public static void ScaleDown(GameObject uiObject, float duration)
	{
		guiAction.ScaleDown (uiObject, duration);
	}

	/// <summary>
	/// Scales the object up
	/// </summary>
	/// <param name="uiObject">The gameobject parent</param>
	/// <param name="duration">Duration in seconds</param>
	public static void ScaleUp(GameObject uiObject, float duration)
	{
		guiAction.ScaleUp (uiObject, duration);
	}

   /// <summary>
   /// Fades the object out.
   /// </summary>
   /// <param name="uiObject">The gameobject parent</param>
   /// <param name="duration">Duration in seconds</param> 
	public static void FadeOut(GameObject uiObject, float duration)
	{
		guiAction.FadeOut (uiObject, duration);	
	}

   /// <summary>
   /// Fades the object in.
   /// </summary>
   /// <param name="uiObject">The gameobject parent</param>
   /// <param name="duration">Duration in seconds</param> 
	public static void FadeIn(GameObject uiObject, float duration)
	{
		guiAction.FadeIn (uiObject, duration);
	}


	/// <summary>
	/// Fades to.
	/// </summary>
	/// <param name="uiObject">The gameobject parent</param>
	/// <param name="duration">Duration in seconds</param>
	/// <param name="value">Target alpha value.</param> 		
	public static void FadeTo(GameObject uiObject, float duration, float value)
	{
		guiAction.FadeTo (uiObject, duration, value);
	}

	/// <summary>
	/// Sets the alpha value of the gameobject and its childs
	/// </summary>
	/// <param name="uiObject">Gameobject parent</param>
	/// <param name="value">value</param>
	public static void SetAlpha(GameObject uiObject, float value)
	{
		guiAction.SetAlpha (uiObject, value);
	}
}
