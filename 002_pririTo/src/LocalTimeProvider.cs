/*
 * Stores the local clock as a tick-count string in P31Prefs and measures how long ago that stored
 * moment was. LoadLastTime must run before GetLastTime or GetOfflineTime. Until then lastDateTime
 * is the default DateTime (year 1), so the offline time comes out enormous.
 */
using System;
using UnityEngine;

public class LocalTimeProvider : ITimeProvider
{
    private DateTime lastDateTime;

    public LocalTimeProvider()
    {
        lastDateTime = new DateTime();
    }

    public void SaveTime()
    {
        P31Prefs.setString("LocalTimeProvider_time", DateTime.Now.Ticks.ToString());
        Debug.Log("DateTime.Now.Ticks.ToString(): " + DateTime.Now.Ticks.ToString());
        // Flushes the stored key so the saved time persists.
        P31Prefs.synchronize() ;
    }

    public void LoadLastTime()
    {
        if (P31Prefs.hasKey("LocalTimeProvider_time"))
        {
            string ticks = P31Prefs.getString("LocalTimeProvider_time");
            // long.Parse throws if the stored string is not a whole number.
            lastDateTime = new DateTime(long.Parse(ticks));
            Debug.Log("long.Parse(ticks)" + long.Parse(ticks));
        }
    }

    public long GetTime()
    {
        return DateTime.Now.Ticks;
    }

    public long GetLastTime()
    {
        return lastDateTime.Ticks;
    }

    /// <summary>
    /// One tick is 100 ns, so a stored value 6,000,000,000 ticks before now gives 600 seconds.
    /// </summary>
    public float GetOfflineTime() {
        TimeSpan tSpan = DateTime.Now - lastDateTime;
		Debug.Log("tSpan.TotalSeconds" + tSpan.TotalSeconds.ToString() );
		Debug.Log("(float)tSpan.TotalSeconds" + ((float)tSpan.TotalSeconds).ToString());
		
        return (float)tSpan.TotalSeconds;
    }
}
