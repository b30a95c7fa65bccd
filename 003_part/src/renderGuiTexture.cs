/*
 * Draws one texture as a full-screen GUI box in boxStyle on every GUI pass.
 */
using System;
using UnityEngine;
[Serializable]
public class renderGuiTexture : MonoBehaviour
{
	public GUIStyle boxStyle;
	public Texture2D tex;
	public Texture2D texBig;
	public Texture2D texBig2k;
	private Texture2D textRender;

	public virtual void Start()
	{
		// Only exact widths match: 2048 picks texBig2k, 1024 picks texBig, and any other width,
		// 2047 for example, picks tex.
		if (Screen.width == 2048)
		{
			textRender = texBig2k;
		}
		else if (Screen.width == 1024)
		{
			textRender = texBig;
		}
		else
		{
			textRender = tex;
		}
	}
	public virtual void OnGUI()
	{
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), textRender, boxStyle);
	}
	public virtual void Main()
	{
	}
}
