/*
 * Keeps named stopwatches in one static dictionary shared by every caller, so timing can be
 * started, stopped, reset and logged from anywhere by name. A watch is created on its first
 * startWatch, and stop and reset ignore names that were never started. The component itself only
 * keeps its GameObject alive across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;


public class DiagnosticManager : MonoBehaviour
{
    private static Dictionary<string, Stopwatch> watchList = new Dictionary<string, Stopwatch>();

    private void Awake()
    {
        AwakeBegin(this);

        DontDestroyOnLoad(this);

        AwakeEnd(this);
    }

    /// <summary>
    /// Without resetTimer a restarted watch continues from its stopped total, so repeated runs add
    /// up: 200 ms and then 300 ms logs 500.
    /// </summary>
    public static void startWatch(string name, bool resetTimer)
    {
        if (watchList.ContainsKey(name) == false)
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();
            watchList.Add(name, watch);
        }
        else
        {
            if (resetTimer)
                watchList[name].Reset();
            watchList[name].Start();
        }
    }

    public static void stopWatch(string name)
    {
        if (watchList.ContainsKey(name))
        {
            watchList[name].Stop();
        }
    }

    public static void resetWatch(string name)
    {
        if (watchList.ContainsKey(name))
        {
            watchList[name].Reset();
        }
    }

    /// <summary>
    /// An unknown name logs a fresh stopwatch that was never started, so it shows 0 ms. Seconds are
    /// the milliseconds divided by 1000, so 1534 ms gives 1.534 s.
    /// </summary>
    public static void debugTime(string name)
    {
        
        Stopwatch watch = new Stopwatch();
        
        if (watchList.ContainsKey(name))
        {
            watch = watchList[name];
        }

        UnityEngine.Debug.Log("DiagnosticManager: "+name 
            + " - ms: " + watch.ElapsedMilliseconds
            + " , s: " + ((double)watch.ElapsedMilliseconds / 1000));
    }

    public static void AwakeBegin(object val)
    {
    }
    
    public static void AwakeEnd(object val)
    {
    }
    
    public static void StartBegin(object val)
    {
    }
    
    public static void StartEnd(object val)
    {
    }
}
