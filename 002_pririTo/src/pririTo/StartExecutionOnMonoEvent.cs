/*
 * Runs the assigned execution when the Unity callback chosen by monoEvent fires: enable, disable,
 * level load, or application pause or resume.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class StartExecutionOnMonoEvent : MonoBehaviour 
	{	
		public Enums.MonoEvent monoEvent;

		public Execution execution;
		
		void OnEnable()
		{
			if(monoEvent == Enums.MonoEvent.OnEnable)
				if(execution != null)
					execution.Execute();
		}
		
		void OnDisable()
		{
			if(monoEvent == Enums.MonoEvent.OnDisable)
				if(execution != null)
					execution.Execute();
		}
		
		void OnLevelWasLoaded(int index)
		{
			if(monoEvent == Enums.MonoEvent.OnLevelWasLoaded)
				if(execution != null)
					execution.Execute();
		}
		
		void OnApplicationPause(bool pause)
		{
			// OnApplicationPause serves two choices: pause true matches OnApplicationPause, pause
			// false matches OnApplicationResume.
			if(pause && monoEvent == Enums.MonoEvent.OnApplicationPause)
				if(execution != null)
					execution.Execute();
			if(!pause && monoEvent == Enums.MonoEvent.OnApplicationResume)
				if(execution != null)
					execution.Execute();
		}
	}
}
