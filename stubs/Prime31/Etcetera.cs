// Stand-in for Prime31's Etcetera plug-in (Android): no native dialog or activity opens. An alert has no one
// to press a button, so it answers through EtceteraAndroidManager as dismissed (alertCancelledEvent), unless a test
// has set EtceteraAndroid.testButtonPressed: then that button's text comes back (alertButtonClickedEvent). Web views,
// the store page and the mail and SMS composers only log what they would open.
using System;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		// Set by a test alone: 1 presses the positive button, 2 the negative one, 0 (the default) none.
		public static int testButtonPressed;

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			Debug.Log("EtceteraAndroid alert: " + title + " - " + message);
			if (testButtonPressed == 0)
				EtceteraAndroidManager.alertCancelled(string.Empty);
			else
				EtceteraAndroidManager.alertButtonClicked(testButtonPressed == 1 ? positiveButton : negativeButton);
		}

		public static void showWebView(string url) { Debug.Log("EtceteraAndroid web view: " + url); }
		public static void openReviewPageInPlayStore(bool useAmazonAppStore) { Debug.Log("EtceteraAndroid review page"); }
		public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML) { Debug.Log("EtceteraAndroid mail: " + subject); }
		public static void showSMSComposer(string body) { Debug.Log("EtceteraAndroid SMS: " + body); }
	}

	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;
		public static event Action alertCancelledEvent;

		public static void alertButtonClicked(string button)
		{
			if (alertButtonClickedEvent != null)
				alertButtonClickedEvent(button);
		}

		public static void alertCancelled(string empty)
		{
			if (alertCancelledEvent != null)
				alertCancelledEvent();
		}
	}
}
