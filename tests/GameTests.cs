/*
 * Plays games through the Play harness and checks the title and services at start, the mouth's
 * animations and sounds on press and release, scoring, the combo counter from ten, checkpoint
 * belches, the pour at a combo of 200, bombs, closed-mouth splats and bumps, and time running out.
 * Tests read animator states, texts, renderers and audio clips of named objects. They drive play
 * by taps, waits and conditions with time limits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void StartShowsTheTitleAndStartsTheServicesWithSavedData()
	{
		using Play play = new Play(saved: new GameData { highScore = 42, highCombo = 7 });
		play.Do("wait 5");
		Assert.Equal("NCTitleIdle", Play.State("Title"));
		Assert.Equal("NCTapParentAnimVisible", Play.State("TapParent"));
		AudioSource music = Play.Get<AudioSource>("BGAudio");
		Assert.Equal("introClip", music.clip.name);
		Assert.True(music.isPlaying);
		Assert.True(SocialHandler.bSocialAuthorized);
		Assert.True(MyLootsieTester.bLootsieInit);
		Assert.Contains("onIabServiceStarted", play.Output);
		Assert.Equal(42, MainCharHandler.highScore);
		Assert.Equal(7, MainCharHandler.highCombo);
	}

	[Fact]
	public void TapOnTheTitleStartsAGame()
	{
		using Play play = new Play();
		// Clicking the title's buttons first must not keep the next Start from beginning a game.
		play.Do("click AchievementsButton", "click AdsButton");
		play.Start();
		play.Do("wait 2.5");
		Assert.Equal("NCTitleHidden", Play.State("Title"));
		Assert.True(Play.Get<SpriteRenderer>("Chops").enabled);
		Assert.True(Play.Get<SpriteRenderer>("Noms").enabled);
		Assert.NotNull(Play.Get<MeshRenderer>("Background").material.mainTexture);
		Assert.True(Play.Live("GoodItem(Clone)"));
		Assert.True(Play.Get<AudioSource>("BGAudio").loop);
		Assert.Equal("mainClip", Play.Get<AudioSource>("BGAudio").clip.name);
	}

	[Fact]
	public void PressOpensTheMouthAndReleaseClosesIt()
	{
		using Play play = new Play();
		play.Start();
		play.Do("down");
		Assert.Equal("ChopsQuickOpen", Play.State("Chops"));
		Assert.Equal("sfxOpenMouth", Play.Get<AudioSource>("Chops").clip.name);
		play.Do("wait 0.5");
		Assert.Equal("ChopsOpen", Play.State("Chops"));
		play.Do("up");
		Assert.Equal("ChopsQuickClose", Play.State("Chops"));
		Assert.Equal("sfxCloseMouth", Play.Get<AudioSource>("Chops").clip.name);
		play.Do("wait 0.5");
		Assert.Equal("ChopsClosed", Play.State("Chops"));
	}

	[Fact]
	public void EatingGoodItemsScoresAndShowsTheComboFromTen()
	{
		using Play play = new Play();
		play.Start();
		Assert.True(play.Until(() => Play.Total == 9, 30));
		Assert.Null(Play.State("ComboScoreBG"));
		// Compared after rounding to three decimal places, the precision argument of Assert.Equal.
		Assert.Equal(0.1f, Play.Get<MeshRenderer>("LifeBar").material.GetFloat("_Cutoff"), 3);
		// The combo counter stays hidden at 9 and appears as the total reaches 10.
		Assert.True(play.Until(() => Play.Total == 10, 30));
		Assert.Equal("NCComboAnimAppear", Play.State("ComboScoreBG"));
		Assert.Equal("10", Play.Text("ComboScore"));
	}

	[Fact]
	public void CheckpointBelchesChangesTheBackgroundAndRefillsTheTimer()
	{
		using Play play = new Play();
		play.Start();
		Assert.True(play.Until(() => Play.Total == 9, 30));
		// The texture from before the checkpoint is kept to show, after the belch, that the
		// background changed.
		Texture before = Play.Get<MeshRenderer>("Background").material.mainTexture;
		Assert.True(play.Until(() => Play.Total == 10, 30));
		Assert.Equal("ChopsBelch", Play.State("Chops"));
		Assert.Equal("NomsRefill", Play.State("Noms"));
		Assert.Equal("NomsBarRefill", Play.State("TimeBar"));
		Assert.Equal(0.005f, Play.Get<MeshRenderer>("TimeBarFill").material.GetFloat("_Cutoff"));
		play.Do("wait 0.5");
		// NotSame compares references, so the background must get a different texture object.
		Assert.NotSame(before, Play.Get<MeshRenderer>("Background").material.mainTexture);
	}

	[Fact]
	public void ComboOf200StartsThePour()
	{
		using Play play = new Play();
		play.Start();
		// A combo of 200 takes long to reach, so the limit here is 150.
		Assert.True(play.Until(() => play.Output.Contains("GOOD ITEM POUR"), 150));
		Assert.Equal("200", Play.Text("ComboScore"));
		Assert.Equal("NCPourFlash", Play.State("ExplodeFlash"));
		Assert.Equal("NCComboAnimShake", Play.State("ComboScoreBG"));
	}

	[Fact]
	public void BombsResetTheComboPunishAndTheThirdEndsTheGame()
	{
		using Play play = new Play();
		play.Start();
		Assert.True(play.Until(() => Play.State("BombMissIcon1") == "NCBombMissAppear", 60, false));
		Assert.Equal("NCBombExplodeFlash", Play.State("ExplodeFlash"));
		Assert.Equal("NCCameraBombShake", Play.State("Camera"));
		Assert.Equal("ChopsNomBadItem", Play.State("Chops"));
		Assert.Equal("NCComboAnimDisappear", Play.State("ComboScoreBG"));
		// The total is taken right after the first bomb; it must hold through 0.9 seconds and then
		// rise again within 5.
		int total = Play.Total;
		play.Do("wait 0.9");
		Assert.Equal(total, Play.Total);
		Assert.True(play.Until(() => Play.Total > total, 5, false));
		Assert.True(play.Until(() => Play.State("BombMissIcon2") == "NCBombMissAppear", 60, false));
		Assert.Equal("NCCameraBombShake", Play.State("Camera"));
		// After the second bomb, the next belch and a release must end in the neutral closed pose.
		Assert.True(play.Until(() => Play.State("Chops") == "ChopsBelch", 30));
		play.Do("wait 0.5", "up", "wait 0.5");
		Assert.Equal("ChopsClosedNeutral", Play.State("Chops"));
		play.ToGameOver();
		Assert.Equal("NCBombMissAppear", Play.State("BombMissIcon3"));
		Assert.Equal("ELHGameOver", Play.State("ELHSign"));
		Assert.True(Play.Live("ChopsExplosion(Clone)"));
		// Objects alive at game over are kept so that Except can find anything spawned after it.
		GameObject[] atGameOver = Engine.objects.ToArray();
		// False means no new item clone appeared in the two seconds after game over.
		Assert.False(Play.WaitFor(() => Engine.objects.Except(atGameOver).Any(o => o.name.EndsWith("Item(Clone)")), 2));
	}

	[Fact]
	public void ClosedMouthSplatsGoodItemsAndBumpsBombs()
	{
		using Play play = new Play();
		play.Start();
		Assert.True(play.Until(() => Play.State("ComboScoreBG") == "NCComboAnimShow", 30));
		int total = Play.Total;
		// Releasing while the combo shows closes the mouth, so the next good item splats: the
		// combo disappears and the total stays the same.
		play.Do("up");
		Assert.True(Play.WaitFor(() => Play.State("ComboScoreBG") == "NCComboAnimDisappear", 5));
		Assert.Equal(total, Play.Total);
		Assert.True(play.Until(() => Play.Live("BadItemBump(Clone)"), 60));
		// A bumped bomb is not counted as a miss.
		Assert.Equal("NCBombMissHidden", Play.State("BombMissIcon1"));
	}

	[Fact]
	public void TimeRunsOutWhenNothingIsEaten()
	{
		using Play play = new Play();
		play.Start();
		// With no press after Start, nothing is eaten and the time must run out within 15 seconds.
		Assert.True(Play.WaitFor(() => MainCharHandler.bELH, 15));
		Assert.Equal("ELHTimeUp", Play.State("ELHSign"));
		Assert.Equal("NomsTime", Play.State("Noms"));
		Assert.Equal("NCCameraTime", Play.State("Camera"));
		Assert.Equal("NCTimeFlash", Play.State("ExplodeFlash"));
		Assert.Equal("ChopsTime", Play.State("Chops"));
	}
}
