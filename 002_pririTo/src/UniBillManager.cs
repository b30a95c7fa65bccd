/*
 * Drives in-app purchases through Unibiller and reports every outcome as a Messenger broadcast.
 * Init subscribes to the store events once and starts initialisation when the internet is
 * reachable; resuming the app or loading a level retries it, at most once per 10 seconds, until it
 * succeeds. Purchase and restore requests made before the store is ready are remembered and
 * replayed from onInitialised. With CheckReceipt on, a completed purchase is posted to
 * ReceiptValidationUrl and announced as complete only after the reply is checked.
 */
using UnityEngine;

using pririTo;

public class UniBillManager : Singleton<UniBillManager>
{
    [SerializeField]
    private bool checkReceipt;
    public bool CheckReceipt { get { return checkReceipt; } }

    [SerializeField]
    private bool useSandbox;
    public bool UseSandbox { get { return useSandbox; } }

    [SerializeField]
    private string receiptValidationUrl;
    public string ReceiptValidationUrl { get { return receiptValidationUrl; } }

    /// <summary>
    /// Product id of the purchase awaiting validation. There is only one slot, so a second
    /// completion arriving before the reply overwrites it; each reply or error clears it.
    /// </summary>
    private string checkReceiptForProductId;

    private bool iapInitialized;
    public bool isInitialized { get { return iapInitialized; } }

    private bool restoringPurchase;
    public bool RestoringPurchase { get { return restoringPurchase; } }

    private bool pendingRestore;
    private string pendingProductId;

    /// <summary>
    /// One request object serves every validation. Its handlers are attached in OnEnable and
    /// detached in OnDisable, and it is disposed after each reply or error.
    /// </summary>
    private Http receiptValidationRequest = new Http();
    /// <summary>
    /// Defaults to true and reads false for 10 seconds after each Initialise call, which throttles
    /// ReInit. Its inner value starts false, so it also reads false during the first 10 seconds of
    /// game time.
    /// </summary>
    private TimedBool reInitAllowed = new TimedBool(true, 10);
    
    private void OnEnable()
    {
        receiptValidationRequest.OnResponseReceived += OnReceiptResponseReceived;
        receiptValidationRequest.OnErrorReceived += OnReceiptErrorReceived;
    }

    private void OnDisable()
    {
        receiptValidationRequest.OnResponseReceived -= OnReceiptResponseReceived;
        receiptValidationRequest.OnErrorReceived -= OnReceiptErrorReceived;
    }

    /// <summary>
    /// Success needs both the validation marker and the pending product id somewhere in the reply
    /// text; a reply carrying the marker for a different product counts as a failure. Either way,
    /// both a validation event and a purchase event are broadcast.
    /// </summary>
    private void OnReceiptResponseReceived(string result)
    {
        DebugManager.Log(this, "OnReceiptResponseReceived: " + result);
        if (result.Contains("[receipt_validation_succeeded]") && 
            result.Contains(checkReceiptForProductId))
        {
            Messenger.Broadcast<string>(EventName.InAppPurchase.ReceiptValidationSucceeded, result);
            Messenger.Broadcast<string>(EventName.InAppPurchase.PurchaseComplete, checkReceiptForProductId);
        }
        else
        {
            Messenger.Broadcast<string>(EventName.InAppPurchase.ReceiptValidationFailed, result);
            Messenger.Broadcast<string>(EventName.InAppPurchase.PurchaseFailed, checkReceiptForProductId);
            DebugManager.LogError(this, "OnReceiptResponseReceived: " + result);
        }

        checkReceiptForProductId = string.Empty;

        receiptValidationRequest.Dispose();
    }

    private void OnReceiptErrorReceived(string result)
    {
        DebugManager.Log(this, "OnReceiptErrorReceived: " + result);
        Messenger.Broadcast<string>(EventName.InAppPurchase.ReceiptValidationFailed, result);
        Messenger.Broadcast<string>(EventName.InAppPurchase.PurchaseFailed, checkReceiptForProductId);

        checkReceiptForProductId = string.Empty;

        receiptValidationRequest.Dispose();
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// The initialized flag makes repeat calls return at once. Store events are subscribed even
    /// when offline, so a later Initialise from ReInit, PurchaseProduct or RestoreTransactions
    /// still reaches these handlers.
    /// </summary>
    public override void Init()
    {
        DiagnosticManager.StartBegin(this);

        if (initialized)
            return;

        initialized = true;

        DontDestroyOnLoad(this);

        Unibiller.onBillerReady += onInitialised;
        Unibiller.onPurchaseCompleteEvent += PurchaseComplete;
        Unibiller.onPurchaseFailed += PurchaseFailed;
        Unibiller.onPurchaseRefunded += PurchaseRefunded;
        Unibiller.onTransactionsRestored += TransactionsRestored;

        if (cGlobals.isInternetReachable())
        {
            DebugManager.Log(this, "Init");
            Unibiller.Initialise(null);
            reInitAllowed.Value = false;
        }
        else
        {
            DebugManager.Log(this, "Internet not reachable.");
        }

        DiagnosticManager.StartEnd(this);
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            ReInit();
        }
    }

    void OnLevelWasLoaded()
    {
        ReInit();
    }

    /// <summary>
    /// Retries only when online, outside the 10-second throttle, after Init has run and while the
    /// store is still not initialised.
    /// </summary>
    private void ReInit()
    {
        if (cGlobals.isInternetReachable() == false)
            return;

        if (reInitAllowed.Value == false)
            return;

        if (initialized && !iapInitialized)
        {
            DebugManager.Log(this, "ReInit");
            Unibiller.Initialise(null);
            reInitAllowed.Value = false;
        }
    }

    /// <summary>
    /// Posts the store receipt as the form field receipt, and appends ?sandbox=1 to the URL when
    /// UseSandbox is set. The reply arrives later in OnReceiptResponseReceived or
    /// OnReceiptErrorReceived.
    /// </summary>
    private void ValidateReceipt(Unibill.PurchaseEvent e)
    {
        checkReceiptForProductId = e.PurchasedItem.Id;

        string receiptStr = e.Receipt;
        string URL = receiptValidationUrl;
        if (UseSandbox)
            URL += "?sandbox=1";
        Debug.Log("ValidateReceipt url: " + URL);
        WWWForm form = new WWWForm();
        form.AddField("receipt", receiptStr);
        receiptValidationRequest.Post(URL, form);
    }

    /// <summary>
    /// Offline requests return without any broadcast. The Preferences suffix is added only on the
    /// ready path, so a queued id is stored bare and gets the suffix exactly once, when
    /// onInitialised replays it. The Initialise call here is not throttled by reInitAllowed.
    /// </summary>
    public void PurchaseProduct(string productId)
    {

        if (cGlobals.isInternetReachable() == false)
            return;

        if (iapInitialized)
        {
            productId += Singleton<pririTo.Preferences>.instance.strings.iapSuffix;
            DebugManager.Log(this, "PurchaseProduct: " + productId);
            Messenger.Broadcast(EventName.InAppPurchase.PurchaseInProgress);
            Unibiller.initiatePurchase(productId, "");
        }
        else
        {
            DebugManager.Log(this, "PurchaseProduct pendingProductId: " + productId);
            pendingProductId = productId;
            Unibiller.Initialise(null);
        }
    }

    /// <summary>
    /// Because pendingRestore is cleared first, an offline call also cancels a restore queued
    /// earlier. RestoringPurchase stays true until TransactionsRestored runs.
    /// </summary>
    public void RestoreTransactions()
    {
        pendingRestore = false;

        if (cGlobals.isInternetReachable() == false)
            return;

        if (iapInitialized)
        {
            DebugManager.Log(this, "RestoreTransaction");
            Unibiller.restoreTransactions();
            restoringPurchase = true;
        }
        else
        {
            pendingRestore = true;
            Unibiller.Initialise(null);
        }
    }

    private void RestoreTransactionsOnInit()
    {
        DebugManager.Log(this, "RestoreTransactionsOnInit");
        Unibiller.restoreTransactions();
        pendingRestore = false;
    }

    /// <summary>
    /// Success, with or without errors, marks the store ready, replays a queued restore and then a
    /// queued purchase, and only after that broadcasts InitSucceeded. A critical error drops both
    /// queued requests; any other result leaves them queued for the next attempt.
    /// </summary>
    private void onInitialised(UnibillState result)
    {
        DebugManager.Log(this, "onInitialised: " + result.ToString());

        if (result == UnibillState.SUCCESS || result == UnibillState.SUCCESS_WITH_ERRORS)
        {
            iapInitialized = true;

            if (pendingRestore)
            {
                RestoreTransactionsOnInit();
            }

            if (StringExtension.notNullOrEmpty(pendingProductId))
            {
                PurchaseProduct(pendingProductId);
                pendingProductId = string.Empty;
            }

            Messenger.Broadcast(EventName.InAppPurchase.InitSucceeded);
        }

        if (result == UnibillState.CRITICAL_ERROR)
        {
            DebugManager.Log(this, "onInitialised ERROR: " + result.ToString());
            Messenger.Broadcast(EventName.InAppPurchase.InitFailed);

            UnibillError[] error = Unibiller.Errors;
            foreach (UnibillError err in error)
            {
                Debug.Log("err:" + err.ToString());
            }

            pendingRestore = false;
            pendingProductId = string.Empty;
        }
    }

    /// <summary>
    /// With receipt checking on, PurchaseComplete is broadcast later from
    /// OnReceiptResponseReceived, and only if validation succeeds.
    /// </summary>
    private void PurchaseComplete(Unibill.PurchaseEvent e)
    {
        DebugManager.Log(this, "PurchaseComplete: " + e.PurchasedItem.Id);
        Messenger.Broadcast(EventName.InAppPurchase.PurchaseProgressEnded);
        if (CheckReceipt)
        {
            ValidateReceipt(e);
        }
        else
        {
            Messenger.Broadcast<string>(EventName.InAppPurchase.PurchaseComplete, e.PurchasedItem.Id);
        }
    }

    /// <summary>
    /// A user cancellation gets its own event, separate from other failures.
    /// </summary>
    private void PurchaseFailed(Unibill.PurchaseFailedEvent fail)
    {
        DebugManager.Log(this, "PurchaseFailed: " + fail.Reason);
        Messenger.Broadcast(EventName.InAppPurchase.PurchaseProgressEnded);

        if (fail.Reason == Unibill.PurchaseFailureReason.USER_CANCELLED)
        {
            Messenger.Broadcast<string>(EventName.InAppPurchase.PurchaseCancelled, fail.PurchasedItem.Id);
        }
        else
        {
            Messenger.Broadcast<string>(EventName.InAppPurchase.PurchaseFailed, fail.PurchasedItem.Id);
        }
    }

    private void PurchaseRefunded(PurchasableItem obj)
    {
        DebugManager.Log(this, "PurchaseRefunded: " + obj.Id);
        Messenger.Broadcast<string>(EventName.InAppPurchase.PurchaseRefunded, obj.Id);
    }

    /// <summary>
    /// The result is sent as text, True or False, from bool.ToString.
    /// </summary>
    private void TransactionsRestored(bool result)
    {
        DebugManager.Log(this, "TransactionsRestored: " + result);
        restoringPurchase = false;
        Messenger.Broadcast<string>(EventName.InAppPurchase.TransactionsRestored, result.ToString());
    }
}
