/*
 * Counts integer milliseconds from a start value toward an end value, forward or backward; float
 * seconds are multiplied by 1000 and truncated. TimerController advances it through AddDeltaTime
 * or AddFixedDeltaTime according to UpdateMode, and Active gates both. Persistent timers share one
 * static HardDisk store named "Timer", keyed by timer name: Load reads it, Save and SavePersistent
 * stage values, and SavePersistence writes it out.
 */
using System;

using UnityEngine;



namespace pririTo {
	public class Timer {
		
		/// <summary>
		/// Starts true, so a timer advances from creation unless a caller such as TimedCondition
		/// switches it off.
		/// </summary>
		private bool active = true;
		
		public bool Active {
			get { return this.active; }
			set {
				this.active = value;
			}
		}
		
		
		
		
		private string name;
		public string Name {
			get {
				return this.name;
			}
		}
		
		private Enums.Update updateMode;
		public Enums.Update UpdateMode {
			get {
				return this.updateMode;
			}
		}
		
		
		private bool persistent;
		
		private int startTime;
		private int endTime;
		
		private int time;
		private string formattedTime;
		
		private Enums.CountDirection countDirection;
		
		
		public Action OnTimerFinished;
		
		
		
		private static HardDisk data;
		
		
		public Timer(string name, float startTime, float endTime, bool persistent = false, Enums.Update updateMode = Enums.Update.None) {
			
			// The first timer constructed creates the store, and every later instance reuses it.
			if (data == null) {
				data = new HardDisk("Timer", Enums.Encryption.InHouse);
			}
			
			this.name = name;
			// Example: 1.5 seconds becomes 1500 ms.
			this.startTime = (int)(startTime * 1000);
			this.endTime = (int)(endTime * 1000);
			this.persistent = persistent;
			this.updateMode = updateMode;
						
			ResetTimer();
			
			// Only a start larger than the end counts down; otherwise countDirection keeps its
			// field default.
			if (startTime > endTime) {
				countDirection = Enums.CountDirection.Backward;
			}
			
		}
		
		
		
		public static void SavePersistence() {
			if (data != null) data.Save();
		}
		
		
		
		/// <summary>
		/// Overwrites time only when the key exists; otherwise time keeps the start value set in
		/// the constructor.
		/// </summary>
		public void Load() {
			if (persistent) {
				data.Load();
				// Values are stored in whole seconds, so a saved time of 12345 ms comes back as
				// 12000 ms.
				if (data.HasKey(name)) time = data.GetData<int>(name) * 1000;
			}
		}
		
		public void Save() {
			if (persistent) {
				// This only stages the value; it is written out by SavePersistence, which
				// SavePersistent calls itself.
				data.SetData<int>(name, time / 1000);
			}
		}
		
		public void SavePersistent() {
			if (persistent) {
				data.SetData<int>(name, time / 1000);
				SavePersistence();
			}
		}
		
		
		#region Setter
		
		public void SetTime(float time) {
			this.time = (int)(time * 1000);
		}
		
		public void SetStartTime(float time) {
			this.startTime = (int)(time * 1000);
		}
		
		public void SetEndTime(float time) {
			this.endTime = (int)(time * 1000);
		}
		
		
		#endregion
		
		
		#region Getter
		
		
		public void ResetTimer() {
			// Resets time only; Active and the direction are left as they are.
			time = startTime;
		}
		
		
		public int GetTime() {
			return time;
		}
		
		public int GetStartTime() {
			return startTime;
		}
		
		public int GetEndTime() {
			return endTime;
		}
		
		
		public float GetTimeProgress() {
			// Maps time from the startTime to endTime range onto 0 to 1 through hlpManager's range
			// mapper.
			return hlpManager.valueMapper.rangeMapper(time, startTime, endTime, 0, 1);
		}
		
		public string GetFormattedTime() {
			return hlpManager.time.convertMsToFormattedTime(time);
		}
		
		public void CalculateFormattedTime() {
			// Stores the text in formattedTime instead of returning it, unlike GetFormattedTime.
			formattedTime = hlpManager.time.convertMsToFormattedTime(time);
		}
		
		
		
		
		/// <summary>
		/// Compares against endTime in the counting direction, so it still holds when SetTime jumps
		/// past the end without the clamp in the Add methods.
		/// </summary>
		public bool HasTimerFinished() {
			if (countDirection == Enums.CountDirection.Forward && time >= endTime) {
				return true;
			} else if (countDirection == Enums.CountDirection.Backward && time <= endTime) {
				return true;
			}
			return false;
		}
		
		#endregion
		
		
		#region Execute
		
		public void AddDeltaTime() {
			if (!active) {
				return;
			}
			
			if (countDirection == Enums.CountDirection.Forward) {
				// A frame of 0.0167 s adds 16 ms after truncation. Once time reaches endTime it is
				// clamped there, and OnTimerFinished fires again on every later call while the
				// timer stays active.
				time += (int)(Time.deltaTime * 1000);
				if (time >= endTime) {
					time = endTime;
					if (OnTimerFinished != null) {
						OnTimerFinished();
					}
				}
			} else {
				time -= (int)(Time.deltaTime * 1000);
				if (time <= endTime) {
					time = endTime;
					if (OnTimerFinished != null) {
						OnTimerFinished();
					}
				}
			}
		}
		
		/// <summary>
		/// Same as AddDeltaTime but steps by Time.fixedDeltaTime, for timers advanced from
		/// FixedUpdate.
		/// </summary>
		public void AddFixedDeltaTime() {
			if (!active) {
				return;
			}
			
			if (countDirection == Enums.CountDirection.Forward) {
				time += (int)(Time.fixedDeltaTime * 1000);
				if (time >= endTime) {
					time = endTime;
					if (OnTimerFinished != null) {
						OnTimerFinished();
					}
				}
			} else {
				time -= (int)(Time.fixedDeltaTime * 1000);
				if (time <= endTime) {
					time = endTime;
					if (OnTimerFinished != null) {
						OnTimerFinished();
					}
				}
			}
		}
		
		#endregion
		
		
	} // class
	
}
