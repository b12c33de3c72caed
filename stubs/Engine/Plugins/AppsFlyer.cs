// Stand-in for the AppsFlyer Unity SDK: tracked events are kept in memory, nothing is sent.
using System.Collections.Generic;

public static class AppsFlyer
{
	public static readonly List<KeyValuePair<string, Dictionary<string, string>>> TrackedEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();
	static bool stopped;

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		lock (TrackedEvents)
		{
			if (!stopped)
				TrackedEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, eventValues == null ? new Dictionary<string, string>() : new Dictionary<string, string>(eventValues)));
		}
	}

	// While stopped, events are dropped as the SDK would not send them.
	public static void stopTracking(bool isTrackingStopped)
	{
		lock (TrackedEvents)
			stopped = isTrackingStopped;
	}
}
