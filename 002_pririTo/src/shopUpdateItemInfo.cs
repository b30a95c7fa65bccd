/*
 * Fills one shop card from the manager's item array. The id string is parsed to an item index and
 * a display tier is chosen. The card then shows either a spawned custom prefab or the icon, price,
 * text and progress indicator for that tier. A lock check is broadcast to the card's children
 * 0.3125 seconds later.
 */
using System.Collections;
using UnityEngine;
using pririTo;

public class shopUpdateItemInfo : MonoBehaviour
{

  public int itemID;
  public shopManager sManager;
  public UIWidget itemIcon;
  public UILabel itemText;
  public UILabel itemCosts;
  public cUILabel itemCoins;
  public UILabel coinsMax;
  public UIWidget lockIcon;
  public UIWidget coinIcon;
  public UIWidget lockBG;
  public UIWidget coinNumSep;
  public UIWidget gemIcon;
  public GameObject lockObject;
  public Transform itemStrengthBar;
  public UILabel itemStrengthBarText;
  public GameObject upgradeButton;
  public UISlicedSprite upgradeNorm;
  public UITexture bgImage;
  public UITexture checkMark;
  public GameObject gemCoinGroup;
  private int itemStatus;
  private int coinsNeeded;
  private int gemsNeeded;
  private int curCoins;
  private int curGems;
  private GameObject specialItem;
  private itemData[] iEntry;
  private int strengthNameID;
  private float baseCoinIconY;
  private float baseCoinLabelY;
  private float baseGemIconY;
  private float baseGemLabelY;


  public pririTo.ProgressIndicator pIndicator;
  /// <summary>
  /// Finds the manager through ObjectManager by the name "shopManager".
  /// </summary>
  private void Awake()
  {
    DiagnosticManager.AwakeBegin(this);
    sManager = ObjectManager.getGameObject("shopManager").GetComponent<shopManager>();
    DiagnosticManager.AwakeEnd(this);
  }

  public void UpdateGUI(string id)
  {
    updateView(1, id);
  }

  /// <summary>
  /// The id has to parse as an int, otherwise int.Parse throws. Ids at or above the item count are
  /// ignored, and a missing manager skips the update.
  /// </summary>
  public void updateView(float strengthBarAlpha, string id)
  {
    if (sManager == null)
    {
      return;
    }
    iEntry = sManager.iEntry;
    itemID = int.Parse(id);
    if (itemID >= iEntry.Length)
    {
      return;
    }
        
    itemStatus = iEntry[itemID].status;
    checkMark.enabled = false;
    gemCoinGroup.SetActive(true);
    // A completed tiered item has status == cost.Length, so it is stepped back to its last tier
    // for display, and the upgrade button and prices are swapped for a check mark. Example: 4
    // costs and status 4 displays tier 3.
    if (itemStatus == iEntry[itemID].cost.Length && iEntry[itemID].buyMode == 0)
    {
      itemStatus--;
      upgradeButton.SetActive(false);
      checkMark.enabled = true;
      gemCoinGroup.SetActive(false);
    }
    else
    {
      upgradeButton.SetActive(true);
    }

    // A consumable's status is a count, so it always shows tier 0.
    if (iEntry[itemID].buyMode == 1)
    {
	    itemStatus = 0;
    }
		
    if (iEntry[itemID].prefabObject != null)
		{
			// The previous instance is destroyed first, so a card holds at most one spawned
			// prefab.
			if(specialItem)
			{
				Destroy(specialItem);
			}
			specialItem = Instantiate(iEntry[itemID].prefabObject) as GameObject;
			specialItem.transform.parent = gameObject.transform;
			specialItem.transform.localPosition = Vector3.zero;
			specialItem.transform.localScale = Vector3.one;
			itemIcon.enabled = false;
			itemCosts.enabled = false;
			itemText.enabled = false;
			gemIcon.enabled = false;
			lockObject.SetActive(false);
			upgradeButton.SetActive(false);
			itemStrengthBar.gameObject.SetActive(false);
			bgImage.material.mainTexture = iEntry[itemID].itemBG;
			checkMark.enabled = false;
			langManager.instance.setLabelText();
		}
		else
		{
			if(specialItem)
			{
				Destroy(specialItem);
			}
	    // Items without costs return here, which skips the reposition broadcast and lock check at
	    // the end.
	    if (iEntry[itemID].cost.Length == 0)
	    {
		    return;
	    }
	    itemIcon.enabled = true;
	    itemCosts.enabled = true;
	    itemText.enabled = true;
	    upgradeNorm.enabled = true;
	    gemIcon.enabled = true;
	    lockObject.SetActive(true);
			itemStrengthBar.gameObject.SetActive(true);
			// Copying the material keeps this card's texture change from altering a material that
			// other cards share.
			itemIcon.material = new Material(itemIcon.material);
			itemIcon.material.mainTexture = iEntry[itemID].tex[itemStatus];
			itemIcon.material.SetTexture("_Alpha", iEntry[itemID].alpha[itemStatus]);
	    itemCosts.text = hlpManager.nummeric.delimiter(iEntry[itemID].cost[itemStatus].ToString());
      
	    coinsNeeded = iEntry[itemID].coins.Length != 0 ? iEntry[itemID].coins[itemStatus] : 0;
	    gemsNeeded = iEntry[itemID].cost[itemStatus];
	    itemCoins.text = coinsNeeded.ToString();
	    curCoins = sManager.getCointCount();
	    curGems = sManager.getGemCount();
		
	    itemText.text = iEntry[itemID].itemInfo[itemStatus];
	    strengthNameID = iEntry[itemID].strengthBarValues.nameID;
			itemStrengthBarText.text = langManager.instance.getText("shop", iEntry[itemID].name, "title");
	    bgImage.material.mainTexture = iEntry[itemID].itemBG;
			
			// Receives the raw status, not the stepped-back display tier.
			pIndicator.CreateAndHighlightNewest(iEntry[itemID].cost.Length, iEntry[itemID].status);
    }

	  gameObject.BroadcastMessage("Reposition", SendMessageOptions.DontRequireReceiver);
	  StartCoroutine(cObjectLock());
    langManager.instance.swapFonts();
  }

  /// <summary>
  /// Delays the broadcast so the children's lock check runs after this update has finished laying
  /// out the card.
  /// </summary>
  private IEnumerator cObjectLock()
  {
    yield return new WaitForSeconds(0.3125f);
    gameObject.BroadcastMessage("checkObjectLock", SendMessageOptions.DontRequireReceiver);
  }

}
