/*
 * Fills the daily award labels on Start: gems from the daily gem award, and coins from the daily
 * coin award or, when isPremiumCoinBox is set, the premium award; an unassigned label is skipped.
 */
using UnityEngine;

public class TakeRewardBox : MonoBehaviour 
{
    public UILabel gemLabel;
    public UILabel coinLabel;
    public bool isPremiumCoinBox = false;
	
    private void Start()
    {        
		int gemVal = AwardManager.instance.GetAwardValue("dailyGemAward");		
		int coinVal = AwardManager.instance.GetAwardValue("dailyCoinAward");
		if(isPremiumCoinBox == true)
			coinVal = AwardManager.instance.GetAwardValue("dailyPremiumAward");		
	 
				
        if(null != gemLabel)
        {
            gemLabel.text = gemVal.ToString();
        }
        if(null != coinLabel)
        {
            coinLabel.text = coinVal.ToString();
        }
    }
}
