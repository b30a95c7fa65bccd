/*
 * Binds a GameObject to one store product. The id defaults to the GameObject's name and gets the
 * Preferences suffix in Start. Once the store is ready, at Start or on InitSucceeded, the item is
 * looked up and sent to this GameObject as serializeGUI. When this object's own purchase completes
 * and the item is non-consumable, Deactivate is sent.
 */
using UnityEngine;

using pririTo;

public class UniBillProduct : MonoBehaviour 
{
    public string productId;
    private PurchasableItem product;

	void Start () 
    {
        DiagnosticManager.StartBegin(this);
        
        if (productId == string.Empty)
        {
            productId = this.gameObject.name;
        }
        productId += Singleton<pririTo.Preferences>.instance.strings.iapSuffix;
        updateObject();

        DiagnosticManager.StartEnd(this);

	}

    void OnEnable()
    {
        Messenger.AddListener(EventName.InAppPurchase.InitSucceeded, updateObject);
        Messenger.AddListener<string>(EventName.InAppPurchase.PurchaseComplete, purchaseComplete);
    }

    void OnDisable()
    {
        Messenger.RemoveListener(EventName.InAppPurchase.InitSucceeded, updateObject);
        Messenger.RemoveListener<string>(EventName.InAppPurchase.PurchaseComplete, purchaseComplete);
    }

	public void updateObject () 
    {
        if (!Singleton<UniBillManager>.instance.isInitialized)
            return;

		product = Unibiller.GetPurchasableItemById(productId);
		if (product != null)
		{
			// SendMessage is called without DontRequireReceiver, so some component on this
			// GameObject must implement serializeGUI, or Unity logs an error.
			this.SendMessage("serializeGUI", product);
		}
        else
        {
            DebugManager.LogError(this, productId + " InApp-Product not found!");
        }
	}

    public void purchaseComplete(string purchasedProductId)
    {
        if (productId == purchasedProductId)
        {
            product = Unibiller.GetPurchasableItemById(productId);

            if (product != null)
            {
                // Consumable products leave the object untouched.
                if (product.PurchaseType == PurchaseType.NonConsumable)
                {
                    DebugManager.Log(this, "product.PurchaseType == PurchaseType.NonConsumable");
                    this.gameObject.SendMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
                }
            }

        }

    }


}
