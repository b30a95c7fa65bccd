/*
 * A condition backed by a named timer from TimerController. Execute starts the timer, and Check
 * reports whether it has reached its end. When checkOnUpdate is set, FixedUpdate polls Check, runs
 * executeOnFinish, then rewinds and stops the timer. TimerController advances the timer itself
 * according to autoUpdate.
 */
using UnityEngine;

using pririTo;



namespace pririTo {
	public class TimedCondition : Execution, ICondition, IResetable {
		
		public bool persistentTimer = true;
		
		
		public bool checkOnUpdate;
		public Enums.Update autoUpdate = Enums.Update.FixedUpdate;
		
		public Execution executeOnFinish;
		
		public string timerName;
		public float startTime;
		public float endTime;
		
		
		private Timer timer;
		private bool active = false;
		
		
		private void Awake() {
			// Runs in Awake, so timerName and both times must already be set in the inspector; the
			// timer stays inactive until Execute.
			timer = Singleton<TimerController>.instance.Create(timerName, startTime, endTime, persistentTimer, autoUpdate);
			timer.Active = false;
		}
		
		
		
		public void ResetObject() {
			timer.ResetTimer();
			timer.Active = false;
		}
		
		public override void Execute() {
			active = true;
			timer.Active = true;
		}
		
		/// <summary>
		/// Ignores the active flag and asks only the timer.
		/// </summary>
		public bool Check() {
			if (timer.HasTimerFinished()) {
				return true;
			}
			return false;
		}
		
		private void FixedUpdate() {
			if (!active) {
				return;
			}
			
			if (checkOnUpdate) {
				if (Check()) {
					if (executeOnFinish != null) {
						executeOnFinish.Execute();
					}
					
					// The reset comes after the finish action, so the next Execute counts from
					// startTime again.
					ResetObject();
					active = false;
				}
			}
		}
		
		
	} // class
	
} // namespace
