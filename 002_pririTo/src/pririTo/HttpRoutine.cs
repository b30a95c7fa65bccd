/*
 * Performs one WWW request as a coroutine and reports it to its Http host. Update counts the
 * seconds while the request is pending and, after more than 15 s, stops the coroutine and reports
 * a timeout. A finished coroutine clears the pending flag first, so the host receives either a
 * result, an error or a timeout, not two of these.
 */
using System.Collections;
using UnityEngine;

namespace pririTo
{
	public class HttpRoutine : MonoBehaviour
    {
        private Http httpHost;
        private WWW download;
        private bool pendingRequest;
		private float timeOut = 15f;
		private float timer;
		private WWWForm form;
        
		private void ResetObject() {
			timer = 0f;
			pendingRequest = false;
		}
		
        public void Get(string url, Http httpHost)
        {
			Get(url, httpHost, null);
        }
        public void Get(string url, Http httpHost, WWWForm form)
        {
			this.form = form;
			ResetObject();
            this.httpHost = httpHost;
			pendingRequest = true;
			StartCoroutine(GetRoutine(url));
        }

        public IEnumerator GetRoutine(string url)
        {
			// A null form makes a plain GET; a form turns the request into a POST with that form.
			if(form == null) {
				download = new WWW(url);
			} else {
				download = new WWW(url, form);
			}
			
            yield return download;
			
			pendingRequest = false;
			// An empty or null error text counts as success.
			if (download.error.isNullOrEmpty())
            {
                httpHost.SetResult(this.download);
            }
            else
            {
                httpHost.SetError(this.download);
            }
		}
		
		private void SetTimeout() {
			ResetObject();
			StopAllCoroutines();
			httpHost.SetTimeout();
		}
		
		void Update() {
			if(pendingRequest) {
				// The check is strict and the timer grows by frame time, so the timeout fires on
				// the first frame after 15 s has passed.
				if(timer > timeOut) {
					SetTimeout();
				} else {
					timer += Time.deltaTime;
				}
			}
		}
        
    }
}
