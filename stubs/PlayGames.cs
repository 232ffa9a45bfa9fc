// Stand-in for the Play Games sign-in plugin (plain, not the plugin): signs the local player in and
// keeps reported achievements and best scores in memory. GameCircleSocial is another instance of it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		private class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
		}

		private class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
		}

		private readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
		private bool bSignedIn;

		public ILocalUser localUser => this;

		public static PlayGamesPlatform Activate()
		{
			PlayGamesPlatform platform = new PlayGamesPlatform();
			Social.Active = platform;
			return platform;
		}

		/// <summary>
		/// Signs in at once and always reports success, where the real plugin signs in
		/// asynchronously and can report failure.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			bSignedIn = true;
			Console.WriteLine("Play Games: signed in");
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!bSignedIn)
			{
				callback(false);
				return;
			}
			achievements.TryGetValue(achievementID, out double before);
			achievements[achievementID] = Math.Max(before, progress);
			if (before < 100 && progress >= 100) Console.WriteLine("Play Games: achievement unlocked " + achievementID);
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!bSignedIn)
			{
				callback(false);
				return;
			}
			bestScores.TryGetValue(board, out long best);
			bestScores[board] = Math.Max(best, score);
			Console.WriteLine("Play Games: score " + score + " reported to " + board);
			callback(true);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(achievements.Select(a => (IAchievement)new Achievement { id = a.Key, percentCompleted = a.Value }).ToArray());
		}

		public IAchievement CreateAchievement() => new Achievement();
		public ILeaderboard CreateLeaderboard() => new Leaderboard();

		/// <summary>
		/// Writes the stored progress to the console instead of opening the platform's achievements
		/// screen.
		/// </summary>
		public void ShowAchievementsUI()
		{
			Console.WriteLine("Play Games achievements: " + achievements.Count);
			foreach (KeyValuePair<string, double> achievement in achievements) Console.WriteLine("  " + achievement.Key + " " + achievement.Value + "%");
		}

		/// <summary>
		/// Prints the best scores instead of showing a leaderboard screen.
		/// </summary>
		public void ShowLeaderboardUI()
		{
			Console.WriteLine("Play Games leaderboards: " + bestScores.Count);
			foreach (KeyValuePair<string, long> board in bestScores) Console.WriteLine("  " + board.Key + " best " + board.Value);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener
	{
	}

	public interface AppStateClient
	{
		void LoadState(int slot, OnStateLoadedListener listener);
		void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}

namespace GooglePlayGames.OurUtils
{
	public static class Misc
	{
		public static T CheckNotNull<T>(T value)
		{
			if (value == null) throw new ArgumentNullException();
			return value;
		}
	}
}

public static class GameCircleSocial
{
	public static readonly GooglePlayGames.PlayGamesPlatform Instance = new GooglePlayGames.PlayGamesPlatform();
}
