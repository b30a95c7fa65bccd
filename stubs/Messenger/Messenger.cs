// Replacement for the Messenger event bus (Callback delegates, listeners by event name): each event name keeps
// its listeners, and Broadcast calls those whose signature matches the broadcast.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);

public static class Messenger
{
	static readonly Dictionary<string, List<Delegate>> eventTable = new Dictionary<string, List<Delegate>>();

	static void Add(string eventType, Delegate handler)
	{
		List<Delegate> list;
		if (!eventTable.TryGetValue(eventType, out list))
			eventTable[eventType] = list = new List<Delegate>();
		list.Add(handler);
	}

	static void Remove(string eventType, Delegate handler)
	{
		List<Delegate> list;
		if (eventTable.TryGetValue(eventType, out list))
			list.Remove(handler);
	}

	// A copy is walked, so listeners may add or remove listeners while the broadcast runs.
	static IEnumerable<T> Listeners<T>(string eventType) where T : class
	{
		List<Delegate> list;
		if (eventTable.TryGetValue(eventType, out list))
			foreach (Delegate d in list.ToArray())
				if (d is T)
					yield return d as T;
	}

	public static void AddListener(string eventType, Callback handler) { Add(eventType, handler); }
	public static void AddListener<T>(string eventType, Callback<T> handler) { Add(eventType, handler); }
	public static void RemoveListener(string eventType, Callback handler) { Remove(eventType, handler); }
	public static void RemoveListener<T>(string eventType, Callback<T> handler) { Remove(eventType, handler); }

	public static void Broadcast(string eventType)
	{
		foreach (Callback c in Listeners<Callback>(eventType))
			c();
	}

	public static void Broadcast<T>(string eventType, T arg1)
	{
		foreach (Callback<T> c in Listeners<Callback<T>>(eventType))
			c(arg1);
	}

	public static void Cleanup() { eventTable.Clear(); }
}
