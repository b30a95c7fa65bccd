/*
 * Tracks the player's life count, which is stored as a ResourceManager resource under
 * lifeResourceKey, and refills it by one life each time a pririTo timer of timeUntilLifeAdd runs
 * out. Init creates the timer and starts it unless lives are already full. AddLife stops the timer
 * when the count reaches the maximum, and SubLife starts it again. On every TimeManager time
 * change, CalculateLife turns offline time plus the time already run on the timer into lives.
 * While inactive, timer callbacks, time changes and life changes are ignored.
 */
using UnityEngine;
using pririTo;
using static pririTo.Enums;


public class LifeManager : Singleton<LifeManager>, IActivateable
{
    [SerializeField]
    private string lifeResourceKey;
    [SerializeField]
    private string lifeAwardKey;
    [SerializeField]
    private int lifeAwardCount;
    [SerializeField]
    private int timeUntilLifeAdd;   // in s
    [SerializeField]
    private int maxLifeCount;
    /// <summary>
    /// Changing the maximum does not clamp the stored count or touch the timer; the new value only
    /// takes effect on the next AddLife or isLifeFull call.
    /// </summary>
    public int MaxLifeCount { get { return maxLifeCount; } set { maxLifeCount = value; } }

    bool active = false;
    pririTo.Timer lifeTimeLeft;

#region Init
    void Awake()
    {
        Init();
    }

    void OnEnable()
    {
        // A new Callback wraps TimeChanged on each call; the removal in OnDisable still matches
        // because delegates compare equal by target and method.
        Messenger.AddListener(EventName.TimeManager.TimeChanged, new Callback(TimeChanged));
        Messenger.AddListener<string>(EventName.InAppPurchase.PurchaseComplete, GiveAward);
    }

    void OnDisable()
    {
        Messenger.RemoveListener(EventName.TimeManager.TimeChanged, new Callback(TimeChanged));
        Messenger.RemoveListener<string>(EventName.InAppPurchase.PurchaseComplete, GiveAward);
    }

    public override void Init()
    {
        DiagnosticManager.StartBegin(this);
        // Later calls return here, so the timer is created and its finish handler attached only
        // once.
        if (initialized)
            return;
        initialized = true;

        // Passing the component keeps its whole GameObject alive across scene loads.
        DontDestroyOnLoad(this);

        // create timer
        lifeTimeLeft = TimerController.instance.Create("lifeTimeLeft", timeUntilLifeAdd, 0, true, Update.FixedUpdate);
        lifeTimeLeft.OnTimerFinished = timerFinishedInGame;


        // Activate runs first so active is true; the timer is then stopped again if the stored
        // count already reaches the maximum.
        Activate();

        if (isLifeFull())
            turnTimerOff();
        DiagnosticManager.StartEnd(this);
    }
    #endregion

    #region IActivateable Members

    public void Activate()
    {
        turnTimerOn();
        active = true;
    }

    public void Deactivate()
    {
        turnTimerOff();
        active = false;
    }

    #endregion

    void GiveAward(string productId)
    {
        // Only the purchase whose product id equals lifeAwardKey grants lives; every other product
        // is ignored.
        if (productId == lifeAwardKey)
            AddLife(lifeAwardCount);
    }

    void timerFinishedInGame()
    {
        if (!active)
            return;
        // The timer is restarted at the full interval and persisted, so regeneration continues
        // from there after a restart.
        AddLife(1);
        // reset timer
        lifeTimeLeft.SetTime(timeUntilLifeAdd);
        // save timer state
        lifeTimeLeft.SavePersistent();
    }

    void TimeChanged()
    {
        if (!active)
            return;

        CalculateLife();
        // After the offline catch-up, a timer that has already finished is reset and persisted so
        // that it does not stay in the finished state.
        if (lifeTimeLeft.HasTimerFinished())
        {
            lifeTimeLeft.ResetTimer();
            lifeTimeLeft.SavePersistent();
        }


    }

    void CalculateLife()
    {
        // check offlintime
        TimeManager timeManager = TimeManager.instance;
        // Runs only when TimeManager reports offline time above zero; otherwise the timer keeps
        // its current value.
        if (timeManager.LocalOfflineTime > 0)
        {
            float restTime = 0;
            float offlineTime = timeManager.LocalOfflineTime;
            Debug.Log("offlineTime: " + offlineTime);
            // GetTime is divided by 1000 before subtracting. Example: timeUntilLifeAdd 300 and
            // GetTime() 120000 give 300 - 120 = 180 already run; with 500 offline the total is
            // 680.
            float localElapsedTime = timeUntilLifeAdd - (int)(lifeTimeLeft.GetTime() / 1000f);
            float totalElapsedTime = offlineTime + localElapsedTime;
            Debug.Log("totalElapsedTime: " + totalElapsedTime);
            int addLifes = hlpManager.time.getTimeSpanCountWithRest(timeUntilLifeAdd, totalElapsedTime, out restTime);
            Debug.Log("addLifes: " + addLifes);
            if (addLifes > 0)
            {
                AddLife(addLifes);
            }
            // The rest returned through the out parameter is rounded to a whole number and becomes
            // the new timer value.
            lifeTimeLeft.SetTime(Mathf.RoundToInt(restTime));

            lifeTimeLeft.SavePersistent();
        }
    }

    void turnTimerOff()
    {
        lifeTimeLeft.Active = false;
        // The timer is also reset, so a later turnTimerOn does not resume from the leftover time.
        lifeTimeLeft.ResetTimer();
    }

    void turnTimerOn()
    {
        lifeTimeLeft.Active = true;
    }

    public void SetLifeCountToMax()
    {
        int count = ResourceManager.instance.getResourceValue(lifeResourceKey);
        count = MaxLifeCount;
        ResourceManager.instance.setResourceValue(lifeResourceKey, count);
        ResourceManager.instance.saveResources();
    }

    public bool isLifeFull()
    {
        // A count above the maximum also counts as full.
        if (GetLifeCount() >= maxLifeCount)
            return true;
        return false;
    }

    public void AddLife(int count)
    {
        // While deactivated, the count is left unchanged and only a log entry is written.
        if (!active)
        {
            DebugManager.Log(this, "LifeManager is deactivated!");
            return;
        }

        // add life
        int lifeCount = ResourceManager.instance.getResourceValue(lifeResourceKey);
        lifeCount += count;

        // disable timer if lifeCount is lifeMax
        if (lifeCount >= maxLifeCount)
        {
            // Stops regeneration and clamps the count. For example, 4 lives plus an award of 3
            // with a maximum of 5 stores 5.
            turnTimerOff();
            lifeCount = maxLifeCount;
        }

        // write changes to resource manager and save
        ResourceManager.instance.setResourceValue(lifeResourceKey, lifeCount);
        ResourceManager.instance.saveResources();

        // The broadcast comes after the save, so listeners read the stored and persisted count.
        Messenger.Broadcast(EventName.LifeManager.LifeReceived);
    }

    public void SubLife(int count)
    {
        if (!active)
        {
            DebugManager.Log(this, "LifeManager is deactivated!");
            return;
        }
        // Restarts regeneration after lives are spent. The resource setter keeps the count at zero
        // or above, and nothing is broadcast through Messenger here.
        turnTimerOn();

        ResourceManager.instance.subResourceValue(lifeResourceKey, count);
        ResourceManager.instance.saveResources();
    }

    public int GetLifeCount()
    {
        return ResourceManager.instance.getResourceValue(lifeResourceKey);
    }
}
