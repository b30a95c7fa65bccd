/*
 * Implements IXplode on iOS by forwarding each call to C functions linked into the app binary.
 * Callbacks cross the native boundary in two steps: a public method stores the caller's handler in
 * a static field, then passes a static proxy as a function pointer with a zero context. When
 * native code calls back, the proxy reads the stored handler and invokes it if it is not null.
 * Because the context is never used, each operation has a single handler slot, and a second call
 * made before the first returns replaces the handler that the earlier callback will reach.
 * Dictionaries and reward lists cross the boundary as JSON strings that MiniJSON builds and
 * parses.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Talnoria
{
    public class XplodeIOS : IXplode
    {
        // The extern library name
        private const string __DLLNAME = "__Internal";
        
        /// <summary>
        /// These native-facing signatures each end in an IntPtr context that matches the context
        /// argument of the registering call; this class always passes IntPtr.Zero and its proxies
        /// ignore the value.
        /// </summary>
        private delegate void xpl_error_callback_t(string error, IntPtr context);
        private delegate void xpl_event_callback_t(XplodePromotionEventType eventType, string breakpoint, IntPtr context);
        
        /// <summary>
        /// This loading callback is shared by promotion presentation and dock setup: it reports
        /// whether content is ready, together with an error string.
        /// </summary>
        private delegate void xpl_promotion_loading_callback_t(bool isReadyToPresent, string error, IntPtr context);
        private delegate void xpl_completion_callback_t(IntPtr context);
        private delegate void XplodeInternalAvailableRewardsCallback(string jsonArray, IntPtr context);
        private delegate void xpl_rewards_array_callback_t(string jsonArray, IntPtr context);
        private delegate void xpl_rewards_link_callback_t(string breakpointName, IntPtr context);
        private delegate void xpl_background_fetch_callback_t(uint result, IntPtr context);
        
        /// <summary>
        /// With "__Internal" as the library name, Unity's iOS build resolves these entry points
        /// from code statically linked into the app rather than from a separate library. Strings
        /// are marshalled as null-terminated C strings (LPStr) and bools as single bytes (U1).
        /// </summary>
        [DllImport (__DLLNAME, EntryPoint="XPLInitialize")]
        private static extern void XPLInitialize([In][MarshalAs(UnmanagedType.LPStr)] string organizationID, [In][MarshalAs(UnmanagedType.FunctionPtr)] xpl_error_callback_t completionHandler, IntPtr completionContext);
        
        [DllImport(__DLLNAME, EntryPoint="XPLGetAppHandle")]
        [return: MarshalAs(UnmanagedType.LPStr)]
        private static extern string XPLGetAppHandle();
        
        [DllImport(__DLLNAME, EntryPoint="XPLGetAppSecret")]
        [return: MarshalAs(UnmanagedType.LPStr)]
        private static extern string XPLGetAppSecret();
        
        [DllImport (__DLLNAME, EntryPoint="XPLIsInitialized")]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool XPLIsInitialized();
        
        [DllImport (__DLLNAME, EntryPoint="XPLInitializationError")]
        [return: MarshalAs(UnmanagedType.LPStr)]
        private static extern string XPLInitializationError();
        
        [DllImport(__DLLNAME, EntryPoint="XPLSetPromotionEventHandler")]
        private static extern void XPLSetPromotionEventHandler([In][MarshalAs(UnmanagedType.FunctionPtr)] xpl_event_callback_t callback, IntPtr context);
        
        [DllImport(__DLLNAME, EntryPoint="XPLGetAllowedOrientations")]
        [return: MarshalAs(UnmanagedType.U8)]
        private static extern ulong XPLGetAllowedOrientations();
        
        /// <summary>
        /// The orientation mask crosses as an unsigned 64-bit value; the AllowedOrientations setter
        /// below builds it.
        /// </summary>
        [DllImport(__DLLNAME, EntryPoint="XPLSetAllowedOrientations")]
        private static extern void XPLSetAllowedOrientations([In][MarshalAs(UnmanagedType.U8)] ulong mask);
        
        [DllImport(__DLLNAME, EntryPoint="XPLIsCurrentDeviceSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool XPLIsCurrentDeviceSupported();
        
        [DllImport(__DLLNAME, EntryPoint="XPLSetPromotionPreloadingOnLaunch")]
        private static extern void XPLSetPromotionPreloadingOnLaunch([In][MarshalAs(UnmanagedType.U1)] bool preload);
        
        [DllImport(__DLLNAME, EntryPoint="XPLCachePromotionForBreakpoint")]
        private static extern void XPLCachePromotionForBreakpoint([In][MarshalAs(UnmanagedType.LPStr)] string breakpoint);
        
        /// <summary>
        /// Takes two separate function pointers and contexts: one reports the load result and the
        /// other fires when the promotion is dismissed.
        /// </summary>
        [DllImport(__DLLNAME, EntryPoint="XPLPresentPromotionForBreakpoint")]
        private static extern void XPLPresentPromotionForBreakpoint([In][MarshalAs(UnmanagedType.LPStr)] string breakpoint, [In][MarshalAs(UnmanagedType.FunctionPtr)] xpl_promotion_loading_callback_t completionHandler, IntPtr completionContext, [In][MarshalAs(UnmanagedType.FunctionPtr)] xpl_completion_callback_t dismissHandler, IntPtr dismissContext);
        
        [DllImport(__DLLNAME, EntryPoint="XPLIsPromotionCachedForBreakpoint")]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool XPLIsPromotionCachedForBreakpoint([In][MarshalAs(UnmanagedType.LPStr)] string breakpoint);
        
        [DllImport(__DLLNAME, EntryPoint="XPLIsPromotionOpen")]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool XPLIsPromotionOpen();
        
        [DllImport(__DLLNAME, EntryPoint="XPLIsPromotionDockVisible")]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool XPLIsPromotionDockVisible();
        
        /// <summary>
        /// The dock dimensions travel as a 64-bit unsigned value, converted from the managed enum
        /// in SetupPromotionDock.
        /// </summary>
        [DllImport(__DLLNAME, EntryPoint="XPLSetupPromotionDock")]
        private static extern void XPLSetupPromotionDock([In][MarshalAs(UnmanagedType.LPStr)] string breakpoint, [In][MarshalAs(UnmanagedType.U1)] bool isHandleOnTop, [In][MarshalAs(UnmanagedType.U8)] ulong dimensions, [In][MarshalAs(UnmanagedType.FunctionPtr)] xpl_promotion_loading_callback_t completionHandler, IntPtr completionContext);
        
        [DllImport(__DLLNAME, EntryPoint="XPLDismissPromotion")]
        private static extern void XPLDismissPromotion();
        
        [DllImport(__DLLNAME, EntryPoint="XPLRemovePromotionDock")]
        private static extern void XPLRemovePromotionDock();
        
        [DllImport(__DLLNAME, EntryPoint="XPLShowPromotionDock")]
        private static extern void XPLShowPromotionDock([In][MarshalAs(UnmanagedType.U1)] bool bounce);
        
        [DllImport(__DLLNAME, EntryPoint="XPLHidePromotionDock")]
        private static extern void XPLHidePromotionDock();
        
        /// <summary>
        /// Registration sends the device token string and gets a function pointer to call when
        /// registration completes.
        /// </summary>
        [DllImport(__DLLNAME, EntryPoint="XPLRegisterForPushNotifications")]
        private static extern void XPLRegisterForPushNotifications([In][MarshalAs(UnmanagedType.LPStr)] string token, [In][MarshalAs(UnmanagedType.FunctionPtr)] xpl_completion_callback_t completionHandler, IntPtr completionContext);
        
        [DllImport(__DLLNAME, EntryPoint="XPLHandlePushNotificationsPayload")]
        private static extern void XPLHandlePushNotificationsPayload([In][MarshalAs(UnmanagedType.LPStr)] string payload);
        
        [DllImport(__DLLNAME, EntryPoint="XPLLogEvent")]
        private static extern void XPLLogEvent([In][MarshalAs(UnmanagedType.LPStr)] string eventName);
        
        [DllImport (__DLLNAME, EntryPoint="XPLLogEventWithParameters")]
        private static extern void XPLLogEventWithParameters([In][MarshalAs(UnmanagedType.LPStr)] string eventName, [In][MarshalAs(UnmanagedType.LPStr)] string parameters);
        
        [DllImport(__DLLNAME, EntryPoint="XPLLoadAvailableRewards")]
        private static extern void XPLLoadAvailableRewards([In][MarshalAs(UnmanagedType.FunctionPtr)] xpl_rewards_array_callback_t completionHandler, IntPtr completionContext);
        
        [DllImport(__DLLNAME, EntryPoint="XPLAffiliateLinkForBreakpoint")]
        private static extern void XPLAffiliateLinkForBreakpoint([In][MarshalAs(UnmanagedType.LPStr)] string breakpointName, [In][MarshalAs(UnmanagedType.FunctionPtr)] xpl_rewards_link_callback_t completionHandler, IntPtr completionContex);
        
        /// <summary>
        /// The reward travels as a single JSON object string built by ConsumeReward.
        /// </summary>
        [DllImport(__DLLNAME, EntryPoint="XPLConsumeReward")]
        private static extern void XPLConsumeReward([In][MarshalAs(UnmanagedType.LPStr)] string rewardJSON);

        // INITIALIZATION

        static XplodeErrorCallback              PInvokeInitializeCallback                   = null;
        /// <summary>
        /// Like the initialization slot above, each field holds the managed handler for one native
        /// callback. They are static because the AOT proxies that read them must be static, so
        /// every instance of this class shares one slot per operation.
        /// </summary>
        static XplodePromotionEventHandler      PInvokePromotionEventHandler                = null;
        static XplodePromotionLoadingCallback   PInvokePresentPromotionCompletionCallback   = null;
        static XplodeGenericCallback            PInvokePresentPromotionDismissCallback      = null;
        static XplodePromotionLoadingCallback   PInvokeSetupDockCompletionCallback          = null;
        static XplodeGenericCallback            PInvokeRegisterForPushNotificationsCallback = null;
        static XplodeRewardsLinkCallback        PInvokeRewardsLinkCallback                  = null;
        static XplodeInternalAvailableRewardsCallback PInvokeXplodeInternalAvailableRewardsCallback = null;
        /// <summary>
        /// Receives the decoded reward list; LoadAvailableRewards sets it, and the rewards proxy
        /// calls it after parsing the native JSON.
        /// </summary>
        static XplodeAvailableRewardsCallback   PInvokeXplodeAvailableRewardsCallback       = null;
        
        /// <summary>
        /// The base call runs first, and this.OrganizationID, not the argument, is what reaches
        /// native code. The handler is stored before XPLInitialize, so a callback that fires during
        /// that call already finds it.
        /// </summary>
        public override void Initialize(string organizationID, XplodeErrorCallback completionHandler)
        {
            base.Initialize(organizationID, completionHandler);
            PInvokeInitializeCallback = completionHandler;
            // A new delegate wraps the static proxy; the native side receives only its function
            // pointer and a zero context.
            XPLInitialize(this.OrganizationID, new xpl_error_callback_t(
                PInvokeInitializeCallbackProxy), IntPtr.Zero);
        }
        
        /// <summary>
        /// The attribute lets the AOT compiler expose this static method as a function pointer that
        /// native code can call. The error text is passed through unchanged, and nothing runs if no
        /// handler was given.
        /// </summary>
        [AOT.MonoPInvokeCallback(typeof(XplodeIOS.xpl_error_callback_t))]
        private static void PInvokeInitializeCallbackProxy(string error, IntPtr context)
        {
            if(PInvokeInitializeCallback != null)
                PInvokeInitializeCallback(error);
        }
        
        /// <summary>
        /// Each set stores the handler and registers the proxy with native code again, even when
        /// the value is null; in that case the proxy does nothing. The getter returns the stored
        /// slot without asking native code.
        /// </summary>
        public override XplodePromotionEventHandler PromotionEventHandler {
            get { return PInvokePromotionEventHandler ; }
            set {
                PInvokePromotionEventHandler = value;
                XPLSetPromotionEventHandler(new xpl_event_callback_t(
                PInvokePromotionEventHandlerProxy), IntPtr.Zero);
            }
        }
        
        [AOT.MonoPInvokeCallback(typeof(XplodeIOS.xpl_event_callback_t))]
        private static void PInvokePromotionEventHandlerProxy(XplodePromotionEventType eventType, string breakpoint, IntPtr context)
        {
            if(PInvokePromotionEventHandler != null)
                PInvokePromotionEventHandler(eventType, breakpoint);
        }
        
        
        // SESSION TASKS
        
        public override bool IsInitialized()
        {
            // Reads the native state on every call; no flag is cached on the managed side.
            return XPLIsInitialized();
        }
        
        public override System.Exception InitializationError {
            get {
                // Wraps the native error text in a new Exception on every read, so two reads
                // return two distinct objects.
                return new System.Exception(XPLInitializationError());
            }
        }
        
        // UTILITIES
        
        public override bool IsCurrentDeviceSupported()
        {
            return XPLIsCurrentDeviceSupported();
        }

        // PROMOTION TASKS
        
        public override void SetPromotionPreloadingOnLaunch(bool preload)
        {
            XPLSetPromotionPreloadingOnLaunch(preload);
        }
        
        public override void CachePromotion(string breakpoint)
        {
            XPLCachePromotionForBreakpoint(breakpoint);
        }
        
        /// <summary>
        /// Both handlers are stored before the native call. The completion proxy passes on the
        /// ready flag and error string, and the dismiss proxy fires later with no arguments. Either
        /// handler may be null, and its proxy then does nothing.
        /// </summary>
        public override void PresentPromotion(string breakpoint, XplodePromotionLoadingCallback completionHandler, XplodeGenericCallback dismissHandler)
        {
            PInvokePresentPromotionCompletionCallback = completionHandler;
            PInvokePresentPromotionDismissCallback = dismissHandler;
            XPLPresentPromotionForBreakpoint(breakpoint, new xpl_promotion_loading_callback_t(
                PInvokePresentPromotionCompletionCallbackProxy), IntPtr.Zero, new xpl_completion_callback_t(
                PInvokePresentPromotionDismissCallbackProxy), IntPtr.Zero);
        }
        
        [AOT.MonoPInvokeCallback(typeof(XplodeIOS.xpl_promotion_loading_callback_t))]
        private static void PInvokePresentPromotionCompletionCallbackProxy(bool isReadyToPresent, string error, IntPtr context)
        {
            if(PInvokePresentPromotionCompletionCallback != null)
                PInvokePresentPromotionCompletionCallback(isReadyToPresent, error);
        }
        
        [AOT.MonoPInvokeCallback(typeof(XplodeIOS.xpl_completion_callback_t))]
        private static void PInvokePresentPromotionDismissCallbackProxy(IntPtr context)
        {
            if(PInvokePresentPromotionDismissCallback != null)
                PInvokePresentPromotionDismissCallback();
        }
        
        public override void SetupPromotionDock(string breakpoint, bool isHandleOnTop, XplodePromotionDockDimensions dimensions, XplodePromotionLoadingCallback completionHandler)
        {
            PInvokeSetupDockCompletionCallback = completionHandler;
            // The enum is cast to uint and widened to the ulong parameter, so a member with value
            // 2 arrives as 2. The dock has its own completion slot, so a dock setup and a
            // presentation can be pending together without replacing each other's handler.
            XPLSetupPromotionDock(breakpoint, isHandleOnTop, (uint)dimensions, new xpl_promotion_loading_callback_t(
                PInvokeSetupDockCompletionCallbackProxy), IntPtr.Zero);
        }
        
        [AOT.MonoPInvokeCallback(typeof(XplodeIOS.xpl_promotion_loading_callback_t))]
        private static void PInvokeSetupDockCompletionCallbackProxy(bool isReadyToPresent, string error, IntPtr context)
        {
            if(PInvokeSetupDockCompletionCallback != null)
                PInvokeSetupDockCompletionCallback(isReadyToPresent, error);
        }
        
        /// <summary>
        /// The show, hide, dismiss and remove calls and the three state queries below go straight
        /// to native code with no managed bookkeeping.
        /// </summary>
        public override void ShowPromotionDock(bool bounce)
        {
            XPLShowPromotionDock(bounce);
        }
        
        public override void HidePromotionDock()
        {
            XPLHidePromotionDock();
        }
        
        public override void DismissPromotion()
        {
            XPLDismissPromotion();
        }
        
        public override void RemovePromotionDock()
        {
            XPLRemovePromotionDock();
        }
        
        public override bool IsPromotionCached(string breakpoint)
        {
            return XPLIsPromotionCachedForBreakpoint(breakpoint);
        }
        
        public override bool IsPromotionOpen()
        {
            return XPLIsPromotionOpen();
        }
        
        public override bool IsPromotionDockVisible()
        {
            return XPLIsPromotionDockVisible();
        }
                
        /// <summary>
        /// This property is set-only: it ORs one bit per orientation into a mask and sends it in
        /// one native call. LandscapeLeft sets bit 3, LandscapeRight bit 4, Portrait bit 1 and
        /// PortraitUpsideDown bit 2, and any other value adds nothing. For { Portrait,
        /// LandscapeLeft } the mask is 2 | 8 = 10; duplicates fall on the same bit, and an empty
        /// array sends 0.
        /// </summary>
        public override ScreenOrientation[] AllowedOrientations {
            set {
                ulong mask = 0;
                foreach(ScreenOrientation allowedOrientation in value)
                {
                    if (allowedOrientation == ScreenOrientation.LandscapeLeft)          mask |= 1 << 3;
                    else if (allowedOrientation == ScreenOrientation.LandscapeRight)    mask |= 1 << 4;
                    else if (allowedOrientation == ScreenOrientation.Portrait)          mask |= 1 << 1;
                    if (allowedOrientation == ScreenOrientation.PortraitUpsideDown)     mask |= 1 << 2;
                }
                XPLSetAllowedOrientations(mask);
            }
        }
        
        // PUSH NOTIFICATIONS

        public override void RegisterForPushNotifications(string senderId)
        {
            // The sender-ID overload only logs an error and registers nothing on iOS; callers must
            // use the device-token overload below.
            UnityEngine.Debug.LogError("This is the Android push registration method. In order to have push notifications enabled on iOS, call Xplode.RegisterForPushNotifications(deviceToken, completionHandler).");
        }
        
        public override void RegisterForPushNotifications(string deviceToken, XplodeGenericCallback completionHandler)
        {
            // Stored before the native call so that an immediate completion still reaches the
            // handler.
            PInvokeRegisterForPushNotificationsCallback = completionHandler;
            
            XPLRegisterForPushNotifications(deviceToken, new xpl_completion_callback_t(
                PInvokeRegisterForPushNotificationsCallbackProxy), IntPtr.Zero);
        }
        
        [AOT.MonoPInvokeCallback(typeof(XplodeIOS.xpl_completion_callback_t))]
        private static void PInvokeRegisterForPushNotificationsCallbackProxy(IntPtr context) 
        {
            if ( PInvokeRegisterForPushNotificationsCallback != null )
                PInvokeRegisterForPushNotificationsCallback();
        }
        
        public override void HandlePushNotificationPayload(IDictionary payload)
        {
            // The whole payload dictionary is encoded into one JSON string before it is handed to
            // native code.
            string jsonPayload = MiniJSON.jsonEncode(payload);
            
            XPLHandlePushNotificationsPayload(jsonPayload);
        }
        
        // ANALYTIC EVENTS
        
        public override void LogEvent(string eventName)
        {
            XPLLogEvent(eventName);
        }
        
        public override void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
        {
            // Parameters are sent as a single JSON object string; a single pair mapping level to
            // "3" becomes {"level":"3"}.
            string jsonParameters = MiniJSON.jsonEncode(parameters);
            XPLLogEventWithParameters(eventName, jsonParameters);
        }
        
        // REWARDS
        
        [AOT.MonoPInvokeCallback(typeof(XplodeIOS.xpl_rewards_link_callback_t))]
        private static void PInvokeRewardsLinkCallbackProxy(string breakpointName, IntPtr context)
        {
            // Forwards the breakpoint name from native code to the handler stored by
            // AffiliateLinkForBreakpoint.
            if(PInvokeRewardsLinkCallback != null)
                PInvokeRewardsLinkCallback(breakpointName);
        }
        
        /// <summary>
        /// Unlike the other proxies, this one does work before forwarding. It expects a JSON object
        /// whose "rewards" key holds an array of objects, builds an XPLReward from each one, and
        /// passes the resulting ArrayList to the stored handler. For example,
        /// {"rewards":[{...},{...}]} yields a list of two rewards, and an empty array yields an
        /// empty list.
        /// </summary>
        [AOT.MonoPInvokeCallback(typeof(XplodeIOS.xpl_rewards_array_callback_t))]
        private static void PInvokeXplodeInternalAvailableRewardsCallbackProxy(string jsonArray, IntPtr context)
        {
            Hashtable jsonHash = MiniJSON.jsonDecode (jsonArray) as Hashtable;
            
            ArrayList rewards = new ArrayList ();
            ArrayList rewardsList = jsonHash ["rewards"] as ArrayList;

            foreach (Hashtable rewardHash in rewardsList) {
                Xplode.XPLReward reward = new Xplode.XPLReward (rewardHash);
                rewards.Add (reward);
            }
            
            PInvokeXplodeAvailableRewardsCallback(rewards);
        }
        
        private static void PInvokeXplodeAvailableRewardsCallbackProxy(ArrayList rewards)
        {
            UnityEngine.Debug.LogError ("External Callback");
        }
        
        public override void AffiliateLinkForBreakpoint(string breakpointName, XplodeRewardsLinkCallback completionHandler)
        {
            // Stored before the native request, in the single link slot shared by every
            // breakpoint.
            PInvokeRewardsLinkCallback = completionHandler;
            XPLAffiliateLinkForBreakpoint(breakpointName, new xpl_rewards_link_callback_t(
                PInvokeRewardsLinkCallbackProxy), IntPtr.Zero);
        }
        
        public override void LoadAvailableRewards(XplodeAvailableRewardsCallback completionHandler)
        {
            // The caller's handler never reaches native code; the internal proxy decodes the JSON
            // first and then calls it with XPLReward objects.
            PInvokeXplodeAvailableRewardsCallback = completionHandler;
            XPLLoadAvailableRewards(new xpl_rewards_array_callback_t(
                PInvokeXplodeInternalAvailableRewardsCallbackProxy), IntPtr.Zero);
        }
        
        /// <summary>
        /// Rebuilds the reward as a JSON object. "id" comes from internalIdentifier and
        /// "rewardIdentifier" from identifier, each only when it is not null, while "credits"
        /// always comes from value. A reward with identifier "coins", no internal identifier and
        /// value 5 sends rewardIdentifier "coins" and credits 5; Hashtable does not fix the key
        /// order.
        /// </summary>
        public override void ConsumeReward(Xplode.XPLReward reward)
        {
            Hashtable jsonHash = new Hashtable ();
            if (reward.internalIdentifier != null)
                jsonHash ["id"] = reward.internalIdentifier;

            if (reward.identifier != null)
                jsonHash ["rewardIdentifier"] = reward.identifier;
            
            jsonHash ["credits"] = reward.value;
            
            string jsonReward = MiniJSON.jsonEncode(jsonHash);
            XPLConsumeReward(jsonReward);
        }
    }
}
