/*
 * Offers a paid continue. Create loads the GUI/SaveMeButton prefab from Resources, instantiates it
 * and records the host object to notify. In the editor, SaveMe tells the host to respawn at once.
 * Elsewhere it starts a purchase of the saveme_01 product, shows the activity view and broadcasts
 * Deactivate to the button's children. While the component is enabled it listens on Messenger for
 * purchase complete, failed and cancelled events. Failure and cancel both broadcast Activate again
 * and hide the activity view. Close sends SaveMeButtonElapsed to the host and destroys the button.
 */
using UnityEngine;
using pririTo;

public class SaveMeButton : MonoBehaviour 
{

    public GameObject buttonObject;
    float destroyAfterSeconds;
    float timer;

    GameObject hostObject;
    bool stopTimer;

    /// <summary>
    /// Registration is paired with the removals in OnDisable, so a disabled or destroyed button no
    /// longer receives purchase results.
    /// </summary>
    protected void OnEnable() {
        Messenger.AddListener<string>(EventName.InAppPurchase.PurchaseComplete, GiveAward);
        Messenger.AddListener<string>(EventName.InAppPurchase.PurchaseFailed, PurchaseFailed);
        Messenger.AddListener<string>(EventName.InAppPurchase.PurchaseCancelled, PurchaseCancelled);
    }

    /// <summary>
    /// Raises the disable event. Remove Event Listener
    /// </summary>
    protected void OnDisable() {
        Messenger.RemoveListener<string>(EventName.InAppPurchase.PurchaseComplete, GiveAward);
        Messenger.RemoveListener<string>(EventName.InAppPurchase.PurchaseFailed, PurchaseFailed);
        Messenger.RemoveListener<string>(EventName.InAppPurchase.PurchaseCancelled, PurchaseCancelled);
    }
    
    /// <summary>
    /// On failure the NotificationView opens with the localized purchaseFailed text and closes
    /// after five seconds; the children that SaveMe deactivated are then re-enabled.
    /// </summary>
    void PurchaseFailed(string error) {
        gameObject.GetComponent<ViewManager>().OpenView("NotificationView");
        GUIView notificationView = gameObject.GetComponent<ViewManager>().GetView("NotificationView") as GUIView;
        notificationView.SetLocalizedText("text", "purchaseFailed", null);
        gameObject.GetComponent<ViewManager>().CloseViewAfter("NotificationView", 5.0f);

        gameObject.BroadcastMessage("Activate");
        stopTimer = false;

        cGlobals.hideActivityView();
    }

    void PurchaseCancelled(string error) {
        stopTimer = false;
        gameObject.BroadcastMessage("Activate");
        cGlobals.hideActivityView();
    }

    void GiveAward(string productId) {
        
        // This is a substring test, so any product id containing saveme_01 counts; completions for
        // other products are ignored here and leave the activity view as it is.
        if(productId.Contains("saveme_01")) {
            if(hostObject != null) {
                // The host gets the same respawn message as the editor path in SaveMe, and
                // DontRequireReceiver keeps a host without that method from raising an error.
                hostObject.SendMessage("RespawnAfterSaveMePurchase", SendMessageOptions.DontRequireReceiver);
            }   

            cGlobals.hideActivityView();

            Singleton<cGlobals>.instance.LogEventWithLevelData("SaveMe_Bought");
        }
    }

    /// <summary>
    /// Logs and returns null when the prefab is missing, so callers must check the result before
    /// using it.
    /// </summary>
    public static SaveMeButton Create(float destroyAfterSeconds, GameObject hostObject) {
        GameObject saveMeButton = Resources.Load("GUI/SaveMeButton") as GameObject;
        if(saveMeButton == null) {
            DebugManager.LogError("SaveMeButton", "SaveMeButton Component requires a 'SaveMeButton' prefab in Resources/GUI");
            return null;
        }

        GameObject saveMeButtonObject = Instantiate(saveMeButton) as GameObject;
        SaveMeButton saveMeButtonClone = saveMeButtonObject.GetComponent<SaveMeButton>();
        saveMeButtonClone.destroyAfterSeconds =  destroyAfterSeconds;
        saveMeButtonClone.hostObject = hostObject;
        saveMeButtonClone.timer = 0f;

        return saveMeButtonClone;
    }

    public void Destroy() {
        Destroy(gameObject);
    }

    public void SaveMe() {
        if(cGlobals.isPlatformEditor()) {
            
            if(hostObject != null) {
                hostObject.SendMessage("RespawnAfterSaveMePurchase", SendMessageOptions.DontRequireReceiver);
            }
        } else {
            
            Singleton<UniBillManager>.instance.PurchaseProduct("saveme_01");
            
            cGlobals.showActivityView();
            
            gameObject.BroadcastMessage("Deactivate");           
        }
        
        
    }

    public void Close() {
        hostObject.SendMessage("SaveMeButtonElapsed", SendMessageOptions.DontRequireReceiver);
        Destroy();
    }
}
