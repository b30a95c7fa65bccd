/*
 * Fills the level info panel from a levelDef: a localized headline with the 1-based level number,
 * the score, up to three coin sprites, and a screenshot loaded by level index.
 */
using UnityEngine;

public class gmSetTxt : MonoBehaviour {
	public UILabel textLabel;
	public UILabel scoreLabel;
	public UILabel headlineLabel;
	public UITexture screenShot;
	
	public UISlicedSprite coin1;
	public UISlicedSprite coin2;
	public UISlicedSprite coin3;
	
	public GameObject levelInfo;
	
	public int levelID;
	
	
	public void setLevelData(levelDef lvl){
		headlineLabel.text = langManager.instance.getText("dbox","levelInfoLevel") + " " + (lvl.index+1).ToString();
		scoreLabel.text = langManager.instance.getText("dbox","levelInfoScore") + " " + lvl.score.ToString();
		langManager.instance.swapFonts();
		
		coin1.enabled=false;
		coin2.enabled=false;
		coin3.enabled=false;
		// Coins show cumulatively: coinCount 2 enables the first two, and any count above 2
		// enables all three.
		if(lvl.coinCount>0){
			coin1.enabled=true;
		}
		if(lvl.coinCount>1){
			coin2.enabled=true;
		}
		if(lvl.coinCount>2){
			coin3.enabled=true;
		}
		
		Texture2D img = AssetBundleManager.instance.loadResource("levelImages/","level"+lvl.index.ToString(),"Resources2") as Texture2D;
		
		screenShot.material.mainTexture = img;
		langManager.instance.swapFonts();
	}
}
