// Stand-in for the Flurry analytics plug-in: an event is printed, not sent.
using System;

public static class FlurryManager {
	public static void logEvent (string eventName) {
		Console.WriteLine ("[analytics] " + eventName);
	}
}
