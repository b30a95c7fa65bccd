/*
 * Central string constants for event names, grouped by the component that raises them. Each value
 * begins with its group name and an underscore, except Facebook.UserAcceptedBasicPermissions, so
 * events with the same name in different groups stay distinct. Some fields carry a Paramter
 * attribute naming a type, such as string for ShopManager.ItemBought; fields without it name no
 * type.
 */
namespace pririTo {
	/// <summary>
	/// The fields are static readonly rather than const, so they cannot serve as switch case labels
	/// or attribute arguments.
	/// </summary>
	public static class EventName {
		public static class AwardManager {
			/// <summary>
			/// The award event is marked with string as its argument type.
			/// </summary>
			[Paramter(typeof(string))]
			public static readonly string AwardReceived = "AwardManager_AwardReceived";
		}
		public static class LifeManager {
			public static readonly string LifeReceived = "LifeManager_LifeReceived";
		}
		/// <summary>
		/// Here the value text differs from the field name (MessageSent holds ComposerSentMessage),
		/// so search by field rather than by the value text.
		/// </summary>
		public static class SmsComposer {
			public static readonly string MessageSent = "SmsComposer_ComposerSentMessage";
			public static readonly string ComposerClosed = "SmsComposer_ComposerClosed";
		}
		/// <summary>
		/// The same mismatch between field names and value text as in the SMS group.
		/// </summary>
		public static class MailComposer {
			public static readonly string MessageSent = "MailComposer_ComposerSentMessage";
			public static readonly string ComposerClosed = "MailComposer_ComposerClosed";
		}
		public static class EveryPlayManager {
			public static readonly string VideoUploaded = "EveryPlayManager_VideoUploaded";
			public static readonly string WindowClosed = "EveryPlayManager_WindowClosed";
		}
		public static class ShopManager {
			[Paramter(typeof(string))]
			public static readonly string ItemBought = "ShopManager_ItemBought";
			[Paramter(typeof(string))]
			public static readonly string NotEnoughResources = "ShopManager_NotEnoughResources";
		}
		public static class Facebook {
			public static readonly string LoginStarted = "Facebook_LoginStarted";
			public static readonly string LoginSucceeded = "Facebook_LoginSucceeded";
			public static readonly string LoginFailed = "Facebook_LoginFailed";
			/// <summary>
			/// This value has no Facebook_ prefix, unlike the rest of its group.
			/// </summary>
			public static readonly string UserAcceptedBasicPermissions = "UserAcceptedBasicPermissions";
			/// <summary>
			/// DialogFailed and ReauthorizationFailed are the only Facebook events marked with int;
			/// the other marked ones use string.
			/// </summary>
			[Paramter(typeof(int))]
			public static readonly string DialogFailed = "Facebook_DialogFailed";
			public static readonly string ReauthorizationSucceeded = "Facebook_ReauthorizationSucceeded";
			[Paramter(typeof(string))]
			public static readonly string StoryPostSucceeded = "Facebook_StoryPostSucceeded";
			[Paramter(typeof(string))]
			public static readonly string StoryPostFailed = "Facebook_StoryPostFailed";
			[Paramter(typeof(string))]
			public static readonly string UserOwnedObjectRegistrationSucceeded = "Facebook_UserOwnedObjectRegistrationSucceeded";
			[Paramter(typeof(string))]
			public static readonly string UserOwnedObjectRegistrationFailed = "Facebook_UserOwnedObjectRegistrationFailed";
			[Paramter(typeof(int))]
			public static readonly string ReauthorizationFailed = "Facebook_ReauthorizationFailed";
			[Paramter(typeof(string))]
			public static readonly string AppRequestCompleted = "Facebook_AppRequestCompleted";
			[Paramter(typeof(string))]
			public static readonly string AppRequestCancelled = "Facebook_AppRequestCancelled";
			[Paramter(typeof(string))]
			public static readonly string AppRequestError = "Facebook_AppRequestError";
			[Paramter(typeof(string))]
			public static readonly string FeedPostSucceeded = "Facebook_FeedPostSucceeded";
			[Paramter(typeof(string))]
			public static readonly string FeedPostFailed = "Facebook_FeedPostFailed";
			[Paramter(typeof(string))]
			public static readonly string FeedPostCancelled = "Facebook_FeedPostCancelled";
		}
		/// <summary>
		/// Neither download event is marked with an argument type.
		/// </summary>
		public static class AssetBundleManager {
			public static readonly string AssetBundlesDownloadCompleted = "AssetBundleManager_AssetBundlesDownloadCompleted";
			public static readonly string DownloadProgressChecked = "AssetBundleManager_DownloadProgressChecked";
		}
		public static class DailyGiftManager {
			[Paramter(typeof(string))]
			public static readonly string GiveGift = "DailyGiftManager_GiveGift";
		}
		public static class ResetGame {
			public static readonly string OnGameReset = "ResetGame_OnGameReset";
		}
		/// <summary>
		/// ConnectionSucceeded and ConnectionFailed are marked with object, and the video ad events
		/// carry no mark.
		/// </summary>
		public static class AdManager {
			public static readonly string AdsAvailable = "AdManager_AdsAvailable";
			[Paramter(typeof(object))]
			public static readonly string ConnectionSucceeded = "AdManager_ConnectionSucceeded";
			[Paramter(typeof(object))]
			public static readonly string ConnectionFailed = "AdManager_ConnectionFailed";
			[Paramter(typeof(string))]
			public static readonly string AdOpened = "AdManager_AdOpened";
			[Paramter(typeof(string))]
			public static readonly string AdCached = "AdManager_AdCached";
			[Paramter(typeof(string))]
			public static readonly string AdClosed = "AdManager_AdClosed";
			[Paramter(typeof(string))]
			public static readonly string AdClicked = "AdManager_AdClicked";
			[Paramter(typeof(string))]
			public static readonly string ShowAdCalled = "AdManager_ShowAdCalled";
			[Paramter(typeof(string))]
			public static readonly string AdNotAvailable = "AdManager_AdNotAvailable";
			public static readonly string VideoAdOpened = "AdManager_VideoAdOpened";
			public static readonly string VideoAdClosed = "AdManager_VideoAdClosed";
			public static readonly string VideoAdStarted = "AdManager_VideoAdStarted";
			public static readonly string VideoAdNotAvailable = "AdManager_VideoAdNotAvailable";
			[Paramter(typeof(string))]
			public static readonly string GiveReward = "AdManager_GiveReward";
			[Paramter(typeof(string))]
			public static readonly string GiveRewardFailed = "AdManager_GiveRewardFailed";
		}
		public static class PlayHaven {
			public static readonly string SuccessOpenRequest = "PlayHaven_SuccessOpenRequest";
			public static readonly string ErrorOpenRequest = "PlayHaven_ErrorOpenRequest";
			public static readonly string RewardGiven = "PlayHaven_RewardGiven";
		}
		/// <summary>
		/// The init and progress events are unmarked, while the purchase, validation and restore
		/// events are marked with string.
		/// </summary>
		public static class InAppPurchase {
			public static readonly string InitSucceeded = "InAppPurchase_InitSucceeded";
			public static readonly string InitFailed = "InAppPurchase_InitFailed";
			[Paramter(typeof(string))]
			public static readonly string ReceiptValidationSucceeded = "InAppPurchase_ReceiptValidationSucceeded";
			[Paramter(typeof(string))]
			public static readonly string ReceiptValidationFailed = "InAppPurchase_ReceiptValidationFailed";
			[Paramter(typeof(string))]
			public static readonly string PurchaseCancelled = "InAppPurchase_PurchaseCancelled";
			[Paramter(typeof(string))]
			public static readonly string PurchaseComplete = "InAppPurchase_PurchaseComplete";
			[Paramter(typeof(string))]
			public static readonly string PurchaseFailed = "InAppPurchase_PurchaseFailed";
			[Paramter(typeof(string))]
			public static readonly string PurchaseRefunded = "InAppPurchase_PurchaseRefunded";
			[Paramter(typeof(string))]
			public static readonly string TransactionsRestored = "InAppPurchase_TransactionsRestored";
			public static readonly string PurchaseInProgress = "InAppPurchase_PurchaseInProgress";
			public static readonly string PurchaseProgressEnded = "InAppPurchase_PurchaseProgressEnded";
		}
		public static class TimeManager {
			public static readonly string TimeChanged = "TimeManager_TimeChanged";
		}
		/// <summary>
		/// The group name starts with a lower-case letter, and the value keeps that spelling.
		/// </summary>
		public static class dBoxManager {
			public static readonly string DestroyDialogBox = "dBoxManager_DestroyDialogBox";
		}
	}
}
