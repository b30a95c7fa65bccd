// Stand-in for the Xplode cross-promotion SDK (namespace Talnoria): IXplode, the abstract base that each
// platform bridge overrides (it keeps the organization id), the callback delegates and enums, and
// Xplode.XPLReward built from a reward's JSON table.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Talnoria
{
	public delegate void XplodeErrorCallback(string error);
	public delegate void XplodePromotionEventHandler(XplodePromotionEventType eventType, string breakpoint);
	public delegate void XplodePromotionLoadingCallback(bool isReadyToPresent, string error);
	public delegate void XplodeGenericCallback();
	public delegate void XplodeRewardsLinkCallback(string link);
	public delegate void XplodeAvailableRewardsCallback(ArrayList rewards);

	public enum XplodePromotionEventType { }
	public enum XplodePromotionDockDimensions { }

	public abstract class IXplode
	{
		public string OrganizationID { get; private set; }

		public virtual void Initialize(string organizationID, XplodeErrorCallback completionHandler) { OrganizationID = organizationID; }

		public abstract XplodePromotionEventHandler PromotionEventHandler { get; set; }
		public abstract Exception InitializationError { get; }
		public abstract ScreenOrientation[] AllowedOrientations { set; }
		public abstract bool IsInitialized();
		public abstract bool IsCurrentDeviceSupported();
		public abstract void SetPromotionPreloadingOnLaunch(bool preload);
		public abstract void CachePromotion(string breakpoint);
		public abstract void PresentPromotion(string breakpoint, XplodePromotionLoadingCallback completionHandler, XplodeGenericCallback dismissHandler);
		public abstract void SetupPromotionDock(string breakpoint, bool isHandleOnTop, XplodePromotionDockDimensions dimensions, XplodePromotionLoadingCallback completionHandler);
		public abstract void ShowPromotionDock(bool bounce);
		public abstract void HidePromotionDock();
		public abstract void DismissPromotion();
		public abstract void RemovePromotionDock();
		public abstract bool IsPromotionCached(string breakpoint);
		public abstract bool IsPromotionOpen();
		public abstract bool IsPromotionDockVisible();
		public abstract void RegisterForPushNotifications(string senderId);
		public abstract void RegisterForPushNotifications(string deviceToken, XplodeGenericCallback completionHandler);
		public abstract void HandlePushNotificationPayload(IDictionary payload);
		public abstract void LogEvent(string eventName);
		public abstract void LogEventWithParameters(string eventName, Dictionary<string, string> parameters);
		public abstract void AffiliateLinkForBreakpoint(string breakpointName, XplodeRewardsLinkCallback completionHandler);
		public abstract void LoadAvailableRewards(XplodeAvailableRewardsCallback completionHandler);
		public abstract void ConsumeReward(Xplode.XPLReward reward);
	}

	public static class Xplode
	{
		// Reads the keys that a consumed reward is sent back with: "id", "rewardIdentifier" and "credits".
		public class XPLReward
		{
			public string internalIdentifier;
			public string identifier;
			public int value;

			public XPLReward(Hashtable reward)
			{
				internalIdentifier = reward["id"] as string;
				identifier = reward["rewardIdentifier"] as string;
				value = reward["credits"] == null ? 0 : Convert.ToInt32(reward["credits"]);
			}
		}
	}
}
