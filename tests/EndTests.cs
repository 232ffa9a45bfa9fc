using System.IO;
using System.Text.RegularExpressions;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class EndTests
{
	/// <summary>
	/// Counts literal occurrences of line in text; Regex.Escape keeps characters such as dots from
	/// acting as pattern syntax.
	/// </summary>
	private static int Count(string text, string line) => Regex.Matches(text, Regex.Escape(line)).Count;

	[Fact]
	public void GameOverSavesReportsAndShowsTheEndScreenAfterTwoSeconds()
	{
		using Play play = new Play();
		play.Start();
		play.ToGameOver();
		int total = Play.Total;
		// The score is saved and both leaderboards are reported as soon as the game is over,
		// before any wait.
		Assert.Equal(total, play.Saved.highScore);
		Assert.Contains("score " + total + " reported to GPG_LEADERBOARD_ID_HIGHSCORE", play.Output);
		Assert.Contains("reported to GPG_LEADERBOARD_ID_MAXCOMBO", play.Output);
		// Waits of 1.9 and then 0.2 seconds bracket the two-second delay before the score bar
		// comes up.
		play.Do("wait 1.9");
		Assert.Null(Play.State("ScoreBar"));
		play.Do("wait 0.2");
		Assert.Equal("ELHScoreBar", Play.State("ScoreBar"));
		Assert.Equal(total.ToString(), Play.Text("ScoreText"));
		Assert.Equal(MainCharHandler.highScore.ToString(), Play.Text("BestText"));
		Assert.Null(Play.State("AdsButton"));
		play.Do("wait 2");
		foreach (string button in new[] { "AchievementsButton", "LeaderboardsButton", "AdsButton", "RestoreButton", "LootsieAchievementsButton", "LootsieRewardsButton" })
			Assert.Equal("NCButtonVisible", Play.State(button));
		Assert.True(Play.Get<SpriteRenderer>("RestoreIcon").enabled);
		Assert.DoesNotContain("Unity Ads: ad shown", play.Output);
	}

	[Fact]
	public void TapOnTheEndScreenGoesBackToTheTitleAndTheNextTapPlaysAgainWithAnAd()
	{
		using Play play = new Play();
		play.Start();
		play.ToGameOver();
		// The tap comes at 2.5 seconds, after the end screen is up, and one more second lets the
		// title return.
		play.Do("wait 2.5", "tap", "wait 1");
		Assert.Equal("ELHHidden", Play.State("ELHSign"));
		Assert.Equal("NCTitleIdle", Play.State("Title"));
		Assert.Equal("NCButtonInvisible", Play.State("AdsButton"));
		Assert.False(Play.Get<SpriteRenderer>("Chops").enabled);
		Assert.False(MainCharHandler.bELH);
		play.Start();
		Assert.Equal("0", Play.Text("TotalScore"));
		play.Do("down", "wait 0.5", "up", "wait 0.5");
		Assert.Equal("ChopsClosed", Play.State("Chops"));
		Assert.Equal("NCTitleHidden", Play.State("Title"));
		Assert.True(Play.Get<SpriteRenderer>("Chops").enabled);
		play.ToGameOver();
		play.Do("wait 2.5");
		// A count of exactly 1 across both games means only the second game over showed an ad.
		Assert.Equal(1, Count(play.Output, "Unity Ads: ad shown"));
		Assert.Contains("UNITY AD WATCHED", play.Output);
	}

	[Fact]
	public void PortalButtonsOpenTheirPages()
	{
		using Play play = new Play();
		play.Start();
		Assert.True(play.Until(() => Play.Total == 60, 60));
		play.ToGameOver();
		play.Do("wait 4", "click AchievementsButton", "click LeaderboardsButton", "click LootsieAchievementsButton", "click LootsieRewardsButton");
		Assert.Contains("Play Games achievements: 0", play.Output);
		Assert.Contains("GPG_LEADERBOARD_ID_HIGHSCORE best " + MainCharHandler.highScore, play.Output);
		Assert.Contains("Lootsie achievements: 50combo", play.Output);
		Assert.Contains("Lootsie rewards: 1 earned", play.Output);
		Assert.Equal("NCButtonTap", Play.State("LootsieRewardsButton"));
	}

	[Fact]
	public void CoinsComeAtCombo50AndReachLootsie()
	{
		using Play play = new Play();
		play.Start();
		Assert.True(play.Until(() => Play.Live("Coin(Clone)"), 60));
		Assert.Equal("50", Play.Text("ComboScore"));
		Assert.True(play.Until(() => play.Output.Contains("Lootsie: achievement reached 50combo"), 5));
		Assert.Equal("NCCoinFlash", Play.State("ExplodeFlash"));
		Assert.Contains("MyLootsieTester: onLootsieSuccess", play.Output);
	}

	[Fact]
	public void AchievementsAreReportedOnceSignedIn()
	{
		using Play play = new Play(saved: new GameData { totalGoodItems = 450 });
		play.Start();
		Assert.True(play.Until(() => Play.Total == 49, 60));
		Assert.DoesNotContain("achievement unlocked", play.Output);
		Assert.True(play.Until(() => Play.Total == 50, 60));
		Assert.Contains("Play Games: achievement unlocked GPG_ACHIEVEMENT_ID_500TOTAL", play.Output);
		Assert.True(play.Until(() => Play.Text("ComboScore") == "100", 60));
		Assert.Contains("Play Games: achievement unlocked GPG_ACHIEVEMENT_ID_100COMBO", play.Output);
		Assert.Equal(1, Count(play.Output, "unlocked GPG_ACHIEVEMENT_ID_500TOTAL"));
	}

	[Fact]
	public void RemoveAdsIsCancelledUnpaidAndPaidRemovesTheAdsUntilARefund()
	{
		using Play play = new Play();
		play.Do("wait 1", "click AdsButton");
		Assert.Contains("onMarketPurchaseStarted\nonMarketPurchaseCancelled", play.Output);
		Assert.False(NCStoreHandler.bAdsRemoved);
		Assert.True(Advertisement.isInitialized);
		Market.bPays = true;
		play.Do("click AdsButton");
		Assert.True(NCStoreHandler.bAdsRemoved);
		Assert.True(play.Saved.bAdsRemoved);

		using Play next = new Play(play.folder);
		next.Do("wait 3");
		Assert.True(NCStoreHandler.bAdsRemoved);
		Assert.False(Advertisement.isInitialized);
		Assert.DoesNotContain("Chartboost", next.Output);
		Market.bPays = false;
		next.Do("click AdsButton");
		Assert.False(NCStoreHandler.bAdsRemoved);
		Assert.False(next.Saved.bAdsRemoved);
		Market.bPays = true;
		next.Do("click AdsButton");
		Assert.True(next.Saved.bAdsRemoved);
		Market.Refund("removeads");
		Assert.False(NCStoreHandler.bAdsRemoved);
		Assert.False(next.Saved.bAdsRemoved);
		Assert.Equal(0, StoreInventory.GetItemBalance("removeads"));
	}

	[Fact]
	public void RestoreGivesBackWhatTheMarketSold()
	{
		using Play play = new Play();
		play.Do("wait 1", "click RestoreButton");
		Assert.Contains("onRestoreTransactionsStarted\nonRestoreTransactionsFinished: True", play.Output);
		Assert.False(NCStoreHandler.bAdsRemoved);
		Market.bPays = true;
		play.Do("click AdsButton");
		// Taking the item and clearing the flag stand for a lost purchase that Restore must bring
		// back to a balance of 1.
		StoreInventory.TakeItem("removeads", 1);
		NCStoreHandler.bAdsRemoved = false;
		play.Do("click RestoreButton");
		Assert.Equal(1, StoreInventory.GetItemBalance("removeads"));
		Assert.True(NCStoreHandler.bAdsRemoved);
		Assert.True(play.Saved.bAdsRemoved);
	}

	[Fact]
	public void ProgressSurvivesANewStart()
	{
		string folder;
		int highScore, highCombo, total;
		// The first Play is disposed before the second opens its folder, so the values are read
		// inside the block.
		using (Play play = new Play())
		{
			play.Start();
			play.ToGameOver();
			folder = play.folder;
			highScore = MainCharHandler.highScore;
			highCombo = MainCharHandler.highCombo;
			total = play.Saved.totalGoodItems;
		}
		Assert.True(highScore > 0);
		using Play next = new Play(folder);
		Assert.Equal(highScore, MainCharHandler.highScore);
		Assert.Equal(highCombo, MainCharHandler.highCombo);
		// Only waits, with no press, so the saved item total must not change and the end screen
		// shows a score of 0 under the loaded best.
		next.Do("wait 10");
		next.Start();
		next.Do("wait 10");
		Assert.Equal(total, next.Saved.totalGoodItems);
		Assert.True(Play.WaitFor(() => Play.State("ScoreBar") != null, 5));
		Assert.Equal(highScore.ToString(), Play.Text("BestText"));
		Assert.Equal("0", Play.Text("ScoreText"));
		Assert.True(File.Exists(Path.Combine(folder, "gameData.dat")));
	}
}
