using System;
using System.Collections.Generic;

/// <summary>
/// Interface for Event Tracking class.
/// </summary>
public interface ICsTracking {
	/// <summary>
	/// Logs an event.
	/// </summary>
	/// <param name="e">The event.</param>
	void LogEvent (String e);

	/// <summary>
	/// Starts the timed event.
	/// </summary>
	/// <param name="e">The event.</param>
	void StartTimedEvent (String e);
	
	/// <summary>
	/// Stops the timed event.
	/// </summary>
	/// <param name="e">The event.</param>
	void StopTimedEvent (String e);

	/// <summary>
	/// Logs an event with parameters.
	/// </summary>
	/// <param name="e">Event.</param>
	/// <param name="pars">Parameters.</param>
	void LogEvent (String e, Dictionary<String, String> pars);

	/// <summary>
	/// Starts timed event with parameters.
	/// </summary>
	/// <param name="e">Event.</param>
	/// <param name="pars">Parameters.</param>
	void StartTimedEvent (String e, Dictionary<String, String> pars);
}
