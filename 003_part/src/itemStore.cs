/*
 * Keeps the store screen's references and counters: GUITexture fields for the background, each
 * item picture and button, and the buy, cancel and reset buttons, plus GUIText labels for items,
 * their costs and lives. Every method body is empty, so the private counters stay at zero and
 * storeOn and touchReleased stay false.
 */
using System;
using UnityEngine;
[Serializable]
public class itemStore : MonoBehaviour
{
	/// <summary>
	/// Both fields are private and no statement in this class assigns them, so they stay null.
	/// </summary>
	private globals @global;
	private GameObject shopObject;
	public GUITexture storeBGTex;
	public GUITexture trampolineTex;
	public GUITexture honeyTex;
	public GUITexture helmetTex;
	public GUITexture balloonTex;
	public GUITexture livesTex;
	public GUITexture trampolineButtonTex;
	public GUITexture honeyButtonTex;
	public GUITexture helmetButtonTex;
	public GUITexture balloonButtonTex;
	public GUITexture livesButtonTex;
	public GUITexture buyButtonTex;
	public GUITexture cancelButtonTex;
	public GUITexture resetButtonTex;
	private int apples;
	private int trampoline;
	private int honey;
	private int helmet;
	private int balloon;
	private int lives;
	public GameObject activator;
	public GUIText text1;
	public GUIText textYourItems;
	public GUIText textItemsYouCanBuy;
	public GUIText textApples;
	public GUIText textHoney;
	public GUIText textHelmet;
	public GUIText textBalloon;
	public GUIText textTrampoline;
	public GUIText textHoneyCosts;
	public GUIText textHelmetCosts;
	public GUIText textBalloonCosts;
	public GUIText textTrampolineCosts;
	public GUIText textLives;
	public GUIText textLivesCosts;
	private bool storeOn;
	private bool touchReleased;
	private iPhoneTouch touch;

	public virtual void Start()
	{
	}
	public virtual void FixedUpdate()
	{
	}
	public virtual void RenderStore()
	{
	}
	public virtual void StopRenderStore()
	{
	}
	public virtual void Buy(string item)
	{
	}
	public virtual void ResetValues()
	{
	}
	public virtual void SubmitBuying()
	{
	}
	public virtual void Main()
	{
	}
}
