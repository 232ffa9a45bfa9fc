// Stand-in for Unity's Social API (plain, not Unity): forwards to the active platform, which the
// Play Games stand-in becomes when it is activated.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		IAchievement CreateAchievement();
		ILeaderboard CreateLeaderboard();
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		/// <summary>
		/// Empty here; in Unity it sets whether Game Center shows its completion banner.
		/// </summary>
		public static void ShowDefaultAchievementCompletionBanner(bool value)
		{
		}
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		/// <summary>
		/// Null until Activate here, so forwarding calls throw; Unity supplies a default platform.
		/// </summary>
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser => Active.localUser;

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);
		public static IAchievement CreateAchievement() => Active.CreateAchievement();
		public static ILeaderboard CreateLeaderboard() => Active.CreateLeaderboard();
		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
	}
}
