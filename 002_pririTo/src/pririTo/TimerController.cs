/*
 * A singleton registry of named Timer objects that survives scene loads. It advances each timer
 * from the Unity callback matching its UpdateMode, and it saves persistent timers on quit, pause
 * and level load.
 */
using System.Collections.Generic;

using UnityEngine;



namespace pririTo {
	public class TimerController : Singleton<TimerController> {
		
		private Dictionary<string, Timer> timers = new Dictionary<string, Timer>();
		
		
		
		
		/// <summary>
		/// The initialized flag makes every Init call after the first do nothing.
		/// </summary>
		public override void Init() {
			if (initialized) { return; }
			initialized = true;
			GameObject.DontDestroyOnLoad(this);
		}
		
		
		public Timer Create(string timerName, float startTime, float endTime, 
			bool persistent = false, Enums.Update updateMode = Enums.Update.None) {
			
			// If the name is already registered, the existing timer is returned and the new
			// arguments are ignored, so callers with the same timerName share one timer and its
			// settings.
			Timer timer = GetTimer(timerName);
			if (timer != null) {
				return timer;
			}
			timer = new Timer(timerName, startTime, endTime, persistent, updateMode);
			// Load runs before registration, so a persistent timer starts from its stored value.
			timer.Load();
			timers.Add(timer.Name, timer);
			
			return timer;
		}
		
		
		public Timer GetTimer(string name) {
			if (timers.ContainsKey(name)) {
				return timers[name];
			}
			return null;
		}
		
		
		/// <summary>
		/// Each timer stages its value, then the shared store is written once.
		/// </summary>
		private void SaveTimers() {
			foreach (Timer timer in timers.Values) {
				timer.Save();
			}
			Timer.SavePersistence();
		}
		
		
		
		
		
		
		
		#region Update
		
		private void OnApplicationQuit() {
			SaveTimers();
		}
		
		private void OnApplicationPause() {
			SaveTimers();
		}
		
		private void OnLevelWasLoaded(int level) {
			SaveTimers();
		}
		
		
		private void Start() {
			
		}
		
        private void Update()
        {
			// Timers with mode None are never advanced here; Update and LateUpdate timers both
			// step by Time.deltaTime.
			foreach (Timer t in timers.Values) {
				if (t.UpdateMode == Enums.Update.Update) {
					t.AddDeltaTime();
				}
			}
        }
		
		private void FixedUpdate()
        {
			foreach (Timer t in timers.Values) {
				if (t.UpdateMode == Enums.Update.FixedUpdate) {
					t.AddFixedDeltaTime();
				}
			}
        }
		
		private void LateUpdate()
        {
			foreach (Timer t in timers.Values) {
				if (t.UpdateMode == Enums.Update.LateUpdate) {
					t.AddDeltaTime();
				}
			}
        }
		
		#endregion
		
		
	} // class
	
} // namespace
