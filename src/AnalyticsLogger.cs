public static class AnalyticsLogger
{
	#region Public methods

	/// <summary>
	/// Tracks the and log an event within Flurry
	/// </summary>
	public static void LogEvent(string name, string[] parameters, bool logTrackerEvent=false, bool timed=false)
	{
                // Both overloads hand the event straight to the Flurry singleton; timed is passed
                // through so Flurry records it as a timed event.
                FlurryAnalytics.Instance().LogEvent(name, parameters, timed);
	}

	/// <summary>
	/// Tracks the and log an event within Flurry
	/// </summary>
	public static void LogEvent(string name, System.Collections.Generic.Dictionary<string,string> parameters, bool logTrackerEvent=false, bool timed=false)
	{
		FlurryAnalytics.Instance().LogEvent(name, parameters, timed);
	}

	#endregion Public methods
}
