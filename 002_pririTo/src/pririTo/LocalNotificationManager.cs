/*
 * Holds a name-keyed table of local notification definitions. Init copies the inspector entries
 * into it once, and RegisterNotification adds temporary entries that DeleteTmpNotifications later
 * removes. The tmp flag separates the two kinds, so inspector entries survive the deletion. The
 * pause, scheduling and launch-URL handlers have empty bodies or only log.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace pririTo {
	public class LocalNotificationManager : Singleton<LocalNotificationManager>{
		[System.Serializable]
		public class LocalNotification{
			public string name;
			public int seconds;
			public string textId;
			public string action;
			[HideInInspector]
			public bool tmp;
		}


		public LocalNotification[] scheduleLocalNotifications;

		[NonSerialized]
		Dictionary<string, LocalNotification> notifications = new Dictionary<string, LocalNotification>();
	
		void Awake(){
			Init();
		}

		public override void Init(){
			if(initialized) return;
			DebugManager.Log(this,"Init!!");
			DontDestroyOnLoad(this);
			initialized = true;

			BuildDictionary();
			
		}
		
		void BuildDictionary(){
			foreach(LocalNotification notification in scheduleLocalNotifications){
				// The first entry with a given name wins, and later duplicates in the inspector
				// array are skipped rather than thrown on.
				if(!notifications.ContainsKey(notification.name)){
					notification.tmp = false;
					notifications.Add(notification.name,notification);
				}
			}
		}
		
		void OnApplicationPause(bool pause) {

		}

		void ProcessLaunchUrl(string url) {
			DebugManager.Log(this,"launchUrl: "+url);
		}

		void SetNotifications(){
			
		}

		/// <summary>
		/// If the name already exists, the existing entry stays and the new values are ignored.
		/// </summary>
		void RegisterNotification(string name,int seconds,string textId,string action){
			if(!notifications.ContainsKey(name)){
				LocalNotification tmpNotification = new LocalNotification();
				tmpNotification.name = name;
				tmpNotification.seconds = seconds;
				tmpNotification.textId = textId;
				tmpNotification.action = action;
				tmpNotification.tmp = true;
				notifications.Add(tmpNotification.name,tmpNotification);
			}
	
			
		}

		void DeleteTmpNotifications(){
			// Names are gathered first and removed afterwards, because removing from a dictionary
			// while enumerating its Values would throw.
			List<string> deleteList = new List<string>();
			foreach(LocalNotification localNotification in notifications.Values){
				if(localNotification.tmp){
					if(!deleteList.Contains(localNotification.name)){
						deleteList.Add(localNotification.name);
					}
				}
			}
			
			foreach(string deleteName in deleteList){
				if(notifications.ContainsKey(deleteName)){
					notifications.Remove(deleteName);
				}
			}
		}


	}
}
