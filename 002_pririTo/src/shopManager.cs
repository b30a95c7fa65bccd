/*
 * Runs a shop of upgradeable items. The active item array comes from a per-language data source
 * and is handed to a data adapter for display. Next, previous and jump calls move the current item
 * and its price tier. Coin and gem balances are cached in tcc and tgc, refreshed from
 * ResourceManager on Start and on resource-change events, and used both to gate upgrades and to
 * make the shop button blink when something is affordable. tryUpgrade checks the balances and
 * either broadcasts a shortage or calls upgradeItem, which deducts the price, advances the item's
 * status, saves it, animates and broadcasts ItemBought. Start relies on Awake having loaded iEntry
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using pririTo;

using ResourceId = System.String;
using ItemId = System.String;
using EffectId = System.String;
using EventId = System.String;
// End of backwards compatability block for pre-string Ids.

[System.Serializable]
public class shopManager : MonoBehaviour, IDataProvider
{
  /// <summary>
  /// Assigned at the end of Awake; if several managers wake, the last one overwrites it.
  /// </summary>
  public static shopManager instance;
  public GameObject shopButton;
  public GameObject shopGUI;
  public GameObject resourceObject;
  public GameObject upgradeButton;
  public GameObject[] objToDeactivate;
  public GameObject itemBoughtReceiver;
  /// <summary>
  /// Indexed by language ID. Each entry's dataSourceObject array holds one object per item
  /// category, whose itemEntry component supplies that category's items. Category 0 is loaded on
  /// wake, and categories 0 and 3 are scanned for affordable items.
  /// </summary>
  public DataSource[] dataSource;
  public GameObject[] dataSourceButtons;
  /// <summary>
  /// Items currently on display; replaced by setDataSource and modified by setText and upgradeItem.
  /// </summary>
  public itemData[] iEntry;
  int[] iOrder;
  public DataAdapter dataAdapter = null;
  public List<strengthBarData> strengthBarValues = new List<strengthBarData>();
  /// <summary>
  /// tcc caches the coin balance and tgc the gem balance; they are refreshed only in Start,
  /// ResourceChanged and upgradeItem.
  /// </summary>
  int tcc = 0; // total
  int tgc = 0;
  int cost = 0;
  int currentIndex = 0;
  int _currentItem = 0;
  /// <summary>
  /// Price tier of the current item: its status clamped to the last cost index, so a completed item
  /// (status == cost.Length) still indexes its final price.
  /// </summary>
  int iStatus = 0;
  /// <summary>
  /// Loaded from the "btS" key of the saved "sval" table, and forced to 3 once the saved
  /// reachedLevel is above 1.
  /// </summary>
  int baseTutorStatus = 0;
  /// <summary>
  /// Gates touch navigation and both jumpToItem overloads, but not jumpToFirstItem; Start turns it
  /// on.
  /// </summary>
  bool scrollActive = false;
  int langID = 0;
  private Dictionary<string, GameObject> regObjects = new Dictionary<string, GameObject>();
  public int currentItem
  {
    get { return _currentItem; }
    set { _currentItem = value; }
  }
  public static Action<itemData, int, int> itemBoughtEvent;
  private bool premiumPrizesSet = false;
  private ListViewSlider listViewSlider;
  /// <summary>
  /// iEntry has to be loaded from the language's first category before ProvideData hands it to the
  /// adapter.
  /// </summary>
  void Awake()
  {
    DiagnosticManager.AwakeBegin(this);
    GetDataAdapter();
    listViewSlider = shopGUI.GetComponent<ListViewSlider>();
    langID = langManager.getLangID();
    iEntry = dataSource[langID].dataSourceObject[0].GetComponent<itemEntry>().enterItems;
    currentItem = 0;
    currentIndex = 0;
    ProvideData();
    cGlobals.hideActivityView();
    instance = this;
    DiagnosticManager.AwakeEnd(this);
  }
  public void RemoveShopButtonBlink()
  {
    shopButton.GetComponent<nGuiButton>().removeBlink();
  }

  public void GetDataAdapter()
  {
  }

  public void ProvideData()
  {
    dataAdapter.SetData(iEntry);
  }

  /// <summary>
  /// Subscriptions are paired with removals in OnDisable, so a disabled or destroyed manager
  /// receives no award, resource or purchase callbacks.
  /// </summary>
  public void OnEnable()
  {
    AwardManager.awardReceivedEvent += resAwarded;
    ResourceManager.resourceChangedEvent += ResourceChanged;
    Messenger.AddListener<string>(EventName.InAppPurchase.PurchaseComplete, purchaseSucceeded);
  }
  public void OnDisable()
  {
    AwardManager.awardReceivedEvent -= resAwarded;
    ResourceManager.resourceChangedEvent -= ResourceChanged;
    Messenger.RemoveListener<string>(EventName.InAppPurchase.PurchaseComplete, purchaseSucceeded);
  }
  /// <summary>
  /// Updates whichever cached balance changed, then re-runs the affordability scan for either one.
  /// The blink is only ever added here; RemoveShopButtonBlink clears it.
  /// </summary>
  private void ResourceChanged(string resourceId)
  {
    if (resourceId == "totalGemCount")
    {
      tgc = ResourceManager.instance.getResourceValue("totalGemCount");
    }
    if (resourceId == "coinCount")
    {
      tcc = ResourceManager.instance.getResourceValue("coinCount");
    }
    if (resourceId == "coinCount"
      || resourceId == "totalGemCount")
    {
      if (checkForNewItems() && shopButton)
      {
        shopButton.GetComponent<nGuiButton>().addBlink();
      }
    }

  }
  public void setDataSource(forwardFuncDef data)
  {
    setDataSource(data.paramInt[0]);
  }
  /// <summary>
  /// Switches to the given category for the current language, resets the selection to its first
  /// item, ticks that category's checkbox, reloads texts and pushes the new array to the adapter.
  /// An index outside dataSourceObject or dataSourceButtons throws.
  /// </summary>
  public void setDataSource(int index)
  {
    iEntry = dataSource[langManager.getLangID()].dataSourceObject[index].GetComponent<itemEntry>().enterItems;
    currentItem = 0;
    currentIndex = 0;
    UICheckbox b = dataSourceButtons[index].GetComponent<UICheckbox>();
    b.isChecked = true;
    setText();
    updateView();
  }
  /// <summary>
  /// Objects are keyed by name; if a name is already present, the first object registered under it
  /// is kept.
  /// </summary>
  public void registerObject(GameObject gObj)
  {
    if (regObjects.ContainsKey(gObj.name))
    {
    }
    else
    {
      regObjects.Add(gObj.name, gObj);
    }
  }

  private int getCurrentStrengthValue(int index)
  {
    int sVal = 0;
    for (int i = 0; i < iEntry[index].status; i++)
    {
      if (i == iEntry[index].cost.Length)
        break;
      sVal += iEntry[index].strengthBarValues.addStrength[i];
    }
    return sVal;
  }
  private int getCurrentPotionValue(int index)
  {
    int potVal = 1;
        
    return potVal;
  }
  private int updateCurrentStrengthValue(int index)
  {
    int sVal = 0;
    return sVal;
  }
  private int getAddStrengthValue(int index)
  {
    int valIndex = iEntry[index].status;
    if (valIndex == iEntry[index].cost.Length)
      valIndex--;
    return iEntry[index].strengthBarValues.addStrength[valIndex];
  }
  /// <summary>
  /// Fills every itemInfo slot j from the "shop" text table using the item's name and the key
  /// "status"+j. The length of itemInfo in the data therefore decides how many tier texts are
  /// fetched.
  /// </summary>
  public void setText()
  {
    int lid = langManager.getLangID();
    for (int i = 0; i < iEntry.Length; i++)
    {
      int len = iEntry[i].itemInfo.Length;
      for (int j = 0; j < len; j++)
      {
        string tmp = langManager.instance.getText("shop", iEntry[i].name, "status" + j.ToString());
        iEntry[i].itemInfo[j] = tmp;
      }
    }
  }

  private void SetNewPrizes()
  {
    for (int i = 0; i < iEntry.Length; i++)
    {
      int l = iEntry[i].cost.Length;
      for (int j = 0; j < l; j++)
      {
        iEntry[i].cost[j] = iEntry[i].cost[j] / 10;
      }
    }
  }

  private void SetPremiumPrizes()
  {
  }


  public int GetBaseTutorStatus()
  {
    return baseTutorStatus;
  }

  /// <summary>
  /// The saved "btS" value is used unless reachedLevel is above 1, which forces 3. Both reads cast
  /// to int and assume the stored values are boxed ints.
  /// </summary>
  void Start()
  {
    DiagnosticManager.StartBegin(this);
    currentIndex = 0;
    currentItem = 0;
    // Example: an item with 3 costs and status 3 gets iStatus 2.
    iStatus = Mathf.Min(iEntry[currentItem].status, iEntry[currentItem].cost.Length - 1);
    scrollActive = true;
    Hashtable ht = gCodec.load("sval");
    if (ht != null)
    {
      int reachedLevel = 0;
      if (ht.Contains("reachedLevel"))
      {
        reachedLevel = (int)ht["reachedLevel"];
      }
      if (ht.Contains("btS"))
      {
        baseTutorStatus = (int)ht["btS"];
      }
      if (reachedLevel > 1)
        baseTutorStatus = 3;
    }
    tgc = ResourceManager.instance.getResourceValue("totalGemCount");
    tcc = ResourceManager.instance.getResourceValue("coinCount");
    if (checkForNewItems() && shopButton)
    {
      shopButton.GetComponent<nGuiButton>().addBlink();
    }
    setText();
    updateView();
    DiagnosticManager.StartEnd(this);
  }

  public int GetTutorStatus()
  {
    return baseTutorStatus;
  }
  //----------------------------------------------------------------
  public void ActivateScroll()
  {
    scrollActive = true;
  }

  public void DeactivateScroll()
  {
    scrollActive = false;
  }

  /// <summary>
  /// Coins are checked before gems, and the check stops at the first shortage. That shortage stores
  /// the missing amount under "Shop_MissingResource", broadcasts NotEnoughResources with the
  /// resource id, and returns without buying. Items without a coins array cost 0 coins. The item
  /// needs a non-empty cost array, otherwise iStatus becomes -1.
  /// </summary>
  public void tryUpgrade()
  {
    iStatus = Mathf.Min(iEntry[currentItem].status, iEntry[currentItem].cost.Length - 1);

    VariablesConsole.instance.AddVariable("currentItem: ", currentItem.ToString());
    VariablesConsole.instance.AddVariable("iStatus: ", iStatus.ToString());

    int coins;
    if (iEntry[currentItem].coins.Length != 0)
    {
      coins = iEntry[currentItem].coins[iStatus];
    }
    else
    {
      coins = 0;
    }

    dBoxData.textReplacer = new Hashtable();
    dBoxData.textReplacer.Clear();

    // Placeholders for the confirmation text, filled with this tier's coin and gem prices.
    dBoxData.textReplacer.Add("[coins]", coins);
    dBoxData.textReplacer.Add("[gems]", iEntry[currentItem].cost[iStatus]);
    VariablesConsole.instance.AddVariable("currentItem: ", currentItem.ToString());
    VariablesConsole.instance.AddVariable("iStatus: ", iStatus.ToString());

    if (tcc < coins)
    {
      GlobalValueManager.instance.SetData("Shop_MissingResource", coins.ToString());
      Messenger.Broadcast<string>(EventName.ShopManager.NotEnoughResources, "coinCount");

      return;
    }
    if (tgc < iEntry[currentItem].cost[iStatus])
    {
      GlobalValueManager.instance.SetData("Shop_MissingResource", iEntry[currentItem].cost[iStatus].ToString());
      Messenger.Broadcast<string>(EventName.ShopManager.NotEnoughResources, "totalGemCount");
      return;
    }
    upgradeItem();
  }
    
  /// <summary>
  /// A zero or negative gem price ends the call silently. Resources are reloaded and balances
  /// re-read instead of trusting the cache; only gems are re-checked here.
  /// </summary>
  void upgradeItem()
  {
    if (iEntry[currentItem].cost[iStatus] <= 0)
    {
      return;
    }

    ResourceManager.instance.loadResources();
    tgc = ResourceManager.instance.getResourceValue("totalGemCount");
    tcc = ResourceManager.instance.getResourceValue("coinCount");
    int cLenth = iEntry[currentItem].cost.Length;
    if (iStatus < cLenth && tgc >= iEntry[currentItem].cost[iStatus])
    {
      tgc -= iEntry[currentItem].cost[iStatus];
      if (iEntry[currentItem].coins.Length != 0)
        tcc -= iEntry[currentItem].coins[iStatus];

      SendMessage("playSound", "cash");
      // buyMode 0 is a tiered upgrade. Status goes up by one, and buying the last tier moves it to
      // cost.Length and sets complete. Example: with 3 costs and status 2, status becomes 3,
      // complete is set and cost becomes 0.
      if (iEntry[currentItem].buyMode == 0)
      {
        if (iEntry[currentItem].status < cLenth - 1)
          iEntry[currentItem].status += 1;
        else
        {
          iEntry[currentItem].status += 1;
          iEntry[currentItem].complete = true;
        }
        iStatus = iEntry[currentItem].status;
        if (iStatus < cLenth)
        {
          cost = iEntry[currentItem].cost[iStatus];
        }
        else
        {
          cost = 0;
        }

        ResourceManager.instance.setResourceValue("coinCount", tcc);
        ResourceManager.instance.setResourceValue("totalGemCount", tgc);
        ResourceManager.instance.saveResources();

        // save merges this item's "<name>St" key into "sval".
        gCodec.createNewTable();
        gCodec.addValue(iEntry[currentItem].name + "St", iStatus);
        gCodec.save("sval");
      }
      else if (iEntry[currentItem].buyMode == 1)
      {
        // buyMode 1 is a consumable. Its count lives in a resource named after the item and is not
        // stored in "sval". Example: a saved count of 4 makes the status 5.
        int resID = 0;

        resID = ResourceManager.instance.getResourceValue(iEntry[currentItem].name);
        resID += 1;
        iEntry[currentItem].status = resID;
        ResourceManager.instance.setResourceValue("totalGemCount", tgc);
        ResourceManager.instance.setResourceValue("coinCount", tcc);
        ResourceManager.instance.setResourceValue(iEntry[currentItem].name, resID);
        ResourceManager.instance.saveResources();
      }

      // analytics!
      EventTracker.LogEvent("ShopItemUpgrade_" + iEntry[currentItem].name);
      // Achievement progress counts every purchase, tiered or consumable.
      AchievementManager.instance.addCount("buyItems");
      updateGUIView();
      StartCoroutine(StartShopItemAnimation());

      // The payload is "<name>:<status>" after the update, so tiered items report the new tier and
      // consumables the new count.
      Messenger.Broadcast<string>(EventName.ShopManager.ItemBought, iEntry[currentItem].name + ":" + iEntry[currentItem].status);
    }
  }
    
  /// <summary>
  /// Blocks all buttons for about 5.15 seconds (3.8 + 1.1 + 0.25) while the texture of the tier
  /// just bought zooms over a darkened layer, then re-enables them.
  /// </summary>
  IEnumerator StartShopItemAnimation()
  {
    cGlobals.disableAllButtonInteraction();

    // Status was already advanced, so status - 1 is the tier just bought. It is clamped to 0 and
    // to the last texture so completed items and consumables still index a valid texture.
    int lastStatus = iEntry[currentItem].status - 1;
    if (lastStatus < 0)
    {
      lastStatus = 0;
    }
    Texture2D lastItemTex = iEntry[currentItem].tex[Mathf.Min(lastStatus, iEntry[currentItem].tex.Length - 1)];
    GameObject ShopItemAnim = ObjectManager.getGameObject("ShopItemAnim");
    GameObject ShopItemAnimBlackLayer = ObjectManager.getGameObject("ShopItemAnimBlackLayer");
    ParticleSystem ShopItemAnimParticles = ObjectManager.getGameObject("ShopItemAnimParticles").GetComponent<ParticleSystem>();

    UITexture uiTex = ShopItemAnim.GetComponent<UITexture>();
    uiTex.mainTexture = lastItemTex;
    uiTex.enabled = true;

    // On Android and in the macOS editor, a separate alpha texture named "<texture>_alpha" under
    // images/alpha is loaded into the "_Alpha" slot.
    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor)
    {
      Texture2D alphaTex = Resources.Load<Texture2D>("images/alpha/" + lastItemTex.name + "_alpha");
      uiTex.material.SetTexture("_Alpha", alphaTex);
    }

    GuiAction.SetAlpha(ShopItemAnim, 1f);

    TweenScale.Begin(ShopItemAnim, 2f, new Vector3(450f, 450f, 1f)).method = UITweener.Method.EaseOut;
    TweenPosition.Begin(ShopItemAnim, 2f, new Vector3(-70, -51f, -300f)).method = UITweener.Method.EaseOut;

    ShopItemAnimParticles.Play();
    ShopItemAnimBlackLayer.SetActive(true);

    GuiAction.FadeTo(ShopItemAnimBlackLayer, 0.5f, 0.55f);

    yield return new WaitForSeconds(3.8f);

    GuiAction.FadeOut(ShopItemAnim, 0.5f);
    GuiAction.FadeTo(ShopItemAnimBlackLayer, 0.5f, 0f);

    yield return new WaitForSeconds(1.1f);
		
    ShopItemAnim.SendMessage("ResetTransform");
    ShopItemAnimParticles.Stop();

    yield return new WaitForSeconds(0.25f);

    ShopItemAnimBlackLayer.SetActive(false);
    cGlobals.enableAllButtonInteraction();
  }

  void updateView()
  {
    ProvideData();
  }

  void updateGUIView()
  {
    shopGUI.BroadcastMessage("updateContent");
  }

  IEnumerator updateViewDelayed()
  {
    yield return new WaitForSeconds(0.01f);
    ProvideData();
  }

  public void closeShop()
  {
    shopGUI.BroadcastMessage("DeactivateSlider");
  }

  /// <summary>
  /// Only resets the selection and re-pushes data; the active category stays as it was.
  /// </summary>
  public void openShop()
  {
    shopGUI.BroadcastMessage("ActivateSlider");
    currentIndex = 0;
    currentItem = 0;
    updateView();
  }
    
  public void activateSlider()
  {
    shopGUI.BroadcastMessage("ActivateSlider");
  }

  /// <summary>
  /// Returns true at the first tiered, incomplete item whose current tier is covered by the live
  /// ResourceManager balances rather than the cache; consumables never count. Example: 50 gems, a
  /// tier costing 40 gems and no coins array gives a coin price of 0, so the result is true.
  /// </summary>
  bool checkForNewItemsInDataSource(itemData[] iData)
  {
    int l = iData.Length;
    for (int i = 0; i < l; i++)
    {
      itemData tD = iData[i];
      if (tD.buyMode == 0 && !tD.complete)
      {
        int nLen = tD.cost.Length;
        int currentStatus = Mathf.Clamp(tD.status, 0, nLen - 1);
        if (ResourceManager.instance.getResourceValue("totalGemCount") >= tD.cost[currentStatus])
        {
          int localCoins = tD.coins.Length != 0 ? tD.coins[currentStatus] : 0;
          if (ResourceManager.instance.getResourceValue("coinCount") >= localCoins)
          {
            Debug.Log("newItem TRUE: " + tD.name);
            return true;
          }
        }
      }
    }
    Debug.Log("NO NEW ITEM!");
    return false;
  }
  /// <summary>
  /// Scans category 0 and, only if nothing there is affordable, category 3 of the current language,
  /// whichever category is on screen.
  /// </summary>
  bool checkForNewItems()
  {
    itemData[] iData = dataSource[langManager.getLangID()].dataSourceObject[0].GetComponent<itemEntry>().enterItems;
    if (!checkForNewItemsInDataSource(iData))
    {
      iData = dataSource[langManager.getLangID()].dataSourceObject[3].GetComponent<itemEntry>().enterItems;
      return checkForNewItemsInDataSource(iData);
    }
    return true;
  }

  public void prevItemTouch(forwardFuncDef param)
  {
    if (!scrollActive)
      return;
    prevItem();
  }
  public void nextItemTouch(forwardFuncDef param)
  {
    if (!scrollActive)
      return;
    nextItem();
  }
  /// <summary>
  /// Wraps from the first item to the last and slides the list backward. nextItem mirrors this,
  /// wrapping from the last item to 0.
  /// </summary>
  public void prevItem()
  {
    if (!scrollActive)
      return;

    currentIndex--;
    if (currentIndex < 0)
    {
      currentIndex = iEntry.Length - 1;
    }
    currentItem = currentIndex;
    listViewSlider.SlideBackward();
    selectItemPrice();
  }
  public void nextItem()
  {
    if (!scrollActive)
      return;
    currentIndex++;
    if (currentIndex >= iEntry.Length)
    {
      currentIndex = 0;
    }
    currentItem = currentIndex;
    listViewSlider.SlideForward();
    selectItemPrice();
  }

  /// <summary>
  /// Ignores scrollActive and does not move the slider.
  /// </summary>
  public void jumpToFirstItem()
  {
    currentIndex = 0;
    currentItem = currentIndex;
    selectItemPrice();
  }

  /// <summary>
  /// The index is not range-checked; one outside iEntry throws in selectItemPrice.
  /// </summary>
  public void jumpToItem(int index)
  {
    if (!scrollActive)
      return;
    currentIndex = index;
    currentItem = currentIndex;
    selectItemPrice();
  }

  /// <summary>
  /// Items with no costs leave the previous iStatus and cost unchanged.
  /// </summary>
  void selectItemPrice()
  {
    if (iEntry[currentItem].cost.Length > 0)
    {
      iStatus = Mathf.Min(iEntry[currentItem].status, iEntry[currentItem].cost.Length - 1);
      cost = iEntry[currentItem].cost[iStatus];
    }
  }

  public void jumpToItem(forwardFuncDef param)
  {
    if (!scrollActive)
      return;
    currentIndex = param.paramInt[0];
    currentItem = currentIndex;
    selectItemPrice();
  }

  public strengthBarData getStrengthBarValues(int strengthBarID)
  {
    return strengthBarValues[strengthBarID];
  }

  /// <summary>
  /// For consumables this is the owned count; for tiered items it is the tier reached.
  /// </summary>
  public int getPotionsCount(int itemID)
  {
    return iEntry[itemID].status;
  }

  /// <summary>
  /// Returns the cached balance, which may lag behind ResourceManager until the next refresh.
  /// </summary>
  public int getCointCount()
  {
    return tcc;
  }
  public int getGemCount()
  {
    return tgc;
  }
  public int getBuyMode(int itemID)
  {
    return iEntry[itemID].buyMode;
  }

  public void boxOk(forwardFuncDef param)
  {		
    ViewManager.GetViewManager("GUI-FSM").SendEvent("backToShop");
  }
        
  public void backToMap()
  {
    Application.LoadLevel("gameMap");
  }

  public void buyInAppProductAndCloseAll_Chin(string productId)
  {
    shopGUI.BroadcastMessage("DeactivateSlider");
    cGlobals.showActivityView();
  }

  /// <summary>
  /// The purchase result arrives later through the PurchaseComplete message, which OnEnable routes
  /// to purchaseSucceeded.
  /// </summary>
  public void buyInAppProductAndCloseAll(ItemId productId)
  {
    UniBillManager.instance.PurchaseProduct(productId);
    shopGUI.BroadcastMessage("DeactivateSlider");
    cGlobals.showActivityView();
  }
  public void buyInAppProduct(ItemId productId)
  {
    UniBillManager.instance.PurchaseProduct(productId);
    cGlobals.showActivityView();
  }
  public void buyInAppProduct_Chin(ItemId productId)
  {
    cGlobals.showActivityView();
  }
    
  /// <summary>
  /// Every completed product, "premium" or not, ends up setting the iap flag.
  /// </summary>
  public void purchaseSucceeded(string productId)
  {
    if (productId == "premium")
    {
    }
    saveIapEntry();
  }
    
  public void TransactionsRestored(bool result)
  {
  }


  public void resAwarded(AwardManager.Award aw)
  {
  }


  /// <summary>
  /// Writes "iap" = 1 only when a "sval" table already exists and lacks the key; with no saved
  /// table, nothing is written.
  /// </summary>
  public void saveIapEntry()
  {
    Hashtable ht = gCodec.load("sval");
    if (ht != null && !ht.Contains("iap"))
    {
      gCodec.createNewTable();
      gCodec.addValue("iap", 1);
      gCodec.save("sval");
    }
  }
    
  /// <summary>
  /// True only when "sval" exists and its "iap" value is the int 1.
  /// </summary>
  public bool isIapDone()
  {
    Hashtable ht = gCodec.load("sval");
    if (ht != null && ht.Contains("iap") && (int)ht["iap"] == 1)
    {
      return true;
    }
    return false;
  }
    
  /// <summary>
  /// Serializable so each language's category objects can be set in the inspector.
  /// </summary>
  [System.Serializable]
  public class DataSource
  {
    public GameObject[] dataSourceObject;
  }
    
}
