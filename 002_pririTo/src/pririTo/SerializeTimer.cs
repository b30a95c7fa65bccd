/*
 * Each physics step, looks up the timer named timerName in the TimerController singleton and, when
 * both it and the UILabel exist, passes them to SerializeManager.serializeGUI.
 */
using UnityEngine;

namespace pririTo {
	public class SerializeTimer : MonoBehaviour {
		
		public string timerName;
		public UILabel targetObject;
		
		
		private void FixedUpdate() {
			if (targetObject != null) {
				Timer timer = Singleton<TimerController>.instance.GetTimer(timerName);
				if (timer != null) {
					timer.CalculateFormattedTime();
					SerializeManager.serializeGUI(targetObject, timer);
				}
			}
		}
		
	} // class
	
} // namespace
