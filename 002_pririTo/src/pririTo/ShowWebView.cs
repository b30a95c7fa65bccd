/*
 * Graph step that opens the configured page through WebView.ShowWebPage.
 */
using pririTo;
using UnityEngine;

namespace pririTo {
	public class ShowWebView : Execution {
		
		public string title;
		public string url;

		public override void Execute() {
			WebView.ShowWebPage(title, url);
		}
	}
}
