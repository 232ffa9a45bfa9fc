// The start: does the Unity player's part. Builds the scene, then reads one command a line from
// standard input and runs the frames it asks for. The first argument, if any, is the data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	private static readonly Dictionary<string, string> buttonActions = new Dictionary<string, string>
	{
		{ "AdsButton", "purchaseIAP" },
		{ "RestoreButton", "restorePurchases" },
		{ "AchievementsButton", "showAchievements" },
		{ "LeaderboardsButton", "showLeaderboards" },
		{ "LootsieAchievementsButton", "showLootsieAchievements" },
		{ "LootsieRewardsButton", "showLootsieRewards" },
	};

	public static void Main(string[] args)
	{
		GameScene.Load(args.Length > 0 ? args[0] : Environment.CurrentDirectory);
		string line;
		while ((line = Console.ReadLine()) != null) Command(line);
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words[0] == "down" && words.Length == 1)
		{
			Engine.Press();
			Engine.Frame();
		}
		else if (words[0] == "up" && words.Length == 1)
		{
			Engine.Release();
			Engine.Frame();
		}
		else if (words[0] == "tap" && words.Length == 1)
		{
			Command("down");
			Command("up");
		}
		else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
		{
			int frames = (int)Math.Round(seconds * Engine.framesPerSecond);
			for (int i = 0; i < frames; i++) Engine.Frame();
		}
		else if (words[0] == "click" && words.Length == 2 && buttonActions.TryGetValue(words[1], out string action))
		{
			GameObject.Find(words[1]).SendMessage(action);
		}
		else if (words[0] == "show" && words.Length == 1)
		{
			Show();
		}
		else
		{
			Console.WriteLine("unknown command: " + line.Trim() + " (down, up, tap, wait S, click NAME, show)");
		}
	}

	private static void Show()
	{
		foreach (GameObject obj in Engine.objects)
		{
			string line = obj.name;
			Animator animator = obj.GetComponent<Animator>();
			if (animator != null && animator.currentState != null) line += " [" + animator.currentState + "]";
			TextMesh text = obj.GetComponent<TextMesh>();
			if (text != null && text.text != "") line += " \"" + text.text + "\"";
			Console.WriteLine(line);
		}
	}
}
