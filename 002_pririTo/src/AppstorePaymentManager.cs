/*
 * Fetches the text at url once and hands it out through DataReceivedEvent, IsDone and GetResult.
 * Init wires the Http callbacks and builds an inactive timer. DownloadData either sends a Get or,
 * when the internet is unreachable, arms the timer. OnError also arms the timer. FixedUpdate
 * advances the armed timer and, when it finishes, disarms and resets it and calls DownloadData
 * again. This repeats until a response arrives.
 */
using UnityEngine;

using pririTo;

// inherited von Singleton
public class AppstorePaymentManager : Singleton<AppstorePaymentManager> {
	
	public static System.Action<string> DataReceivedEvent;
	
	private Http http;
	private bool done = false;
	
	private pririTo.Timer timer;
	// The server is a setting of the scene object.
	public string url = "http://cdn.example/static/currentDay.txt";
	private string result = string.Empty;
	
	
	
	void Start()
	{
		Init();
		
	}
	
	public override void Init()
	{
		if(initialized) return;
		initialized = true;
		
		http = new Http();
		http.OnResponseReceived = OnRespond;
		http.OnErrorReceived = OnError;

		DontDestroyOnLoad(this);

		timer = new pririTo.Timer("AppstorePaymentManager", 0f, 10f);
		timer.Active = false;
		
	}
	
	
	void FixedUpdate()
	{
		
		if(timer.Active)
		{
			timer.AddFixedDeltaTime();
			if(timer.HasTimerFinished())
			{
				timer.Active = false;
				timer.ResetTimer();
			
				DownloadData();
			}
		}
		
		
	}
	
	public bool IsDone()
	{
		return done;
	}
	
	public string GetResult()
	{
		return result;
	}
	
	public void DownloadData()
	{
	
		// Once a response has been stored, later calls do nothing, so the text is fetched at most
		// once per successful run.
		if(done) return;
		
		if(cGlobals.isInternetReachable())
		{
			Debug.Log("AppstorePaymentManager Get!");

			// The random r value (0 to 998) gives repeated requests differing URLs, e.g.
			// url?r=417.
			http.Get(url + "?r="+Random.Range(0, 999));
	
		}else{
			
			timer.Active = true;
		}
		
	}
	

	
	private void OnRespond(string result)
	{

		
		try{
			
			done = true;
			this.result = result;

			Debug.Log("AppstorePaymentManager this.result 1: "+result);
	
			Debug.Log("AppstorePaymentManager this.result 2: "+ this.result);
			
			if(DataReceivedEvent != null) DataReceivedEvent(this.result);
		} catch (System.Exception e) {
			
			Debug.Log("AppstorePaymentManager catch: "+ e.Message);
			
			// Clearing done when a subscriber throws lets DownloadData fetch again, though result
			// keeps the stored text.
			done = false;
		}

	}
	
	private void OnError(string result)
	{
		timer.Active = true;
	}
	
}
