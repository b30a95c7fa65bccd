/*
 * Collects log entries from the game's own calls and from Unity's log callback into an in-memory
 * list. It echoes them to the Unity console according to each configured layer and uploads the
 * list as one delimited string to htmlDebugLink. Init must run before logging, because debug and
 * handleUnityLog look up the layer and script-color dictionaries that Init fills from the
 * inspector arrays. The static Log methods, debug and postDebugData return early unless the
 * development preference debugManagerActive is set. Uploads start from postDebugData, from Unity
 * errors when uploadOnUnityError is set, or from holding three or more touches for over a second,
 * and a successful upload empties the list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine;

namespace pririTo {

	public class DebugManager : Singleton<DebugManager> {
		/// <summary>
		/// Settings for one named layer: debug looks layers up by the name passed in, and
		/// handleUnityLog looks them up by "Unity" plus the LogType name, such as UnityError.
		/// </summary>
		[System.Serializable]
		public class debugClass{
			public string name;	
			public debugType debugType;
			public string prefix; //Prefix in der Debugerausgabe.
			public string suffix; //Suffix in der Debugerausgabe.
			public bool active = true;
			public bool showType = true;
			public bool showInHtml = true;
			public string htmlLayerColor = "#009cf0";
			public bool allowExeptionColor = true; //Dürfen verschiedene Scritps in unterschiedlichen Farben auf der HTML ausgegeben werden?
		}

		/// <summary>
		/// Maps a caller type name, as given by GetType().ToString(), to an HTML color that
		/// replaces the layer color when the layer allows it.
		/// </summary>
		[System.Serializable]
		public class colorExeption{
			public string scriptName;
			public string htmlColor = "#009cf0";
		}

		/// <summary>
		/// One collected entry; buildDbugData joins its fields in this order: color, layer, caller,
		/// msg, type, time, stack.
		/// </summary>
		[System.Serializable]
		public class cDebug{
			public string layer;
			public string caller;
			public string msg;
			public string type;
			public float time;
			public string htmlColor;
			public string stack;
		}

		//Dient zur Gruppierung der verschiedenen Debugausgaben und dessen verhalten.
		public enum debugType{
			NORMAL,	//Normale Ausgabe.
			WARNING,//Warnmeldung.
			ERROR,	//Fehlerausgabe.
		}

		public string seperationLine; //Wenns eine neue gruppe gibt wird der Text vor der ausgabe eingefügt.

		/// <summary>
		/// Pixels added to the left padding for each nesting level in the HTML table built for
		/// Hashtable and ArrayList messages.
		/// </summary>
		public int collectionDebugPadding = 25;

		public debugClass[] debugLayer;

		public string htmlDebugLink;
		public string debugName;
		public string htmlPrefix;
		public string htmlSuffix;

		public colorExeption[] colorExeptions; //Wenn es ausgabe mit bestimmten scrits gibtm die besondere farben haben, dann kann man sie hier angeben.

		/// <summary>
		/// When set, Unity errors and exceptions start an upload, except messages containing "Stale
		/// touch detected!".
		/// </summary>
		public bool uploadOnUnityError;

		/// <summary>
		/// Filled by Init from debugLayer; a duplicate layer name makes Dictionary.Add throw.
		/// </summary>
		[NonSerialized]
		Dictionary<string,debugClass> debugLayers = new Dictionary<string, debugClass>();
        
		Dictionary<string,string> scriptColorExeptions = new Dictionary<string, string>();
        
		/// <summary>
		/// Pending entries; the list grows until a successful upload or clearDebugData empties it.
		/// </summary>
		List<cDebug> cDebugs = new List<cDebug>();
        
		/// <summary>
		/// Holds the prefixes built by debug; handleUnityLog ignores a Unity message exactly equal
		/// to one of them.
		/// </summary>
		List<string> excludeList= new List<string>();
        
		/// <summary>
		/// lastCaller is the previous caller type name, or "Unity", and gates the separator, the
		/// console echo and the caller name; lastMsg is the last text from debug, which
		/// handleUnityLog uses to recognize the console echo of that entry.
		/// </summary>
		string lastCaller,lastMsg;

		/// <summary>
		/// The entry most recently added by debug, which receives the Unity stack trace of its own
		/// console echo.
		/// </summary>
		cDebug lastCDebug;
              
		string debugMangerVersion = "200";

        
		////////////////////////////////////////////////////////////////////
		// Monobehaviour methods
		////////////////////////////////////////////////////////////////////

		void Awake() {
			Init();
		}

		/// <summary>
		/// Runs once; the guard also keeps Dictionary.Add from throwing on keys that are already
		/// present when Init is called again.
		/// </summary>
		public override void Init() {
			if(initialized) return;
			initialized = true;


			DontDestroyOnLoad(this);

			foreach(debugClass dc in debugLayer){
				debugLayers.Add(dc.name,dc);
			}

			foreach(colorExeption ce in colorExeptions){
				scriptColorExeptions.Add(ce.scriptName,ce.htmlColor);
			}
            
			// The Unity log hook is installed only in development mode, so otherwise
			// handleUnityLog is not registered here.
			if(Preferences.instance.development.debugManagerActive) {
				Application.RegisterLogCallback(handleUnityLog);
			}

			platform = "UNITY_ANDROID";
		}

		/// <summary>
		/// Unhooks the callback so Unity stops calling into a disabled manager.
		/// </summary>
		void OnDisable() {
			Application.RegisterLogCallback(null);
		}

		/// <summary>
		/// Runs for each Unity log line. A message containing the last debug text counts as the
		/// console echo of that entry, so only its stack trace is copied over and no entry is
		/// added. Otherwise a new entry goes into layer Unity plus the LogType name. Without such a
		/// layer, a fresh debugClass is used, which is active, shown in HTML, colored #009cf0 and
		/// has a null name.
		/// </summary>
		public void handleUnityLog(string logString, string stackTrace, LogType type) {
			if(excludeList.Contains(logString)) return;
            
			if(lastMsg != null && logString.Contains(lastMsg)) {
				if (lastCDebug.msg.Contains(lastMsg)) {
					lastCDebug.stack = stackTrace;
				}
				
				
			} else {
				// Example: LogType.Exception gives the key UnityException.
				string layer = "Unity"+type.ToString();
				debugClass dc = new debugClass();
				if(debugLayers.ContainsKey(layer)){
					dc = debugLayers[layer];
				}

				if (dc.active && dc.showInHtml) {
				
					cDebug debugData = new cDebug();
					debugData.stack = stackTrace;
					debugData.caller = "Unity";
					debugData.msg = logString;
					debugData.type = type.ToString();
					debugData.layer = dc.name;
					debugData.time = Time.realtimeSinceStartup;
					debugData.htmlColor = dc.htmlLayerColor;
					cDebugs.Add(debugData);
					// Setting lastCaller to Unity makes the next debug call from any script count
					// as a caller change, so that call is echoed and keeps its caller name.
					lastCaller = "Unity";
				}
			}
            
			// Errors and exceptions can start an upload even when they are the echo of a debug
			// entry, such as a message on a layer of type ERROR.
			if(type == LogType.Error || type == LogType.Exception) {
				if(uploadOnUnityError && !logString.Contains("Stale touch detected!")) postDebugData();
			}
		}

		public void clearDebugData(){
			cDebugs.Clear();
		}

		/// <summary>
		/// The static helpers forward to the instance. Log without a layer uses "default", while
		/// LogError and LogWarning use "errors" and "warnings". Each of these layers must exist in
		/// debugLayer, or debug drops the entry.
		/// </summary>
		public static void Log(object caller,object message){
			if(!Preferences.instance.development.debugManagerActive) return;
			instance.debug(caller,message);
		}

		public static void Log(object caller, string layer, object message){
			if(!Preferences.instance.development.debugManagerActive) return;
			instance.debug(caller,layer,message);
		}

		public static void LogError(object caller, object message){
			if(!Preferences.instance.development.debugManagerActive) return;
			instance.debug(caller,"errors",message);
		}

		/// <summary>
		/// Logs the message, then starts an upload, which first logs an upload note of its own.
		/// </summary>
		public static void LogErrorAndUpload(object caller, object message){
			if(!Preferences.instance.development.debugManagerActive) return;
			instance.debug(caller,"errors",message);
			instance.postDebugData();
		}

		public static void LogWarning(object caller, object message){
			if(!Preferences.instance.development.debugManagerActive) return;
			instance.debug(caller,"warnings",message);
		}






		public void debug(object caller,object message){
			if(!Preferences.instance.development.debugManagerActive) return;
			debug(caller,"default",message);
		}

		/// <summary>
		/// Turns message into text: a string stays as is, a Hashtable or ArrayList becomes an HTML
		/// table, and anything else uses ToString. Unknown or inactive layers drop the entry
		/// silently. A stored entry is echoed to the console and named by its caller only when the
		/// caller type differs from the previous one; repeats from the same caller are stored with
		/// caller "-".
		/// </summary>
		public void debug(object caller,string layer,object message){
			if(!Preferences.instance.development.debugManagerActive) return;
			// A null message is logged again as a string on the errors layer, so this recursion
			// ends after one step.
			if(message == null) {
				debug(caller,"errors","debug: message object is null");
				return;
			}		
			if(debugLayers.ContainsKey(layer)){

				debugClass dc = debugLayers[layer];

				if(!dc.active) return;
                
				cDebug debugData = new cDebug();
				
				string cObject;
				// The type checks are exact, so subclasses of Hashtable or ArrayList fall through
				// to ToString.
				if(message.GetType() == typeof(string)) {
					cObject = message as string;
				} else if (message.GetType() == typeof(Hashtable) || message.GetType() == typeof(ArrayList)) {

					cObject = debugCollection(message);

				} else {
					cObject = message.ToString();
				}
                
				// Stored before the echo so handleUnityLog can match the console line that the
				// echo causes.
				lastMsg = cObject;
                
				// This prefix is never printed; it only goes into excludeList.
				string prefix = dc.prefix + caller.GetType().ToString() + ": " + dc.suffix + "\n";

				if(!excludeList.Contains(prefix)) excludeList.Add(prefix);

				string msg = string.Empty;
				msg = cObject;
				//Typ an log anhängen
				if(dc.showType){
					msg += "\n" + message.GetType().ToString();
				}
				if(seperationLine.Length > 0 && lastCaller != caller.GetType().ToString()) Debug.Log(seperationLine + "\n");
				if(lastCaller != caller.GetType().ToString()) {
					debugData.caller = caller.GetType().ToString();
				}else{
					debugData.caller = "-";
				}
				debugData.msg = cObject;
				debugData.type = message.GetType().ToString();
				debugData.layer = layer;
				debugData.time = Time.realtimeSinceStartup;
				// A per-script color replaces the layer color only if the layer permits it.
				if(scriptColorExeptions.ContainsKey(caller.GetType().ToString()) && dc.allowExeptionColor){
					debugData.htmlColor = scriptColorExeptions[caller.GetType().ToString()];
				}else{
					debugData.htmlColor = dc.htmlLayerColor;
				}
                
				cDebugs.Add(debugData);
				lastCDebug = debugData;
                
				// The console level follows the layer's debugType.
				if(dc.debugType == debugType.NORMAL && lastCaller != caller.GetType().ToString()) Debug.Log(msg);
				if(dc.debugType == debugType.WARNING && lastCaller != caller.GetType().ToString()) Debug.LogWarning(msg);
				if(dc.debugType == debugType.ERROR && lastCaller != caller.GetType().ToString()) Debug.LogError(msg);

				// Updated last, so the checks above compare against the previous call's caller.
				lastCaller = caller.GetType().ToString();
			}
		}

		/// <summary>
		/// The upload note goes into cDebugs when the default layer exists and is active, so the
		/// upload itself includes it.
		/// </summary>
		public void postDebugData() {
			if(!Preferences.instance.development.debugManagerActive) return;
            
			debug(this,"Upload HTML Debug: "+cDebugs.Count);
			StartCoroutine(buildDbugData());
		}

		/// <summary>
		/// Because of the three end-of-frame waits, entries logged during those frames are
		/// included. Entries are separated by five pipes and fields by five question marks; for
		/// example, two entries give color?????layer?????…|||||color?????layer?????….
		/// </summary>
		private IEnumerator buildDbugData(){
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
            
			StringBuilder sB = new StringBuilder();
			bool first = true;        
            
			foreach(cDebug cDeb in cDebugs){
				if(first){
					first = false;
				}else{
					sB.Append("|||||");
				}
				string msg = cDeb.msg;
				string stack = cDeb.stack;

				sB.Append(cDeb.htmlColor + "?????" + cDeb.layer + "?????" + cDeb.caller + "?????" + msg + "?????" + cDeb.type + "?????" + cDeb.time + "?????" + stack);
			}
            
			StartCoroutine(htmlDebug(sB.ToString()));
		}

		/// <summary>
		/// Posts the joined log as a form with the project id, the app version, the log and the
		/// fixed os value ANDROID. cDebugs is cleared only on success, which also drops entries
		/// added while the request ran; on failure the list is kept for the next upload.
		/// </summary>
		private IEnumerator htmlDebug(string msg){
			WWWForm form = new WWWForm();
            
			form.AddField("project",onlineProjectId);
			form.AddField("appversion",Preferences.instance.android.appVersion);
			form.AddField("log",msg);
			form.AddField("os","ANDROID");
            
            
            
			WWW www = new WWW(htmlDebugLink,form);
            
			yield return www;
            
			if(www.error == null){
				cDebugs.Clear();
                
				Debug.Log(www.text);
				debug(this,"default","debugUpload erfolgreich");
				debug(this,www.text);
			}else{
				debug(this,"default","debugUpload failed");
			}
            
		}

		/// <summary>
		/// Resets the shared strBuilder and padding, then lets the recursive walk append the table
		/// rows.
		/// </summary>
		private string debugCollection(object data) {
			strBuilder = new StringBuilder("");
			padding = 0;
			strBuilder.Append("<table>");
			debugCollectionRecursively("",data);
			strBuilder.Append("</table>");
			return strBuilder.ToString();
		}

		/// <summary>
		/// Adds one padding step on entry, and the parent loop subtracts it after each child, so a
		/// row at depth n is indented n times collectionDebugPadding. Example with 25: a top-level
		/// Hashtable header is indented 25px and its leaf rows 50px.
		/// </summary>
		private void debugCollectionRecursively(object key, object data) {
			if (data == null) {
				strBuilder.Append("collection is null");
				return;
			}

			padding += collectionDebugPadding;
            
			if(data.GetType() == typeof(Hashtable)) {
				strBuilder.Append("<tr><td style=\"padding-left:"+padding+"px\">Hashtable:</td></tr>");
				Hashtable tmpHash = data as Hashtable;
				foreach(object o in tmpHash.Keys){
					
					debugCollectionRecursively(o, tmpHash[o]);
					padding -= collectionDebugPadding;
				}
			}else if(data.GetType() == typeof(ArrayList)) {
				string ak;
				if(key.GetType() == typeof(string)){
					ak = key as string;
				}else{
					ak = key.ToString();
				}
				strBuilder.Append("<tr><td style=\"padding-left:"+padding+"px\">"+ak+": ArrayList:</td></tr>");
				ArrayList tmpArr = data as ArrayList;
				foreach(object o in tmpArr){
					// Array items get an empty key, so their rows start with ": ".
					debugCollectionRecursively("",o);
					padding -= collectionDebugPadding;
				}
			} else {
				string str;
				if(data.GetType() == typeof(string)){
					str = data as string;
				}else{
					str = data.ToString();
				}
				string k;
				if(key.GetType() == typeof(string)){
					k = key as string;
				}else{
					k = key.ToString();
				}
				string type = data.GetType().ToString();
				strBuilder.Append("<tr>" +
				                  "<td style=\"padding-left:"+padding+"px\">"+k+": </td>" +
				                  "<td>"+str+ " - type: " + type + "</td>" +
				                  "</tr>");
			}            
		}


		/// <summary>
		/// Holding three or more touches for over one second of accumulated time uploads once, and
		/// lockTouch blocks repeats until every touch lifts. touchTime is not reset when fewer
		/// touches remain, so short holds add up.
		/// </summary>
		private void FixedUpdate() {
			if(Preferences.instance.development.debugManagerActive) {
				if(Input.touchCount >= 3 && !lockTouch) {
					touchTime += Time.deltaTime;
					if(touchTime > 1.0f) {
						touchTime = 0;
						DebugManager.instance.postDebugData();
						lockTouch = true;
					}
				}
				if(Input.touchCount == 0) {
					lockTouch = false;
				}
			}
		}

		////////////////////////////////////////////////////////////////////
		// Local variables
		////////////////////////////////////////////////////////////////////
		private string platform;
		/// <summary>
		/// Shared by debugCollection and its recursive helper.
		/// </summary>
		StringBuilder strBuilder;
		/// <summary>
		/// Sent as the project field of each upload.
		/// </summary>
		public int onlineProjectId;
		private int padding = 0;
		private float touchTime = 0f;
		private bool lockTouch = false;
	}
}
