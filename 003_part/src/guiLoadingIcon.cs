/*
 * Centres a square icon rect, a twelfth of the screen width per side, when Start runs; showBG sets
 * a background flag.
 */
using System;
using UnityEngine;
[Serializable]
public class guiLoadingIcon : MonoBehaviour
{
	public float delayDuration;
	public Texture2D[] textures;
	private int texIndex;
	private Rect lIconRect;
	private float delayTimer;
	private bool renderBG;

	public virtual void Start()
	{
		// Both sides use Screen.width and integer division, so a 1024 pixel wide screen gives an
		// 85 by 85 rect.
		lIconRect.width = Screen.width / 12;
		lIconRect.height = Screen.width / 12;
		lIconRect.x = 0.5f * Screen.width - lIconRect.width / 2;
		lIconRect.y = 0.5f * Screen.height - lIconRect.height / 2;
		texIndex = 0;
	}
	public virtual void showBG()
	{
		renderBG = true;
	}
	public virtual void OnGUI()
	{
	}
	public virtual void Main()
	{
	}
}
