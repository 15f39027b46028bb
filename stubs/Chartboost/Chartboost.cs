// Stand-in for the Chartboost ad SDK: an interstitial is cached and shown locally; showing it is logged.
using System.Collections.Generic;
using UnityEngine;

public static class Chartboost
{
	static readonly HashSet<string> cached = new HashSet<string>();

	public static void init(string appId, string appSignature, string appId2, string appSignature2, bool shouldRequestInterstitialsInFirstSession) { }

	public static void cacheInterstitial(string location) { cached.Add(location); }

	public static bool hasCachedInterstitial(string location) { return cached.Contains(location); }

	public static void showInterstitial(string location)
	{
		cached.Remove(location);
		Debug.Log("Chartboost: interstitial shown (" + location + ")");
	}
}
