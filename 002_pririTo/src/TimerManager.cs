/*
 * Runs named countdown and count-up timers kept in a static dictionary, with all times in
 * milliseconds. FixedUpdate advances every timer whose addOnUpdate is set, using the fixed time
 * step. Timers marked saveTimer are written to the "sval" table as whole seconds through gCodec on
 * pause and read back on resume. createTimer also reads that table when a saved timer is first
 * made. Start creates two 300-second count-up timers that advance on every update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using pririTo;
using UnityEngine;

public class TimerManager : MonoBehaviour {

    /// <summary>
    /// startTime, endTime and time are milliseconds. countDirection is 1 when counting up and -1
    /// when counting down.
    /// </summary>
    public class TimeData
    {
        public string timerName;
        public bool saveTimer;
        public int countDirection = 1;
        public int startTime;
        public int endTime;
        public int time;
        public string formattedTime;

        public bool addOnUpdate = false;
        public Action timerFinishedEvent;
        /// <summary>
        /// A second switch: a timer must be both updating and activated to advance.
        /// </summary>
        public bool activated = true;

    }

    /// <summary>
    /// Set in Start, so pause events arriving before Start neither save nor load.
    /// </summary>
    private static bool firstInit;
    /// <summary>
    /// Static, so the timers outlive scene loads and are shared by every TimerManager instance.
    /// </summary>
    private static Dictionary<string, TimeData> timers = new Dictionary<string, TimeData>();

    void Awake()
    {
        DontDestroyOnLoad(this);
    }
    void Start()
    {
		DiagnosticManager.StartBegin( this );
        firstInit = true;
        TimeData td;
        td = createTimer("smsObjectLock", 0, 300, true);
        td.addOnUpdate = true;
        td = createTimer("mailObjectLock", 0, 300, true);
        td.addOnUpdate = true;
		DiagnosticManager.StartEnd( this );
    }

    #region Time manager
    void FixedUpdate()
    {
        foreach (TimeData item in timers.Values)
        {
            if (item.addOnUpdate)
            {
                addFixedDeltaTime(item.timerName);
            }
        }
    }

    void OnApplicationPause(bool pause)
    {
        // Pausing writes saved timers and resuming reloads them, so a resumed timer restarts from
        // its whole-second snapshot.
        if (!firstInit) return;

        if (pause)
        {
            saveTimers();
        }
        else
        {
            loadTimers();
        }
    }

    public static void loadTimers()
    {
        Hashtable table = gCodec.load("sval");
        if (table != null)
        {
            foreach (TimeData item in timers.Values)
            {
                if (item.saveTimer)
                {
                    if (table.ContainsKey(item.timerName))
                    {
                        // Seconds become milliseconds, so any fraction lost when saving stays
                        // lost: 12.7 s saved as 12 reloads as 12000 ms.
                        item.time = ((int)table[item.timerName]) * 1000;
                    }
                }
            }
        }
    }

    public static void saveTimers()
    {
        // save merges into "sval", so a timer that was cleared keeps its last saved seconds.
        gCodec.createNewTable();
        foreach (TimeData item in timers.Values)
        {
            // Integer division truncates, for example 12700 ms is stored as 12.
            if (item.saveTimer) gCodec.addValue(item.timerName, item.time / 1000);
        }
        gCodec.save("sval");
    }
    #endregion
 
    /// <summary>
    /// Idempotent by name: an existing timer is returned unchanged and the new arguments are
    /// ignored. Seconds are truncated to milliseconds, so 1.5 becomes 1500.
    /// </summary>
    public static TimeData createTimer(string timerName, float startTime, float endTime, bool saveTimer)
    {
		
        if (!timers.ContainsKey(timerName))
        {
            TimeData t = new TimeData();
            t.timerName = timerName;
            t.saveTimer = saveTimer;
            t.startTime = (int)(startTime * 1000);
            t.endTime = (int)(endTime * 1000);
            t.time = t.startTime;

            // Equal start and end count up; only a start greater than the end counts down.
            if (startTime > endTime) t.countDirection = -1;

            if (saveTimer)
            {

                Hashtable table = gCodec.load("sval");

                if (table != null)
                {
                    if (table.ContainsKey(timerName))
                    {
                        // A saved value replaces the start time, so the timer resumes from where
                        // it was saved.
                        t.time = ((int)table[timerName]) * 1000;
                    }
                }
            }

            timers.Add(timerName, t);
            return t;
        }
        else
        {
            return timers[timerName];
        }
    }

    public static void clearTimer(string timerName)
    {
        if (timers.ContainsKey(timerName))
        {
            timers.Remove(timerName);
        }
    }

    public static void clearAllTimers()
    {
        timers.Clear();
    }

    #region Time functions
    /// <summary>
    /// Returns -1 for an unknown name; otherwise it maps the current time between start and end
    /// onto 0 to 1.
    /// </summary>
    public static float getTimeProgress(string timerName)
    {
        if (timers.ContainsKey(timerName))
        {
            TimeData t = timers[timerName];
            return hlpManager.valueMapper.rangeMapper(t.time, t.startTime, t.endTime, 0.0f, 1.0f);
        }
        return -1;
    }

    public static TimeData getTimer(string timerName)
    {
        if (timers.ContainsKey(timerName))
        {
            return timers[timerName];
        }
        return null;
    }

    /// <summary>
    /// Caches the formatted text on the timer as well as returning it; returns null for an unknown
    /// name.
    /// </summary>
    public static string calculateFormattedTime(string timerName)
    {
        if (timers.ContainsKey(timerName))
        {
            TimeData t = timers[timerName];
            t.formattedTime = hlpManager.time.convertMsToFormattedTime(t.time); ;
            return t.formattedTime;
        }
        return null;
    }

    /// <summary>
    /// Unknown names report false. Known timers compare against the end in the direction they
    /// count.
    /// </summary>
    public static bool hasTimerFinished(string timerName)
    {
        if (timers.ContainsKey(timerName))
        {
            TimeData t = timers[timerName];
            if (t.countDirection == 1 && t.time >= t.endTime) return true;
            if (t.countDirection == -1 && t.time <= t.endTime) return true;
        }
        return false;
    }

    #region Update addons
    /// <summary>
    /// Each step adds or subtracts the fixed step truncated to whole milliseconds (0.02 s gives 20
    /// ms). The time is clamped to the end. Because clamping leaves time equal to the end,
    /// timerFinishedEvent fires again on every later step while the timer stays activated and
    /// updating.
    /// </summary>
    public static void addFixedDeltaTime(string timerName)
    {
        if (timers.ContainsKey(timerName))
        {
            TimeData t = timers[timerName];
            if (t.activated)
            {
                if (t.countDirection == 1)
                {
                    t.time += (int)(Time.fixedDeltaTime * 1000);
                    if (t.time >= t.endTime)
                    {
                        t.time = t.endTime;
                        if (t.timerFinishedEvent != null)
                        {
                            t.timerFinishedEvent();
                        }
                    }
                }
                else if (t.countDirection == -1)
                {
                    t.time -= (int)(Time.fixedDeltaTime * 1000);
                    if (t.time <= t.endTime)
                    {
                        t.time = t.endTime;
                        if (t.timerFinishedEvent != null)
                        {
                            t.timerFinishedEvent();
                        }
                    }
                }
            }
        }
    }

    public static void setActiveState(string timerName, bool act)
    {
        if (timers.ContainsKey(timerName))
        {
            timers[timerName].activated = act;
        }
    }

    /// <summary>
    /// Resets only the time, so a running timer keeps counting from its start.
    /// </summary>
    public static void resetTimer(string timerName)
    {
        if (timers.ContainsKey(timerName))
        {
            timers[timerName].time = timers[timerName].startTime;
        }
    }

    /// <summary>
    /// startTimer and stopTimer only toggle addOnUpdate, the same switch addTimeOnUpdate sets.
    /// </summary>
    public static void startTimer(string timerName)
    {
        if (timers.ContainsKey(timerName))
        {
            timers[timerName].addOnUpdate = true;
        }
    }

    public static void stopTimer(string timerName)
    {
        if (timers.ContainsKey(timerName))
        {
            timers[timerName].addOnUpdate = false;
        }
    }

    /// <summary>
    /// Sets whole seconds with no clamp to the start to end range.
    /// </summary>
    public static void setTime(string timerName, int seconds)
    {
        if (timers.ContainsKey(timerName))
        {
            timers[timerName].time = (int)(seconds * 1000);
        }
    }

    public static void addTimeOnUpdate(string timerName, bool addOnUpdate)
    {
        if (timers.ContainsKey(timerName))
        {
            timers[timerName].addOnUpdate = addOnUpdate;
        }
    }
    #endregion
    #endregion
}
