/*
 * Contract for logging revenue events, with amounts in cents and optional string parameters.
 */
using System.Collections.Generic;

public interface IRevenueTracker {
	void LogRevenue(string eventName, double cents);
	void LogRevenue(string eventName, double cents, Dictionary<string, string> parameters);
}
