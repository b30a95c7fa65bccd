/*
 * Forwards eventName to the static EventTracker as a one-off event, the start of a timed event or
 * its end, as operation selects.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class EventTrackerExecution : Execution
	{
		public Operation operation;
		
		public enum Operation
		{
			LogEvent,
			StartTimedEvent,
			EndTimedEvent
		}
		public string eventName;
		
		public override void Execute()
		{
			if(operation == Operation.LogEvent)
				EventTracker.LogEvent(eventName);
			
			if(operation == Operation.StartTimedEvent)
				EventTracker.LogTimedEvent(eventName);
			
			if(operation == Operation.EndTimedEvent)
				EventTracker.EndTimedEvent(eventName);
		}
	}
}
