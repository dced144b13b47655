// Stand-in for the Messenger event system (Messenger): the table of listeners by event name, which
// Cleanup empties when a level goes, keeping the events marked permanent.
using System;
using System.Collections.Generic;

public static class Messenger
{
	public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	public static readonly List<string> permanentMessages = new List<string>();

	public static void Cleanup()
	{
		foreach (string message in new List<string>(eventTable.Keys))
			if (!permanentMessages.Contains(message)) eventTable.Remove(message);
	}
}
