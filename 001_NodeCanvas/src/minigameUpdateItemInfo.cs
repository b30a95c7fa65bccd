/*
 * Fills one arcade detail panel from the manager's entry list: icon, score, rounds, a localized
 * headline, and the state of the start and reset buttons. The entry is chosen by viewDetail's
 * itemID, which is read again on every refresh. Start finds the child widgets and gives the icon
 * its own material copy, but it fills the panel only when the panel is at position 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class minigameUpdateItemInfo : MonoBehaviour {
	
	public minigamesManager mManager;
	private List<miniGamesDataDef> iEntry;
	
	private int itemID;
	private int itemStatus;
	private int curPos;
	private int addStrength;
	
	private Texture2D itemIconTex;
	private Transform itemIcon;
	private Transform headline;
	private Transform itemScore;
	private Transform itemRound;
	
	private bool itemActive;
	
	private int itemRounds;
	
	public GameObject btnStart;
	public GameObject btnReset;
	
	
	
	private UIWidget widget;
	
	void Start () {
		iEntry = mManager.iEntry;
		
		itemIcon = transform.Find("arena_img");
		itemScore = transform.Find("label_arena_score");
		itemRound = transform.Find("label_arena_rounds");
		headline = transform.Find("headline");
		
		// Because the copy belongs to this icon, setting its mainTexture later changes only this
		// icon and not others that use the original material.
		Material myMaterial = Instantiate (itemIcon.gameObject.GetComponent<UIWidget> ().material) as Material;
		itemIcon.gameObject.GetComponent<UIWidget>().material = myMaterial;
		
		curPos = GetComponent<viewDetail>().curPos;
		
		if(curPos == 0){
			updateView();
		}
	}
	
	private void updateView(){
		itemID = GetComponent<viewDetail>().itemID;
		curPos = GetComponent<viewDetail>().curPos;
		
		// itemID indexes iEntry directly, so an id outside the list throws.
		itemIconTex = iEntry[itemID].tex;
		itemIcon.gameObject.GetComponent<UIWidget>().material.mainTexture = itemIconTex;
		
		itemScore.gameObject.GetComponent<UILabel>().text =  iEntry[itemID].score.ToString();
		
		itemRound.gameObject.GetComponent<UILabel>().text = iEntry[itemID].round.ToString();
		
		headline.gameObject.GetComponent<UILabel>().text = langManager.instance.getText("arcadeMenu", iEntry[itemID].name, string.Empty);
		
		setStartBtnState();
		setResetBtnState();
		
	}
	
	private void setStartBtnState(){
		itemID = GetComponent<viewDetail>().itemID;
		itemActive = iEntry[itemID].active;
		
		widget = btnStart.GetComponent<UIWidget>();
		
		Debug.Log("itemActive: " + itemActive);
		Color newColor;
		// An inactive item fades the start button to alpha 0.25 and turns off its parent's
		// collider; an active one restores full alpha and the collider. Only the alpha changes,
		// and the RGB values are kept.
		if(!itemActive){
			newColor = new Color(widget.color.r, widget.color.g, widget.color.b, 0.25f);
			btnStart.transform.parent.GetComponent<cButton>().disable = false;
			btnStart.transform.parent.collider.enabled = false;
			
			
		} else {
			newColor = new Color(widget.color.r, widget.color.g, widget.color.b, 1f);
			btnStart.transform.parent.GetComponent<cButton>().disable = true;
			btnStart.transform.parent.collider.enabled = true;

		}
		widget.color = newColor;
	}
	
	private void setResetBtnState(){
		itemID = GetComponent<viewDetail>().itemID;
		itemRounds = iEntry[itemID].round;
		
		widget = btnReset.GetComponent<UIWidget>();
		
		Color newColor;
		// Reset is usable only after at least one round; a round count of 0 or less fades the
		// button and blocks it.
		if(itemRounds > 0){
			newColor = new Color(widget.color.r, widget.color.g, widget.color.b, 1f);
			btnReset.transform.parent.GetComponent<cButton>().disable = true;
			btnReset.transform.parent.collider.enabled = true;
			
			
		} else {
			newColor = new Color(widget.color.r, widget.color.g, widget.color.b, 0.25f);
			btnReset.transform.parent.GetComponent<cButton>().disable = false;
			btnReset.transform.parent.collider.enabled = false;

		}
		widget.color = newColor;
	}
	
}
