/*
 * Runs the player character's round. On the title screen it waits for a tap. During play it turns
 * taps or mouse presses into opening and closing the mouth, and it resolves each 2D collision with
 * a falling item as eaten, bumped or splatted. Eaten items feed updateScore, which advances a
 * checkpoint bar, a combo count, a pour mode and the static high score and combo, and pushes each
 * change to ScoreHandler, SpawnObjects and the animation and audio handlers. A third bad item, or
 * an outside call to setGameOver(true), ends the round, saves progress to a binary file and, two
 * seconds later, shows the end screen and may show an ad. Saved data is loaded in Awake, so it is
 * in place before Start and before any round.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class MainCharHandler : MonoBehaviour
{
	/// <summary>
	/// Good items needed to fill the first checkpoint bar; each later bar needs checkpointIncrease
	/// more, so with 10 and 10 the bars take 10, 20, 30 items.
	/// </summary>
	public int checkpointAmount = 10;
	public int checkpointIncrease = 10;
	/// <summary>
	/// Combo count at which pour mode starts; while pour mode lasts, the checkpoint bar stops
	/// filling (see updateScore).
	/// </summary>
	public int pourItemLimit = 200;
	/// <summary>
	/// Seconds after a bad item during which mouth animations and further bad items are ignored.
	/// </summary>
	public float penaltyTimeLength = 1f;
	/// <summary>
	/// One icon per bad item, indexed by badItemsEaten before it is incremented, so the misses fill
	/// slots 0, 1 and 2.
	/// </summary>
	public BombMissIconHandler[] bombMissIcon = new BombMissIconHandler[3];

	/// <summary>
	/// Combo values at which eating a good item asks SpawnObjects for a coin; eatCoin also uses
	/// them as achievement tiers.
	/// </summary>
	private int coinCombo1 = 50, coinCombo2 = 100, coinCombo3 = 300;
	public BGTransitionAnimHandler bgHandler;
	public ExplodeFlashAnimHandler explodeFlash;
	public BGAudioHandler bgAudioHandler;
	public ChopsShadowHandler shadowHandler;
	public ItemAudioHandler itemAudioHandler;
	
	public AudioClip sfxLevelUpBurp;
	public AudioClip sfxOpenMouth;
	public AudioClip sfxCloseMouth;
	public AudioClip sfxEatBadItem;
	public AudioClip sfxEatLastBadItem;
	public AudioClip sfxEatCoin;
	
	[HideInInspector]
	static public bool bELH = false;

	private MainCharAnim animHandler;
	private ScoreHandler scoreHandler;
	private SpawnObjects spawnObjects;
	private MyLootsieTester myLootsieTester;
	private SocialHandler socialHandler;
	private ELHHandler elhHandler;
	private AudioSource audioSource;
	
	private BinaryFormatter binaryFormatter;
	private bool bMouthOpen, bMouthPenalty, bGoodItemPour, bTitleScreen, bEditor;
	
	/// <summary>
	/// curScore counts items toward the current checkpoint and resets at each one; totalScore and
	/// comboScore are per round; totalGoodItems is lifetime and saved.
	/// </summary>
	private int checkpoint, totalScore, comboScore, badItemsEaten, deathAdCount, curScore, checkpointCount, totalGoodItems;
	/// <summary>
	/// Which of four eat sounds plays next; cycles 0 to 3.
	/// </summary>
	private int eatGoodItemSound = 0;
	/// <summary>
	/// Base names that collided objects are compared against after stripObjectName trims any
	/// "(...)" suffix.
	/// </summary>
	private string goodItemName = "GoodItem", badItemName = "BadItem", coinName = "Coin";
	private string gameDataFilePath;
	
	[HideInInspector]
	public bool bGameOver = true;

	// High Score //
	static public int highScore;
	/// <summary>
	/// Static records, updated live during play and written out by saveData.
	/// </summary>
	static public int highCombo;
	
	
	private void Awake()
	{
		Application.targetFrameRate = 60;
		
		// Fetched here rather than in Start because loadData below unlocks achievements through
		// it.
		socialHandler = GetComponent<SocialHandler>();
		
		// Set before the formatter is created and before any load or save uses it.
		System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");        
		binaryFormatter = new BinaryFormatter();
		// Both loadData and saveData use this one file.
		gameDataFilePath = Application.persistentDataPath + "/gameData.dat";
		
		loadData();
	}
	
	// Use this for initialization
	private void Start ()
	{
		// Ad setup is skipped once ads are removed, a flag that loadData may already have restored
		// in Awake.
		if (!NCStoreHandler.bAdsRemoved)
		{
			Chartboost.cacheInterstitial(CBLocation.Default);
		
			if (Advertisement.isSupported) 
		    {
		        Advertisement.allowPrecache = true;
		        Advertisement.debugLevel = Advertisement.DebugLevel.None;
		        Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		    } 
		    else 
		    {
		        print ("Unity ads not supported");
		    }
		}
			
		
		// Clears the static flag so that Update handles input in this scene.
		bMouthOpen = bMouthPenalty = bELH = false;
		
		animHandler = GetComponent<MainCharAnim>();
		scoreHandler = GetComponent<ScoreHandler>();
		spawnObjects = GetComponent<SpawnObjects>();
		myLootsieTester = GetComponent<MyLootsieTester>();
		elhHandler = GetComponent<ELHHandler>();
		
		audioSource = GetComponent<AudioSource>();
		audioSource.loop = false;
		
		// The scene starts in the game-over state; the title screen accepts input only after
		// startGameDelay.
		bGameOver = true;
		spawnObjects.setGameOver(true);
		animHandler.setGameOver(true);
	
		StartCoroutine(startGameDelay());
	}
	
	// Update is called once per frame
	private void Update ()
	{	
		// No input while the end screen runs, title-screen taps while the game is over, mouth
		// control during play.
		if (!bELH)
		{
			if (bGameOver)
			{
				startGameHandler();
			}
			else
			{
				mouthTouchHandler();
			}
		}
				
	}
	
	private IEnumerator startGameDelay()
	{
		// Two-second wait before a tap can start the game; restartGameTransition uses the same
		// wait.
		yield return new WaitForSeconds(2f);
		bTitleScreen = true;
	}
	
	private void startGameHandler()
	{
		if (bTitleScreen)
		{
			// A single touch is read through touch phases; otherwise the mouse is checked, so a
			// click also starts the game.
			if (Input.touchCount == 1 && !bEditor)
			{
				Touch curTouch = Input.GetTouch(0);
				
				if (curTouch.phase == TouchPhase.Began)
				{
					startGame();
				}
			}
			else if (Input.GetMouseButtonDown(0))
			{
				startGame();
			}
			else if (Input.GetMouseButtonUp(0))
			{
				// Releasing the button on the title screen still closes the mouth, so a mouth left
				// open is shut.
				closeMouth();
			}
		}
	}
	
	private void startGame()
	{
		bTitleScreen = false;
			
		bMouthOpen = bMouthPenalty = bELH = false;

		totalScore = 0;
		scoreHandler.updateTotalScore(totalScore);
		comboScore = 0;
		scoreHandler.updateComboScore(comboScore);
		curScore = 0;
		// The bar starts empty with a target of checkpointAmount items, and SpawnObjects is given
		// the same target.
		checkpoint = checkpointAmount;
		scoreHandler.updateCheckpoint(curScore, checkpoint);
		spawnObjects.setFirstCheckpoint(checkpoint);
		badItemsEaten = 0;
		animHandler.setBadItemsEaten(badItemsEaten);
		
		// Called after the scores are reset; with false it only unfreezes spawning and animation,
		// without saving.
		setGameOver(false);
		
		bombMissIcon[0].playBombMissHidden();
		bombMissIcon[1].playBombMissHidden();
		bombMissIcon[2].playBombMissHidden();
		
		animHandler.playAnim("ChopsClosed");
		bgHandler.playBgSceneTransition();
		bgAudioHandler.setGameStarted(true);
		
		if (!NCStoreHandler.bAdsRemoved)
		{
			Chartboost.cacheInterstitial(CBLocation.Default);
		}
	}
	
	private IEnumerator showELHDelay()
	{
		// Gives the end animation started by setGameOver two seconds to play before the end screen
		// replaces the score display.
		yield return new WaitForSeconds(2.0f);
		
		bombMissIcon[0].playBombMissDisappear();
		bombMissIcon[1].playBombMissDisappear();
		bombMissIcon[2].playBombMissDisappear();
		
		scoreHandler.hideComboScore();
		scoreHandler.hideTotalScore();
		
		elhHandler.showELH(highScore, totalScore);
		
		if (!NCStoreHandler.bAdsRemoved)
		{
			// Counts ended rounds; an ad is tried on every second one, e.g. rounds 2, 4, 6.
			deathAdCount++;
			
			if (deathAdCount >= 2)
			{
				deathAdCount = 0;
				
				// Shows a ready video ad first, and falls back to the cached interstitial when the
				// video service is not initialized or has no ad ready.
				if (Advertisement.isInitialized)
				{
					if (Advertisement.isReady())
					{
				 		ShowOptions options = new ShowOptions();
        				options.pause = true;
        
						options.resultCallback = result => 
						{
							// Only a fully watched ad is logged; any other result is ignored.
							if (result.ToString() == "Finished") 
							{
								print("UNITY AD WATCHED");
							}
						};
					
				        Advertisement.Show(null, options); 
				    } 
				    else 
				    {
				        Chartboost.showInterstitial(CBLocation.Default);
				    }
				}
				else
				{
					Chartboost.showInterstitial(CBLocation.Default);
				}
			}
		}
	}
	
	public void setGameOver(bool setting)
	{
		bGameOver = setting;
		spawnObjects.setGameOver(setting);
		animHandler.setGameOver(setting);
		
		// Ending a round locks input through bELH, saves the records, picks the end animation,
		// then starts the delayed end screen.
		if (bGameOver)
		{
			bELH = true;
			saveData();
			
			// Exactly three bad items means the character exploded; any other ending is played as
			// time running out.
			if (badItemsEaten == 3)
			{
				elhHandler.playGameOver();
			}
			else
			{
				elhHandler.playTimeUp();
			}

			StartCoroutine(showELHDelay());
		}
	}
	
	public void restartGameTransition()
	{
		// Leaves bGameOver set, so the first tap after the two-second delay goes through startGame
		// again.
		bgHandler.playBgSceneTransition();
		bgAudioHandler.setGameStarted(false);
		StartCoroutine(startGameDelay());
	}
	
	public void setGoodItemPour()
	{
		// Ends pour mode so updateScore fills the checkpoint bar again; pour mode is switched on
		// only inside updateScore.
		bGoodItemPour = false;
	}
	
	private void updateCheckpoint()
	{
		// Empties the bar and raises the target, e.g. from 10 to 20 with the default increase;
		// SpawnObjects gets the new target.
		curScore = 0;
		checkpoint += checkpointIncrease;
		checkpointCount++;
		
		bgHandler.playBgTransition();
		spawnObjects.checkpointReached(checkpoint);
		animHandler.playAnim("ChopsBelch");
		audioSource.clip = sfxLevelUpBurp;
		audioSource.Play();
	}
	
	private void updateScore()
	{
		// Outside pour mode every item fills the bar. In pour mode the bar moves only when it is
		// partly filled, and pour mode begins right after updateCheckpoint sets curScore to 0. So
		// the bar stays empty until pour mode ends.
		if (bGoodItemPour == false || (bGoodItemPour == true && curScore < checkpoint && curScore > 0))
		{
			curScore++;
			
			// Reaching the target starts the next checkpoint, which resets curScore to 0 before
			// the bar is redrawn.
			if (curScore == checkpoint)
			{
				updateCheckpoint();
			}
			
			scoreHandler.updateCheckpoint(curScore, checkpoint);
		}
		
		totalScore++;
		scoreHandler.updateTotalScore(totalScore);
		
		comboScore++;
		
		// Fires when the combo reaches exactly pourItemLimit outside pour mode; the pour also
		// counts as a checkpoint.
		if (comboScore == pourItemLimit && !bGoodItemPour)
		{
			print ("GOOD ITEM POUR");
			
			bGoodItemPour = true;
			spawnObjects.setGoodItemPour();
			
			explodeFlash.playPourFlash();
			updateCheckpoint();
		}
		
		scoreHandler.updateComboScore(comboScore);
				
		totalGoodItems++;
			
		if (totalScore > highScore)
		{
			highScore = totalScore;
		}
		
		if (comboScore > highCombo)
		{
			highCombo = comboScore;
		}
		
		// The thresholds are rechecked on every item, so each unlock call repeats for every item
		// after its count is passed.
		if (totalGoodItems >= 500)
		{
			socialHandler.unlockAchievement("500total");
		}
		
		if (totalGoodItems >= 1000)
		{
			socialHandler.unlockAchievement("1000total");
		}
		
		if (totalGoodItems >= 2500)
		{
			socialHandler.unlockAchievement("2500total");
		}
		
		if (totalGoodItems >= 5000)
		{
			socialHandler.unlockAchievement("5000total");
		}
		
		if (totalGoodItems >= 10000)
		{
			socialHandler.unlockAchievement("10000total");
		}
		
		if (comboScore >= 100)
		{
			socialHandler.unlockAchievement("100combo");
		}
		
		if (comboScore >= 200)
		{
			socialHandler.unlockAchievement("200combo");
		}
		
		if (comboScore >= 400)
		{
			socialHandler.unlockAchievement("400combo");
		}
	}
	
	public void playTimeFlash()
	{
		explodeFlash.playTimeFlash();
	}
	
	public void saveData()
	{
		// Leaderboards receive the static records before they are written to disk.
		socialHandler.setLeaderboards(highScore, highCombo);
		
		GameData data = new GameData();
		data.highScore = highScore;
		data.highCombo = highCombo;
		data.totalGoodItems = totalGoodItems;
		data.bAdsRemoved = NCStoreHandler.bAdsRemoved;
		
		// File.Create truncates any existing save, so the file holds only the latest data.
		FileStream file = File.Create (gameDataFilePath);
        binaryFormatter.Serialize(file, data);
        file.Close();
	}
	
	private void loadData()
	{
		// With no file, or with a file that fails to deserialize, the records keep their current
		// values.
		if (File.Exists(gameDataFilePath))
        {
            FileStream file = File.Open(gameDataFilePath, FileMode.Open);
			GameData data;
			try
			{
				data = (GameData)binaryFormatter.Deserialize(file);
			}
			catch (SerializationException)
			{
				file.Close();
				return;
			}
			highScore = data.highScore;
			highCombo = data.highCombo;
			totalGoodItems = data.totalGoodItems;
			NCStoreHandler.bAdsRemoved = data.bAdsRemoved;
            file.Close();
			
			// Re-sends the lifetime and best-combo achievements from the saved totals; here the
			// combo thresholds use highCombo rather than the current combo.
			if (totalGoodItems >= 500)
			{
				socialHandler.unlockAchievement("500total");
			}
			
			if (totalGoodItems >= 1000)
			{
				socialHandler.unlockAchievement("1000total");
			}
			
			if (totalGoodItems >= 2500)
			{
				socialHandler.unlockAchievement("2500total");
			}
			
			if (totalGoodItems >= 5000)
			{
				socialHandler.unlockAchievement("5000total");
			}
			
			if (totalGoodItems >= 10000)
			{
				socialHandler.unlockAchievement("10000total");
			}
			
			if (highCombo >= 100)
			{
				socialHandler.unlockAchievement("100combo");
			}
			
			if (highCombo >= 200)
			{
				socialHandler.unlockAchievement("200combo");
			}
			
			if (highCombo >= 400)
			{
				socialHandler.unlockAchievement("400combo");
			}
        }
	}
	
	private void mouthTouchHandler()
	{	
		// Same input split as the title screen: one touch uses touch phases, otherwise mouse
		// button edges.
		if (Input.touchCount == 1 && !bEditor) // touch controls for mobile
		{
			Touch curTouch = Input.GetTouch(0);
			
			if (curTouch.phase == TouchPhase.Began)
			{
				openMouth();
			}
			else if (curTouch.phase == TouchPhase.Ended)
			{
				closeMouth();
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			openMouth();
		}
		else if (Input.GetMouseButtonUp(0))
		{
			closeMouth();
		}
	}
		
	private void openMouth()
	{
		// Animation and sound play only on a real change and not during a penalty, but the flag is
		// still set, so the mouth is in the right state when the penalty ends.
		if (!bMouthPenalty && !bMouthOpen)
		{
			animHandler.playAnim("ChopsQuickOpen");
			audioSource.clip = sfxOpenMouth;
			audioSource.Play();
		}
		
		bMouthOpen = true;
		animHandler.setMouthOpen(bMouthOpen);
	}
	
	private void closeMouth()
	{	
		if (!bMouthPenalty && bMouthOpen)
		{
			animHandler.playAnim("ChopsQuickClose");
			audioSource.clip = sfxCloseMouth;
			audioSource.Play();
		}
		
		bMouthOpen = false;
		animHandler.setMouthOpen(bMouthOpen);
	}
	
	private void eatGoodItem()
	{
		if (!bGameOver)
		{
			updateScore();
			
			animHandler.playEatGoodItemAnim();	
			
			// The second argument rises as the bar fills: curScore 5 of checkpoint 10 gives 5 *
			// 0.025 = 0.125. It drops to 0 right after a checkpoint.
			itemAudioHandler.playEatGoodItem(eatGoodItemSound, curScore * (0.25f / checkpoint));
			
			eatGoodItemSound++;
			
			if (eatGoodItemSound == 4)
			{
				eatGoodItemSound = 0;
			}
			
			// A coin is requested only when the combo is exactly 50, 100 or 300.
			if (comboScore == coinCombo1 || comboScore == coinCombo2 || comboScore == coinCombo3)
			{
				spawnObjects.setSpawnCoin();
			}
		}
	}
	
	private IEnumerator runPenaltyTimer()
	{
		// The penalty ends after penaltyTimeLength seconds, whatever the game state.
		yield return new WaitForSeconds(penaltyTimeLength);
		bMouthPenalty = false;
	}
	
	private void eatBadItem()
	{
		// Ignored during an active penalty, so one penalty window costs at most one life.
		if (!bMouthPenalty && !bGameOver)
		{
			comboScore = 0;
			scoreHandler.updateComboScore(comboScore);
			bMouthPenalty = true;
			StartCoroutine(runPenaltyTimer());
			
			explodeFlash.playBombExplodeAnim();
			
			bombMissIcon[badItemsEaten].playBombMissAppear();
			shadowHandler.playChopsShadowBombHit();
			
			badItemsEaten++;
			animHandler.setBadItemsEaten(badItemsEaten);
			
			if (badItemsEaten == 1 || badItemsEaten == 2)
			{
				animHandler.playAnim("ChopsNomBadItem");
				audioSource.clip = sfxEatBadItem;
				audioSource.Play();
			}
			else
			{
				animHandler.createChopsExplosion();
				audioSource.clip = sfxEatLastBadItem;
				audioSource.Play();
				
				setGameOver(true);
			}
		}
	}
	
	private void eatCoin()
	{
		if (!bGameOver)
		{
			updateScore();
			animHandler.playAnim("ChopsNomCoin");
			
			// Reports only the highest combo tier reached, e.g. a combo of 150 reports "100combo".
			if (comboScore >= coinCombo3)
			{
				myLootsieTester.setAchievement("300combo");
			}
			else if (comboScore >= coinCombo2)
			{
				myLootsieTester.setAchievement("100combo");
			}
			else if (comboScore >= coinCombo1)
			{
				myLootsieTester.setAchievement("50combo");
			}
			
			explodeFlash.playCoinFlashAnim();
			audioSource.clip = sfxEatCoin;
			audioSource.Play();
		}
	}
		
	void OnCollisionEnter2D(Collision2D other)
	{		
		GameObject collisionObj = other.gameObject;
		// Strips the "(Clone)" suffix that Unity adds to instantiated objects, so "Coin(Clone)"
		// matches coinName.
		string collisionObjName = stripObjectName(collisionObj.name);
		
		if (collisionObjName == goodItemName || collisionObjName == badItemName || collisionObjName == coinName)
		{
			// bCollided marks an item as handled, so a second contact with the same item does
			// nothing.
			if (collisionObj.GetComponent<ItemHandler>().bCollided == false)
			{
				collisionObj.GetComponent<ItemHandler>().bCollided = true;
				
				// The collider sits on a child object; the parent is the object that gets
				// destroyed.
				GameObject itemObj = collisionObj.transform.parent.gameObject;
							
				// While the character belches, coins are eaten even with the mouth closed.
				if (animHandler.bChopsBelch && (collisionObjName == coinName))
				{
					eatCoin();
					Destroy(itemObj);
				}
				else if (bMouthOpen && !bMouthPenalty)
				{
					if (collisionObjName == goodItemName)
					{
						eatGoodItem();
					}
					else if (collisionObjName == badItemName)
					{
						eatBadItem();
					}
					else if (collisionObjName == coinName)
					{
						eatCoin();
					}
					
					Destroy(itemObj);
				}
				else
				{			
					Destroy(itemObj.GetComponent<Animator>());
					Destroy(collisionObj.GetComponent<CircleCollider2D>());
					Rigidbody2D itemRigidbody = collisionObj.GetComponent<Rigidbody2D>();
					itemRigidbody.mass = 1;
					itemRigidbody.gravityScale = 1;
					
					if (collisionObjName == badItemName || collisionObjName == coinName)
					{
						// Bad items and coins bounce off: a leftward impulse of 10, a bump effect
						// and sound, and their destroy animation.
						itemRigidbody.AddForce(new Vector2(-10, 0), ForceMode2D.Impulse);
						animHandler.createBadItemBump(collisionObj.transform.position);
						itemAudioHandler.playItemBump();
						collisionObj.GetComponent<Animator>().Play(collisionObjName + "Destroy");
						
						if (!bMouthPenalty)
						{
							animHandler.playAnim("ChopsBadItemBump");
						}
					}
					else if (collisionObjName == goodItemName)
					{
						// Good items are set to zero rotation so the splat plays upright; the miss
						// also breaks the combo.
						itemObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
						collisionObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
						collisionObj.GetComponent<Animator>().Play("GoodItemSplat");
						
						itemAudioHandler.playGoodItemSplat();
						
						comboScore = 0;
						scoreHandler.updateComboScore(comboScore);
						
						if (!bMouthPenalty)
						{
							animHandler.playHitByGoodItem();
						}
					}	
				}
			}
		}
	}
	
	private string stripObjectName(string objName)
	{
		// Returns the text before the first "(", e.g. "GoodItem(Clone)" gives "GoodItem". A name
		// without "(" comes back unchanged, and one starting with "(" gives an empty string.
		for (int index = 0; index < objName.Length; index++)
		{
			if (objName[index].ToString() == "(")
				return objName.Substring(0, index);
		}

		return objName;
	}
}
