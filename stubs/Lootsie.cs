// Stand-in for the Lootsie reward service (plain, not the service): answers the game's object by
// message and keeps the achievements reached in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Lootsie
{
	private static readonly List<string> reached = new List<string>();
	private static GameObject listener;

	public static void init(string appKey, GameObject callbackObject)
	{
		listener = callbackObject;
		listener.SendMessage("onLootsieInitSuccess");
	}

	public static void AchievementReached(string name)
	{
		reached.Add(name);
		Console.WriteLine("Lootsie: achievement reached " + name);
		listener.SendMessage("onLootsieSuccess");
	}

	public static void showAchievementsPage()
	{
		Console.WriteLine("Lootsie achievements: " + string.Join(", ", reached));
	}

	public static void showRewardsPage()
	{
		Console.WriteLine("Lootsie rewards: " + reached.Count + " earned");
	}

	internal static void Reset()
	{
		reached.Clear();
		listener = null;
	}
}
