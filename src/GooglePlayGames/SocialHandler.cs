/*
 * Signs the player in to the social platform chosen by the bEditor, bIOS, bAdr and bFire flags. It
 * creates eight achievement records and two leaderboards with platform-specific ids, then forwards
 * unlocks and scores to that platform. Start forces bAdr to true, so the Play Games branch runs
 * and the GPG id strings are stored. ProcessAuthentication sets the static bSocialAuthorized flag,
 * and unlockAchievement and setLeaderboards check it first, so calls made before sign-in succeeds
 * are dropped. When bAdr is false, a successful sign-in also loads the player's achievements and
 * marks matching local records complete.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames;

public class SocialHandler : MonoBehaviour
{
	private ILeaderboard highScoreLB;
	private ILeaderboard maxComboLB;
	/// <summary>
	/// The size is fixed at eight, and the loops below use the literal 8, so a new size needs those
	/// loops changed too. Slots 0-2 hold the combo achievements and slots 3-7 the totals.
	/// </summary>
	private IAchievement[] ncAch = new IAchievement[8];
	private string curAchievementID;
	/// <summary>
	/// loadAchievements puts this prefix in front of each slot's id, then compares the result with
	/// the ids the platform returns.
	/// </summary>
	private string bundleID = "com.telronia.nomchops."; //auto-include prefix to 'fullID' for IDs not supplied by Google Play
	private string fullID;
	/// <summary>
	/// Static, so every instance shares one sign-in state; nothing here sets it back to false.
	/// </summary>
	[HideInInspector] public static bool bSocialAuthorized = false;
	private bool bEditor = false; //not Android but get compiler error because unity thinks it is amazone, set to TRUE to use in Unity
	private bool bIOS = false; //get compiler error when running in Unity but switching to a platform non-supported directive
	private bool bAdr = false;
	private bool bFire = false; //for kindle

	// Use this for initialization
	void Start ()
	{
		// With bEditor and bIOS false, this makes the Android branch below run and picks the GPG
		// ids in the assignments that follow.
		bAdr = true; //get rid of warning in unity so i can compile
		// Only one branch runs, tested in the order iOS, Android, Fire, so if several flags are
		// true the first one wins.
		if(!bEditor && bIOS)
		{
			// Game Center then shows its own banner when an achievement completes.
			GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
			Social.localUser.Authenticate(ProcessAuthentication);
		}
		else if(!bEditor && bAdr)
		{
			// Activate makes Play Games the Social.Active platform, and it must run before
			// Authenticate so the sign-in goes to it.
			PlayGamesPlatform.Activate();
			Social.localUser.Authenticate(ProcessAuthentication);
		}
		else if(!bEditor && bFire)
		{
			Social.Active = GameCircleSocial.Instance;
			Social.localUser.Authenticate(ProcessAuthentication);
		}

		// The records are created on whichever platform Social.Active is now, after the branch
		// above has set it.
		for(int i = 0; i < 8; i++)
		{
			ncAch[i] = Social.CreateAchievement();
			ncAch[i].percentCompleted = 0;
		}

		// The non-Android ids are the same short names unlockAchievement accepts, so on those
		// platforms the name maps to itself.
		if(bAdr) {ncAch[0].id = "GPG_ACHIEVEMENT_ID_100COMBO";} else {ncAch[0].id = "100combo";}
		if(bAdr) {ncAch[1].id = "GPG_ACHIEVEMENT_ID_200COMBO";} else {ncAch[1].id = "200combo";}
		if(bAdr) {ncAch[2].id = "GPG_ACHIEVEMENT_ID_400COMBO";} else {ncAch[2].id = "400combo";}
		if(bAdr) {ncAch[3].id = "GPG_ACHIEVEMENT_ID_500TOTAL";} else {ncAch[3].id = "500total";} //500
		if(bAdr) {ncAch[4].id = "GPG_ACHIEVEMENT_ID_1000TOTAL";} else {ncAch[4].id = "1000total";} //1000
		if(bAdr) {ncAch[5].id = "GPG_ACHIEVEMENT_ID_2500TOTAL";} else {ncAch[5].id = "2500total";} //2500
		if(bAdr) {ncAch[6].id = "GPG_ACHIEVEMENT_ID_5000TOTAL";} else {ncAch[6].id = "5000total";} //5000
		if(bAdr) {ncAch[7].id = "GPG_ACHIEVEMENT_ID_10000TOTAL";} else {ncAch[7].id = "10000total";} //10000

		highScoreLB = Social.CreateLeaderboard();
		if(bAdr) {highScoreLB.id = "GPG_LEADERBOARD_ID_HIGHSCORE";} else {highScoreLB.id = "HighScoreChops";}
		maxComboLB = Social.CreateLeaderboard();
		if(bAdr) {maxComboLB.id = "GPG_LEADERBOARD_ID_MAXCOMBO";} else {maxComboLB.id = "MaxComboChops";}
	}

	void serviceNotReadyHandler(string error)
	{
		Debug.Log ("Service is not ready");
		return;
	}
	
	void serviceReadyHandler()
	{
		Debug.Log ("Service is ready");
		return;
	}

	/// <summary>
	/// Callback for Authenticate. With bAdr true, achievements are not loaded, so the local records
	/// keep percentCompleted at 0.
	/// </summary>
	void ProcessAuthentication(bool success)
	{
		if(success)
		{
			bSocialAuthorized = true;

			if(!bAdr)
			{
				loadAchievements();
			}

			if(bFire)
			{
				Debug.Log("Shit's Fire");
			}

			print("Social authentication successful");
		}
		else
		{
			print ("Failed to authenticate social");
		}
	}

	/// <summary>
	/// Maps a short name to its slot's platform id; for example, "200combo" maps to ncAch[1].id. It
	/// then reports 100 percent progress, through the native _ReportAchievement call on iOS. An
	/// unrecognised name leaves curAchievementID as it was from the previous call.
	/// </summary>
	public void unlockAchievement(string achievementID)
	{
		if (bSocialAuthorized && !bEditor)
		{
			if(achievementID == "100combo") {curAchievementID = ncAch[0].id;}
			else if(achievementID == "200combo") {curAchievementID = ncAch[1].id;}
			else if(achievementID == "400combo") {curAchievementID = ncAch[2].id;}
			else if(achievementID == "500total") {curAchievementID = ncAch[3].id;}
			else if(achievementID == "1000total") {curAchievementID = ncAch[4].id;}
			else if(achievementID == "2500total") {curAchievementID = ncAch[5].id;}
			else if(achievementID == "5000total") {curAchievementID = ncAch[6].id;}
			else if(achievementID == "10000total") {curAchievementID = ncAch[7].id;}

			for(int i = 0; i < 8; i++)
			{
				if(bAdr || bFire)
				{
					Social.ReportProgress (curAchievementID, 100, (bool success) => 
					{
					});
					Debug.Log("You unlocked " + achievementID); 
				}
				else if(bIOS)
				{
					achievements._ReportAchievement(curAchievementID, 100); 
				}
			}
		}
	}
	
	/// <summary>
	/// With bAdr false, the two parameters go to the leaderboard ids stored in Start, with
	/// callbacks that log the result. With bAdr true, the parameters are ignored and the static
	/// MainCharHandler.highScore and highCombo are sent to the GPG ids.
	/// </summary>
	public void setLeaderboards(int highScore, int highCombo)
	{
		if (bSocialAuthorized && !bEditor)
		{
			if(!bAdr)
			{
				Social.ReportScore (highScore, highScoreLB.id, (bool success) =>
				{//Debug
					if(success){ print (highScoreLB.id + " updated: " + highScore); }
					else { print (highScoreLB.id + " Leaderboard FAIL"); }
				});
				Social.ReportScore (highCombo, maxComboLB.id, (bool success) =>
				{//Debug
					if(success){ print (maxComboLB.id + " updated: " + highCombo); }
					else { print (maxComboLB.id + " Leaderboard FAIL"); }
				});
			}
			else if(bAdr)
			{
				Social.ReportScore(MainCharHandler.highScore, "GPG_LEADERBOARD_ID_HIGHSCORE", (bool success) => 
				{
				});
				Social.ReportScore(MainCharHandler.highCombo, "GPG_LEADERBOARD_ID_MAXCOMBO", (bool success) => 
				{
				});
			}
			else if(bFire)
			{
				Social.ReportScore(MainCharHandler.highScore, "HighScoreChops", (bool success) => 
				{
				});
				Social.ReportScore(MainCharHandler.highCombo, "MaxComboChops", (bool success) => 
				{
				});
			}
		}
	}

	/// <summary>
	/// Fetches the player's achievements and, for each one at 100 percent, marks every local slot
	/// whose prefixed id matches. Example: a returned id equal to bundleID + "500total" sets
	/// ncAch[3] to 100.
	/// </summary>
	void loadAchievements()
	{
		Social.LoadAchievements (achievements =>
		                         {
			if (achievements.Length > 0)
			{
				foreach (IAchievement achievement in achievements)
				{
					if(achievement.percentCompleted == 100.00)
					{
						for(int i = 0; i < 8; i++)
						{
							// This local hides the fullID field of the same name.
							string fullID = bundleID + ncAch[i].id;
							if(fullID == achievement.id)
							{
								ncAch[i].percentCompleted = 100.00;
							}
						}
					}
				}
			}
			else
				print("No achievements unlocked");
		});
	}
}

/// <summary>
/// "__Internal" binds to a native function linked statically into the app, so this call only
/// resolves where that code exists, as in an iOS build.
/// </summary>
public static class achievements {
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	public static extern void _ReportAchievement(string achievementID, float progress);
}

namespace GooglePlayGames
{
    //ripped from source, tried to bypass need for namespace define outside editor.
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}

namespace GooglePlayGames.BasicApi
{
    //ripped from source, tried to bypass need for namespace define outside editor.
    public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
namespace GooglePlayGames.BasicApi.Multiplayer
{
    //ripped from source, tried to bypass need for namespace define outside editor.
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
namespace ChartboostSDK
{
    //ripped from source, tried to bypass need for namespace define outside editor.
    public enum CBStatusBarBehavior
    {
        Ignore,
        RespectButtons,
        Respect
    }
}
