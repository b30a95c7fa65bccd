/*
 * Opens a URL in the plugin's Android web view; the title argument is accepted but not passed on.
 */
using pririTo;
using UnityEngine;

namespace pririTo {
	public class WebView {

		////////////////////////////////////////////////////////////////////
		//Public methods
		////////////////////////////////////////////////////////////////////
		
		public static void ShowWebPage(string title, string url){
			Prime31.EtceteraAndroid.showWebView(url);
		}
	}
}
