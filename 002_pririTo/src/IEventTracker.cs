/*
 * Contract for analytics logging: plain events, and timed events that are started and ended by
 * name, each optionally with string parameters.
 */
using System.Collections.Generic;

public interface IEventTracker {
	void InitTracker();
	void LogEvent(string eventName);
	void LogEvent(string eventName, Dictionary<string, string> parameters);
	void LogTimedEvent(string eventName);
	void LogTimedEvent(string eventName, Dictionary<string, string> parameters);
	void EndTimedEvent(string eventName);
	void EndTimedEvent(string eventName, Dictionary<string, string> parameters);
}
