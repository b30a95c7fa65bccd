/*
 * Swaps a target sprite among three names: middle while hovered, high while pressed, and low
 * otherwise, including on press release.
 */
using UnityEngine;

public class shopSetStrength : MonoBehaviour {
	
	public UISprite target;
	public string lowStrSprite;	
	public string middleStrSprite;
	public string highStrSprite;
	
	void Start ()
	{
		DiagnosticManager.StartBegin(this);
		if(target == null)
		{
			// Falls back to the first UISprite on this object or its children.
			target = GetComponentInChildren<UISprite>() as UISprite;
		}
		DiagnosticManager.StartEnd(this);
	}
	
	void OnHover (bool isOver)
	{
		if(target != null)
		{
			target.spriteName = isOver ? middleStrSprite : lowStrSprite;
			target.MakePixelPerfect();
		}
	}
	
	void OnPress (bool pressed)
	{
		if(target != null)
		{
			target.spriteName = pressed ? highStrSprite : lowStrSprite;
			target.MakePixelPerfect();
		}
	}
}
