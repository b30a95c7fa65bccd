// Stand-in for Prime31's Etcetera plug-in (Android): no native dialog or activity opens. An alert has no one
// to press a button, so it answers through EtceteraAndroidManager as dismissed (alertCancelledEvent). Web views, the
// store page and the mail and SMS composers only log what they would open.
using System;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			Debug.Log("EtceteraAndroid alert: " + title + " - " + message);
			EtceteraAndroidManager.alertCancelled(string.Empty);
		}

		public static void showWebView(string url) { Debug.Log("EtceteraAndroid web view: " + url); }
		public static void openReviewPageInPlayStore(bool useAmazonAppStore) { Debug.Log("EtceteraAndroid review page"); }
		public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML) { Debug.Log("EtceteraAndroid mail: " + subject); }
		public static void showSMSComposer(string body) { Debug.Log("EtceteraAndroid SMS: " + body); }
	}

	public static class EtceteraAndroidManager
	{
#pragma warning disable 67
		public static event Action<string> alertButtonClickedEvent;
#pragma warning restore 67
		public static event Action alertCancelledEvent;

		public static void alertCancelled(string empty)
		{
			if (alertCancelledEvent != null)
				alertCancelledEvent();
		}
	}
}
