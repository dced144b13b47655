// Stand-in for the Facebook SDK (FB): no network; Init reports at once that it is ready, and
// every call is printed.
using System;
using UnityEngine;

public static class FB
{
	public static bool IsInitialized { get; private set; }

	public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
	{
		IsInitialized = true;
		Debug.Log("[FB] Init");
		if (onInitComplete != null) onInitComplete();
	}

	public static void ActivateApp()
	{
		Debug.Log("[FB] ActivateApp");
	}
}
