/*
 * Sends one HTTP request at a time and reports its outcome through two callbacks. Get refuses to
 * start while a request is pending; otherwise it creates a fresh "httpRoutine" GameObject whose
 * HttpRoutine component performs the WWW request. That component later calls exactly one of
 * SetResult, SetError or SetTimeout. Each of these marks the request done, clears the pending flag
 * and raises OnResponseReceived with the body text or OnErrorReceived with an error text. Post
 * only stores the form before delegating to Get.
 */
using UnityEngine;
using pririTo;
using System;

public class Http
{
	public Action<string> OnResponseReceived;
	public Action<string> OnErrorReceived;
	
	private bool pendingResponse = false;
	private string currentUrl;

    private bool _isDone = false;
    public bool isDone
    {
        get { return _isDone; }
        private set { _isDone = value; }
    }

    private WWW _download;
    public WWW download
    {
        get { return _download; }
        private set { _download = value; }
    }

    private GameObject httpRoutine;

    /// <summary>
    /// The form stays in this field after the request, so later Get calls also send it until
    /// SetForm replaces it.
    /// </summary>
    private WWWForm form;
    public void SetForm(WWWForm form)
    {
        this.form = form;
    }

	public void Post(string url, WWWForm form)
    {
        this.form = form;
        Get(url);
    }

    public void Get(string url)
    {
		// A second request made while one is pending is dropped with a warning, not queued.
		if(pendingResponse) {
			DebugManager.LogWarning(this, "Request denied! The last Reqest: " + currentUrl + " has not finished yet!");
			return;
		}
		
        // The previous request's host object is destroyed before a new one is created, so only one
        // routine object exists per Http instance.
        if (httpRoutine)
        {
            UnityEngine.Object.Destroy(httpRoutine);
        }
		currentUrl = url;
        httpRoutine = new GameObject("httpRoutine");
        HttpRoutine routine = httpRoutine.AddComponent<HttpRoutine>();
        routine.Get(url, this, form);
		pendingResponse = true;
    }

    public void SetResult(WWW download)
    {
        isDone = true;
        this.download = download;
		pendingResponse = false;
		if(OnResponseReceived != null) {
			OnResponseReceived(download.text);
		}
    }

    public void SetError(WWW download)
    {
        isDone = true;
        this.download = download;
		pendingResponse = false;
		if(OnErrorReceived != null) {
			OnErrorReceived(download.error);
		}
    }
	
	public void SetTimeout()
    {
        isDone = true;
		pendingResponse = false;
		if(OnErrorReceived != null) {
			OnErrorReceived("Timeout detected with request: " + currentUrl);
		}
    }

    /// <summary>
    /// Acts only while a routine object exists: it disposes the last stored WWW and destroys the
    /// host object.
    /// </summary>
    public void Dispose()
    {
        if (httpRoutine)
        {
            if (download != null)
            {
                download.Dispose();
            }
            UnityEngine.Object.Destroy(httpRoutine);
        }
    }
}
