/*
 * Persistent singleton that tracks how long the game was away. On start and after each resume, a
 * short coroutine loads the last saved local time, stores the elapsed seconds in LocalOfflineTime
 * and broadcasts TimeChanged. The local time is saved on pause and on quit. Server time is
 * requested when a scene named in loadServerTimeInLevel loads. Its ticks are forwarded through the
 * static OnServerTimeReceived.
 */
using System;
using System.Collections;
using pririTo;
using UnityEngine;

public class TimeManager : Singleton<TimeManager>
{
	public bool getServerTimeFromFacebook = false;
	public string[] loadServerTimeInLevel;
	
    private LocalTimeProvider localTimeProvider;
    private ServerTimeProvider serverTimeProvider;
    private float localOfflineTime;

    public static Action<long> OnServerTimeReceived;

    public float LocalOfflineTime
    {
        get
        {
            return localOfflineTime;
        }
    }

    void Awake()
    {
        Init();
    }

	void OnLevelWasLoaded()
	{
		if(hlpManager.comparison.isStringInStringArray(Application.loadedLevelName, loadServerTimeInLevel)) {
			GetServerTime();
		}
	}
	
    public override void Init()
    {
		// AwakeBegin is logged before the initialized check, so a repeated call logs a begin with
		// no matching AwakeEnd.
		DiagnosticManager.AwakeBegin( this );
		
        if (initialized) return;

        initialized = true;

        DontDestroyOnLoad(this);

        localTimeProvider = new LocalTimeProvider();
        serverTimeProvider = new ServerTimeProvider();
		// This only ever sets the static flag to true; it is never cleared here.
		if(getServerTimeFromFacebook) {
			ServerTimeProvider.GetTimeFromFacebook = true;
		}

        // The callback is wired before any server request can be made, so the first response is
        // not lost.
        serverTimeProvider.OnServerTimeReceived = ServerTimeReceived;
		
        StartCoroutine(InvokeTimeChangedEvent());
		
		DiagnosticManager.AwakeEnd( this );
    }

    private void OnApplicationQuit()
    {
        localTimeProvider.SaveTime();
    }

    void OnApplicationPause(bool pause)
    {
        // Pausing saves the current time; resuming recomputes the offline time from that save.
        if (pause)
        {
            localTimeProvider.SaveTime();
        }

        if (!pause)
        {
            StartCoroutine(InvokeTimeChangedEvent());
        }
    }

    private IEnumerator InvokeTimeChangedEvent()
    {
        // The 0.1 s wait means LocalOfflineTime still holds its old value for a moment after Init
        // or a resume.
        yield return new WaitForSeconds(0.1f);
        
        Debug.Log("InvokeTimeChangedEvent");
        
        localTimeProvider.LoadLastTime();
        localOfflineTime = localTimeProvider.GetOfflineTime();
        Messenger.Broadcast(EventName.TimeManager.TimeChanged);
    }
    
    public long GetLocalTime()
    {
        return localTimeProvider.GetTime();
    }

    private void ServerTimeReceived(long ticks)
    {
        if (OnServerTimeReceived != null)
        {
            OnServerTimeReceived(ticks);
        }
    }

    public void GetServerTime()
    {
        // The returned 0 is discarded; the real time arrives later through ServerTimeReceived.
        serverTimeProvider.GetTime();
    }
}
