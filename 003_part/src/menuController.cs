/*
 * Holds menu state in fields: a public status number, a touch record, three screen rectangles and
 * a use flag; Start and Main are empty.
 */
using System;
using UnityEngine;
[Serializable]
public class menuController : MonoBehaviour
{
	private globals @global;
	public int menuStatus;
	public iPhoneTouch touch;
	private Rect playerArea;
	private Rect menuButtonArea;
	private Rect useButtonArea;
	public GUIText text1;
	public bool useOn;

	public virtual void Start()
	{
	}
	public virtual void Main()
	{
	}
}
