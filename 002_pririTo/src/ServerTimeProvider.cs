/*
 * Fetches server time asynchronously. GetTime returns 0 at once and, only when the static flag is
 * set, asks the social networking singleton for Facebook server time with ServerTimeReceived as
 * the callback. That callback forwards the ticks to OnServerTimeReceived. SaveTime and
 * LoadLastTime do nothing.
 */
using System;
using pririTo;
using UnityEngine;

public class ServerTimeProvider : ITimeProvider
{
    private DateTime dateTime;
    private DateTime lastDateTime;

    public ServerTimeProvider()
    {
        dateTime = new DateTime();
        lastDateTime = new DateTime();
    }

	/// <summary>
	/// Static, so one setting covers every instance; TimeManager turns it on.
	/// </summary>
	public static bool GetTimeFromFacebook { get; set; }

	
    public Action<long> OnServerTimeReceived;

    private void ServerTimeReceived(DateTime dateTime)
    {
       DebugManager.Log(this, "ServerTimeReceived: ", dateTime.ToString());
        if (OnServerTimeReceived != null)
        {
            OnServerTimeReceived(dateTime.Ticks);
        }
    }

    public  void SaveTime()
    {	
    }

    public void LoadLastTime()
    {
    }

    public long GetTime()
    {
		if(GetTimeFromFacebook) {
			Singleton<SocialNetworkingInterface>.instance.getFacebookServerTime( true, ServerTimeReceived );
		}
        return 0;
    }

    public long GetLastTime()
    {
        return lastDateTime.Ticks;
    }

    public float GetOfflineTime()
    {
        return (float)((dateTime - lastDateTime).TotalSeconds);
    }
}
