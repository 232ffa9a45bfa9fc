// The start's scene, as the Unity player would load it: the game objects and their components, the
// inspector's wiring, the prefabs, blank placeholder clips and textures, and the animation clips.
using System;
using System.IO;
using UnityEngine;

public static class GameScene
{
	/// <summary>
	/// A new start of the program on the data folder: the scripts' statics as a new process has
	/// them, then the scene, loaded, and its first frame run, as Unity runs it before any input.
	/// </summary>
	public static void Load(string dataFolder)
	{
		Engine.Reset();
		// Unity's data folder always exists; a folder given to the player is made if it doesn't.
		Application.persistentDataPath = Directory.CreateDirectory(dataFolder).FullName;
		MainCharHandler.bELH = false;
		MainCharHandler.highScore = 0;
		MainCharHandler.highCombo = 0;
		NCStoreHandler.bAdsRemoved = false;
		SocialHandler.bSocialAuthorized = false;
		MyLootsieTester.bLootsieInit = false;
		MainCharAnim.bChopsBelch2 = false;
		GameObject chops = Build();
		Clips(chops);
		Engine.Load();
		Engine.Frame();
	}

	private static AudioClip Sound(string name)
	{
		return new AudioClip(name, 0.5f);
	}

	private static GameObject Child(GameObject parent, string name, params Type[] types)
	{
		GameObject child = new GameObject(name, types);
		child.transform.parent = parent.transform;
		return child;
	}

	private static T Get<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	private static GameObject Item(string name)
	{
		GameObject root = new GameObject(name, typeof(Animator));
		GameObject item = Child(root, name, typeof(SpriteRenderer), typeof(ItemHandler), typeof(Animator), typeof(Rigidbody2D), typeof(CircleCollider2D));
		item.GetComponent<Rigidbody2D>().gravityScale = 0;
		Engine.Prefab(root);
		return root;
	}

	private static GameObject Effect(string name, Type script)
	{
		GameObject effect = new GameObject(name, typeof(SpriteRenderer), typeof(Animator), script);
		effect.GetComponent<Animator>().Play(name);
		Engine.Prefab(effect);
		return effect;
	}

	private static GameObject Button(string name, Type handler)
	{
		return new GameObject(name, typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), handler);
	}

	private static void ButtonSounds(PortalButtonHandler button)
	{
		button.sfxAppear = Sound("sfxButtonAppear");
		button.sfxPressed = Sound("sfxButtonPressed");
	}

	private static GameObject Build()
	{
		GameObject chops = new GameObject("Chops", typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(MainCharHandler), typeof(MainCharAnim), typeof(ScoreHandler), typeof(SpawnObjects), typeof(MyLootsieTester), typeof(SocialHandler), typeof(ELHHandler));
		new GameObject("Background", typeof(MeshRenderer), typeof(BackgroundHandler));
		new GameObject("Noms", typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(NomsHandler));
		new GameObject("NomsBacking", typeof(SpriteRenderer), typeof(Animator), typeof(NomsBackingHandler));
		new GameObject("ChopsShadow", typeof(SpriteRenderer), typeof(Animator), typeof(ChopsShadowHandler));
		new GameObject("Title", typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(TitleAnimHandler));
		Child(new GameObject("TapParent", typeof(Animator), typeof(TapParentHandler)), "TapChops", typeof(SpriteRenderer));
		new GameObject("Copyright", typeof(MeshRenderer), typeof(TextMesh), typeof(Animator), typeof(CopyrightHandler));
		Child(new GameObject("TimeBar", typeof(MeshRenderer), typeof(Animator), typeof(TimeBarHandler)), "TimeBarFill", typeof(MeshRenderer));
		Child(new GameObject("ScoreBar", typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(ScoreBarHandler)), "ScoreText", typeof(MeshRenderer), typeof(TextMesh));
		Child(new GameObject("BestBar", typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(BestBarHandler)), "BestText", typeof(MeshRenderer), typeof(TextMesh));
		Button("AchievementsButton", typeof(AchievementsHandler));
		Button("LeaderboardsButton", typeof(LeaderboardsHandler));
		Child(Button("AdsButton", typeof(NCStoreHandler)), "AdsIcon", typeof(SpriteRenderer), typeof(Animator), typeof(NCStoreIconHandler));
		Child(Button("RestoreButton", typeof(RestoreHandler)), "RestoreIcon", typeof(SpriteRenderer), typeof(Animator), typeof(RestoreIconHandler));
		Button("LootsieAchievementsButton", typeof(LootsieAchievementsHandler));
		Button("LootsieRewardsButton", typeof(LootsieRewardsHandler));
		new GameObject("ExplodeFlash", typeof(SpriteRenderer), typeof(Animator), typeof(ExplodeFlashAnimHandler));
		new GameObject("Camera", typeof(Animator), typeof(CameraAnimHandler));
		new GameObject("BGAudio", typeof(AudioSource), typeof(BGAudioHandler));
		new GameObject("ItemAudio", typeof(AudioSource), typeof(ItemAudioHandler));
		new GameObject("TotalScore", typeof(MeshRenderer), typeof(TextMesh), typeof(Animator));
		new GameObject("ComboScore", typeof(MeshRenderer), typeof(TextMesh), typeof(Animator), typeof(ScoreAnimHandler));
		new GameObject("ComboScoreBG", typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(ComboScoreBGAnimHandler));
		new GameObject("TotalScoreBG", typeof(SpriteRenderer), typeof(Animator), typeof(TotalScoreBGAnimHandler));
		new GameObject("LifeBar", typeof(MeshRenderer));
		for (int i = 1; i <= 3; i++) new GameObject("BombMissIcon" + i, typeof(SpriteRenderer), typeof(Animator), typeof(BombMissIconHandler));
		new GameObject("ELHSign", typeof(SpriteRenderer), typeof(Animator));
		new GameObject("BGTransition", typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(BGTransitionAnimHandler));

		MainCharHandler mainChar = chops.GetComponent<MainCharHandler>();
		for (int i = 0; i < 3; i++) mainChar.bombMissIcon[i] = Get<BombMissIconHandler>("BombMissIcon" + (i + 1));
		mainChar.bgHandler = Get<BGTransitionAnimHandler>("BGTransition");
		mainChar.explodeFlash = Get<ExplodeFlashAnimHandler>("ExplodeFlash");
		mainChar.bgAudioHandler = Get<BGAudioHandler>("BGAudio");
		mainChar.shadowHandler = Get<ChopsShadowHandler>("ChopsShadow");
		mainChar.itemAudioHandler = Get<ItemAudioHandler>("ItemAudio");
		mainChar.sfxLevelUpBurp = Sound("sfxLevelUpBurp");
		mainChar.sfxOpenMouth = Sound("sfxOpenMouth");
		mainChar.sfxCloseMouth = Sound("sfxCloseMouth");
		mainChar.sfxEatBadItem = Sound("sfxEatBadItem");
		mainChar.sfxEatLastBadItem = Sound("sfxEatLastBadItem");
		mainChar.sfxEatCoin = Sound("sfxEatCoin");

		MainCharAnim mainCharAnim = chops.GetComponent<MainCharAnim>();
		mainCharAnim.chopsExplosion = Effect("ChopsExplosion", typeof(ChopsExplosion));
		mainCharAnim.badItemBump = Effect("BadItemBump", typeof(AnimCompletedDestroy));
		mainCharAnim.sfxEyeBlink = Sound("sfxEyeBlink");

		ScoreHandler score = chops.GetComponent<ScoreHandler>();
		score.totalScore = GameObject.Find("TotalScore");
		score.comboScore = GameObject.Find("ComboScore");
		score.lifeBar = GameObject.Find("LifeBar");
		score.comboScoreBG = Get<ComboScoreBGAnimHandler>("ComboScoreBG");
		score.totalScoreBG = Get<TotalScoreBGAnimHandler>("TotalScoreBG");

		SpawnObjects spawn = chops.GetComponent<SpawnObjects>();
		spawn.goodItem = Item("GoodItem");
		spawn.badItem = Item("BadItem");
		spawn.coin = Item("Coin");
		spawn.nomsHandler = Get<NomsHandler>("Noms");
		spawn.timeBar = Get<TimeBarHandler>("TimeBar");
		spawn.timeBarMesh = Get<MeshRenderer>("TimeBarFill");
		spawn.gameCamera = Get<CameraAnimHandler>("Camera");

		ELHHandler elh = chops.GetComponent<ELHHandler>();
		elh.elhSign = Get<Animator>("ELHSign");
		elh.scoreText = Get<TextMesh>("ScoreText");
		elh.bestText = Get<TextMesh>("BestText");
		elh.scoreBar = Get<ScoreBarHandler>("ScoreBar");

		BackgroundHandler background = Get<BackgroundHandler>("Background");
		background.bgTextures = new Texture[100];
		for (int i = 0; i < 100; i++) background.bgTextures[i] = new Texture("Background" + i);

		NomsHandler noms = Get<NomsHandler>("Noms");
		noms.nomsBacking = Get<NomsBackingHandler>("NomsBacking");
		noms.sfxNomsWhistle = Sound("sfxNomsWhistle");
		noms.sfxNomsGoodItemPop = Sound("sfxNomsGoodItemPop");
		noms.sfxNomsBadItemPop = Sound("sfxNomsBadItemPop");
		noms.sfxNomsCoinPop = Sound("sfxNomsCoinPop");

		TitleAnimHandler title = Get<TitleAnimHandler>("Title");
		title.tapParent = Get<TapParentHandler>("TapParent");
		title.copyright = Get<CopyrightHandler>("Copyright");
		title.sfxTitleAppear = Sound("sfxTitleAppear");
		Get<TapParentHandler>("TapParent").tapChops = Get<SpriteRenderer>("TapChops");
		Get<TimeBarHandler>("TimeBar").timeBar = Get<MeshRenderer>("TimeBarFill");

		ScoreBarHandler scoreBar = Get<ScoreBarHandler>("ScoreBar");
		scoreBar.scoreText = Get<MeshRenderer>("ScoreText");
		scoreBar.bestBar = Get<BestBarHandler>("BestBar");
		scoreBar.sfxBarAppear = Sound("sfxBarAppear");

		BestBarHandler bestBar = Get<BestBarHandler>("BestBar");
		bestBar.bestText = Get<MeshRenderer>("BestText");
		bestBar.achievementsButton = Get<AchievementsHandler>("AchievementsButton");
		bestBar.leaderboardsButton = Get<LeaderboardsHandler>("LeaderboardsButton");
		bestBar.adsButton = Get<NCStoreHandler>("AdsButton");
		bestBar.lootsieAchievementsButton = Get<LootsieAchievementsHandler>("LootsieAchievementsButton");
		bestBar.lootsieRewardsButton = Get<LootsieRewardsHandler>("LootsieRewardsButton");
		bestBar.sfxBarAppear = Sound("sfxBarAppear");

		ButtonSounds(bestBar.achievementsButton);
		ButtonSounds(bestBar.leaderboardsButton);
		ButtonSounds(bestBar.lootsieAchievementsButton);
		ButtonSounds(bestBar.lootsieRewardsButton);

		NCStoreHandler ads = bestBar.adsButton;
		ads.mainCharHandler = mainChar;
		ads.restoreButton = Get<RestoreHandler>("RestoreButton");
		ads.icon = Get<NCStoreIconHandler>("AdsIcon");
		ads.sfxAppear = Sound("sfxButtonAppear");
		ads.sfxPressed = Sound("sfxButtonPressed");

		RestoreHandler restore = ads.restoreButton;
		restore.icon = Get<RestoreIconHandler>("RestoreIcon");
		restore.sfxAppear = Sound("sfxButtonAppear");
		restore.sfxPressed = Sound("sfxButtonPressed");

		Get<ExplodeFlashAnimHandler>("ExplodeFlash").gameCamera = spawn.gameCamera;

		BGAudioHandler bgAudio = mainChar.bgAudioHandler;
		bgAudio.introClip = new AudioClip("introClip", 4.326f);
		bgAudio.mainClip = new AudioClip("mainClip", 60f);

		ItemAudioHandler itemAudio = mainChar.itemAudioHandler;
		for (int i = 0; i < 4; i++) itemAudio.sfxEatGoodItem[i] = Sound("sfxEatGoodItem" + (i + 1));
		itemAudio.sfxItemBump = Sound("sfxItemBump");
		itemAudio.sfxGoodItemSplat = Sound("sfxGoodItemSplat");
		itemAudio.sfxEatCoin = Sound("sfxEatCoin");

		ComboScoreBGAnimHandler comboBG = score.comboScoreBG;
		comboBG.sfxComboAppear = Sound("sfxComboAppear");
		comboBG.sfxComboDisappear = Sound("sfxComboDisappear");
		comboBG.sfxComboShake = Sound("sfxComboShake");

		BGTransitionAnimHandler transition = mainChar.bgHandler;
		transition.bgHandler = background;
		transition.nomBacking = noms.nomsBacking;
		transition.copyright = title.copyright;
		transition.achievementsButton = bestBar.achievementsButton;
		transition.leaderboardsButton = bestBar.leaderboardsButton;
		transition.adsButton = ads;
		transition.restoreButton = restore;
		transition.lootsieAchievementsButton = bestBar.lootsieAchievementsButton;
		transition.lootsieRewardsButton = bestBar.lootsieRewardsButton;
		transition.scoreBar = scoreBar;
		transition.bestBar = bestBar;
		transition.nom = Get<SpriteRenderer>("Noms");
		transition.timeBar = spawn.timeBar;
		transition.mainCharacter = chops.GetComponent<SpriteRenderer>();
		transition.mainCharacterShadow = mainChar.shadowHandler;
		transition.title = title;
		transition.sfxBgTransition = Sound("sfxBgTransition");
		return chops;
	}

	private static void Clip(float length, string[] states, params string[] events)
	{
		foreach (string state in states) Engine.clips[state] = new AnimationClip(length, events);
	}

	private static void Clips(GameObject chops)
	{
		Clip(0.5f, new[] { "ChopsNom", "ChopsNom2", "ChopsNomCoin", "ChopsBelch" }, "chopsNomAnimCompleted");
		Clip(0.5f, new[] { "ChopsQuickOpen" }, "chopsQuickOpenAnimCompleted");
		Clip(0.5f, new[] { "ChopsQuickClose" }, "chopsQuickCloseAnimCompleted");
		Clip(0.5f, new[] { "ChopsNomBadItem" }, "chopsNomBadItemCompleted");
		Clip(0.5f, new[] { "NomsFire", "NomsFire2", "NomsFire3", "NomsFire4", "NomsRefill" }, "nomsFireCompleted");
		Clip(0.5f, new[] { "NomsTime" }, "nomsTimeCompleted");
		Clip(0.5f, new[] { "NCBGTransitionAnim" }, "changeBG", "animCompleted");
		Clip(0.5f, new[] { "NCBGSceneTransition" }, "hideTitleScreen", "animCompleted");
		Clip(0.5f, new[] { "NCTitleAppear" }, "playAppearAnimSFX", "appearAnimCompleted");
		Clip(0.5f, new[] { "NCTapParentAnimAppear", "NCPWGTextAppear", "ELHScoreBar", "ELHBestBar" }, "appearAnimCompleted");
		Clip(0.5f, new[] { "NCPWGTextDisappear" }, "disappearAnimCompleted");
		Clip(0.5f, new[] { "NCButtonAppear" }, "showNextButton", "buttonAppearCompleted");
		Clip(0.5f, new[] { "NCButtonDisappear" }, "buttonDisappearCompleted");
		Clip(0.5f, new[] { "NCButtonAdsIconDepressed", "NCButtonRestoreIconDepressed" }, "iconDepressedCompleted");
		Clip(0.5f, new[] { "NCBombExplodeFlash", "NCCoinFlash", "NCPourFlash", "NCTimeFlash" }, "bombExplodeAnimCompleted");
		Clip(0.5f, new[] { "NCCameraBombShake", "NCCameraTime" }, "cameraAnimCompleted");
		Clip(0.5f, new[] { "NCComboAnimAppear" }, "ncComboAppearCompleted");
		Clip(0.5f, new[] { "NCComboAnimDisappear" }, "ncComboDisappearCompleted");
		Clip(0.5f, new[] { "NCTotalAnimAppear" }, "ncTotalAppearCompleted");
		Clip(0.5f, new[] { "NCTotalAnimDisappear" }, "ncTotalDisappearCompleted");
		Clip(0.5f, new[] { "NCBombMissAppear" }, "animCompleted");
		Clip(0.5f, new[] { "ComboScoreUpdateAnim", "ComboScoreUpdateAnim2" }, "scoreAnimUpdateCompleted");
		Clip(0.5f, new[] { "GoodItemDestroy", "BadItemDestroy", "CoinDestroy", "GoodItemSplat" }, "animCompletedDestroy");
		Clip(0.5f, new[] { "ChopsExplosion" }, "chopsExplosionCompleted");
		Clip(0.5f, new[] { "BadItemBump" }, "animCompleted");
		string[] curves = { "GoodItemCurve1", "GoodItemCurve2", "GoodItemCurve3", "BadItemCurve1", "BadItemCurve2", "BadItemCurve3", "CoinCurve" };
		Clip(1f, curves);
		// The item reaches Chops at the end of its curve.
		foreach (string curve in curves) Engine.clips[curve].onEnd = item => chops.SendMessage("OnCollisionEnter2D", new Collision2D(item.transform.GetChild(0).gameObject));
	}
}
