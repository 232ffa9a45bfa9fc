/*
 * Runs a round's item-spawning timeline. setGameOver(false) resets the timer and, after a start
 * delay, begins a chain: each spawnObject call picks a good item, bad item or coin, sets its
 * animation speed and curve, then schedules the next call through spawnObjectDelay. The spawn
 * delay, bad-item chances and double-spawn value tighten at each checkpointReached, and
 * setGameOver(true) restores them after stopping the coroutines. Good items advance a timer drawn
 * through the time bar material's _Cutoff, and reaching timerLimit ends the game. Pour mode spawns
 * only good items, at a fast pace.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SpawnObjects : MonoBehaviour
{
	public GameObject goodItem, badItem, coin, timer;
	public NomsHandler nomsHandler;
	public TimeBarHandler timeBar;
	public MeshRenderer timeBarMesh;
	public CameraAnimHandler gameCamera;
	private MainCharHandler mainCharHandler;
	private MainCharAnim animHandler;
	private Material timeBarMaterial;
	/// <summary>
	/// Ring buffer of 100 slots indexed by itemCount, which wraps to 0 at 100; old entries are
	/// overwritten in the array.
	/// </summary>
	private GameObject[] items;
	/// <summary>
	/// curTimer counts good items since the last reset, timerLimit is the count that ends the game,
	/// and badItemCount counts spawns since the last bad item.
	/// </summary>
	private int curTimer, timerLimit, itemCount, badItemCount, checkpointNo, pourCount;
	private int badItem24Cur, badItem710Cur, doubleSpawnCur;
	private string curItem;
	private float startGameDelay = 1.5f; //wait this long to start spawning objects in timeline
	private float itemSpawnDelayCur, itemSpawnDelayBase = 0.30f, itemSpawnDelayDecrease = 0.02f, itemSpawnDelayMin = 0.1f; //amount of time between items spawning
	private int badItem24Base = 4, badItem24Max = 10, badItem24Increase = 1;
	private int badItem710Base = 4, badItem710Max = 40, badItem710Increase = 4;
	private int doubleSpawnBase = 4, doubleSpawnMax = 20, doubleSpawnIncrease = 2;
	/// <summary>
	/// Example: after the first checkpoint, the spawn where badItemCount reaches 12 is forced bad,
	/// after 11 spawns that were not.
	/// </summary>
	private int badItemSpawnMin = 12; //badItemSpawnMin = n-1 in int expression
	/// <summary>
	/// bGameOver starts true, so nothing spawns until setGameOver(false).
	/// </summary>
	private bool bGameOver=true, bStartGameDelay, bFirstItem=true, bDoubleBadItem, bSpawnCoin;
	private bool bCheckpointSpawnDelay, bTimeOut;
	private int pourAmount = 50;
	private bool bGoodItemPour;
	private float prevAnimSpeed;

	void Start ()
	{
		mainCharHandler = GetComponent<MainCharHandler>();
		animHandler = GetComponent<MainCharAnim>();
		timeBarMaterial = timeBarMesh.GetComponent<Renderer>().material;
		itemSpawnDelayCur = itemSpawnDelayBase;
		badItem24Cur = badItem24Base;
		badItem710Cur = badItem710Base;
		doubleSpawnCur = doubleSpawnBase;
		items = new GameObject[100];
	}

	/// <summary>
	/// bStartGameDelay guards both directions: a second start call during a round is ignored, and
	/// the game-over animation plays only if a round was started.
	/// </summary>
	public void setGameOver(bool setting)
	{
		bGameOver = setting;
		if(!bGameOver) 
		{
			if(!bStartGameDelay)
			{
				resetTimer();
				bStartGameDelay = true;
				nomsHandler.restartGame();
				StartCoroutine(spawnObjectDelay(startGameDelay));
			}
		}
		else
		{
			// Cancels the pending spawnObjectDelay so the spawn chain ends at once.
			StopAllCoroutines();
			if(bStartGameDelay)
			{
				nomsHandler.playNomsGameOver(bTimeOut);
			}
			curTimer=0;
			checkpointNo=0;
			itemSpawnDelayCur = itemSpawnDelayBase;
			badItem24Cur = badItem24Base;
			badItem710Cur = badItem710Base;
			doubleSpawnCur = doubleSpawnBase;
			bStartGameDelay=false;
			bFirstItem=true;
			bDoubleBadItem=false;
			bSpawnCoin = false;
			bCheckpointSpawnDelay = false;
			bTimeOut = false;
		}
	}
	
	/// <summary>
	/// Example: newCheckpoint 20 with checkpointNo 0 gives timerLimit 20 + 5 = 25.
	/// </summary>
	public void setFirstCheckpoint(int newCheckpoint)
	{
		timerLimit = newCheckpoint+(5*(checkpointNo+1));
	}

	/// <summary>
	/// Each checkpoint cuts the spawn delay by 0.02 down to 0.1, reached after ten checkpoints, and
	/// raises the 7-10 bad chance by 4 up to 40. The 2-4 chance rises only once checkpointNo is
	/// above 1, and the double-spawn value only once it is above 3; both tests run before the
	/// increment.
	/// </summary>
	public void checkpointReached(int newCheckpoint)
	{
		itemSpawnDelayCur -= itemSpawnDelayDecrease;
		itemSpawnDelayCur = Mathf.Max(itemSpawnDelayCur, itemSpawnDelayMin);
		badItem710Cur += badItem710Increase;
		badItem710Cur = Mathf.Min(badItem710Cur, badItem710Max);
		if(checkpointNo > 1)
		{
			badItem24Cur += badItem24Increase;
			badItem24Cur = Mathf.Min(badItem24Cur, badItem24Max);
		}
		if(checkpointNo > 3)
		{
			doubleSpawnCur += doubleSpawnIncrease;
			doubleSpawnCur = Mathf.Min(doubleSpawnCur, doubleSpawnMax);
		}
		checkpointNo ++;
		// Uses the incremented checkpointNo, so the allowance grows by 5 per checkpoint; for
		// example, newCheckpoint 20 with checkpointNo now 1 gives 30.
		timerLimit = newCheckpoint+(5*(checkpointNo+1));
		if(!bGoodItemPour) {bCheckpointSpawnDelay = true;}
		nomsHandler.playNomsRefill();
		timeBar.playRefillAnim();
		resetTimer();
	}
	
	/// <summary>
	/// Setting -1 lets updateTimer's increment land on 0, which draws the bar empty with cutoff
	/// held at the 0.005 floor.
	/// </summary>
	public void resetTimer()
	{
		curTimer = -1;
		updateTimer();
	}

	public void setSpawnCoin()
	{
		bSpawnCoin = true;
	}

	/// <summary>
	/// Also sets the delay flag, so the next spawn scheduled in pour mode waits an extra 1.5
	/// seconds and plays the refill animation.
	/// </summary>
	public void setGoodItemPour()
	{
		bGoodItemPour = true;
		bCheckpointSpawnDelay = true;
	}

	/// <summary>
	/// While MainCharAnim.bChopsBelch2 is set, this retries every second without spawning, and it
	/// clears the checkpoint flag so that pause is not added on top.
	/// </summary>
	private IEnumerator spawnObjectDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		GetComponent<ScoreHandler>().showTotalScore();
		if(!MainCharAnim.bChopsBelch2)
		{
			spawnObject();
		}
		else
		{
			bCheckpointSpawnDelay = false;
			StartCoroutine(spawnObjectDelay(1.0f));
		}
	}
	
	/// <summary>
	/// Runs for each good item. Example: timerLimit 25 and curTimer reaching 10 gives cutoff 0.4.
	/// In pour mode the bar is scaled to pourAmount and the time-out check is skipped.
	/// </summary>
	private void updateTimer()
	{
		int timerMax = timerLimit;
		if(bGoodItemPour) {timerMax = pourAmount;}

		curTimer ++;
		float cutoff = Mathf.Max(0.005f, Mathf.InverseLerp(0, timerMax, curTimer));
		timeBarMaterial.SetFloat("_Cutoff", cutoff);

		if(curTimer >= timerLimit && !bGoodItemPour)
		{
			bTimeOut = true;
			mainCharHandler.setGameOver(true);
			mainCharHandler.playTimeFlash();
			gameCamera.playCameraTime();
			animHandler.playChopsTimeAnim();
		}
	}

	/// <summary>
	/// Setting bDoubleBadItem re-enables the 2-4 bad-item rule, and clearing bSpawnCoin uses up the
	/// coin request.
	/// </summary>
	private void spawnCoin()
	{
		items[itemCount] = Instantiate(coin, Vector3.zero, Quaternion.identity) as GameObject;
		curItem = "Coin";
		bDoubleBadItem = true;
		bSpawnCoin = false;
		nomsHandler.playNomsFireCoin();
	}

	/// <summary>
	/// Resetting badItemCount makes the bad-item windows count from this item. A second bad item in
	/// a row clears bDoubleBadItem, which blocks the 2-4 rule until a good item or coin sets it
	/// again.
	/// </summary>
	private void spawnBadItem(string previousItem)
	{
		items[itemCount] = Instantiate(badItem, Vector3.zero, Quaternion.identity) as GameObject;
		badItemCount = 0;
		curItem = "BadItem";
		if(previousItem=="BadItem") {bDoubleBadItem = false;}
		nomsHandler.playNomsFireBadItem();
	}

	/// <summary>
	/// Only good items advance the timer, so without a checkpoint the round ends after timerLimit
	/// good spawns.
	/// </summary>
	private void spawnGoodItem()
	{
		items[itemCount] = Instantiate(goodItem, Vector3.zero, Quaternion.identity) as GameObject;
		curItem = "GoodItem";
		bDoubleBadItem = true;
		updateTimer();
		nomsHandler.playNomsFireGoodItem();
	}

	private void spawnObject()
	{
		string previousItem = curItem;
		badItemCount ++;

		// While bFirstItem is set, only good items spawn; the flag clears once badItemCount
		// reaches 4.
		if(!bFirstItem)
		{
			if(bSpawnCoin)
			{
				// The coin request stays pending, so the coin comes on the next spawn.
				if(previousItem == "BadItem")
				{
					spawnGoodItem(); //if last item was bad item, spawn good to avoid long streak of bad
				}
				else
				{
					spawnCoin();
				}
			}
			else
			{
				bool spawnBad = false;

				if(bGoodItemPour)
				{
					// spawnBad stays false here, so pour spawns are always good; the pour ends on
					// the spawn after pourCount reaches 50.
					if(pourCount < pourAmount) {pourCount ++;}
					else 
					{
						bGoodItemPour = false;
						mainCharHandler.setGoodItemPour();
						bCheckpointSpawnDelay = true;
						pourCount = 0;
						curTimer = -1; //reset timer because of resetTimer code AFTER mainCharHandler code
					}
				}
				else
				{
					// Range(1,100) gives 1-99. Example seed: itemCount 2, fixedTime 10.4 and
					// badItemCount 8 give 7 * 10 * 22 = 1540.
					UnityEngine.Random.seed = (itemCount+5) * Mathf.FloorToInt(Time.fixedTime) * ((badItemCount+3)*2);
					int chance = UnityEngine.Random.Range(1,100);
					// Any one of three rules forces a bad item: a roll at counts 7-10, a forced
					// spawn at count 12 after the first checkpoint, and a roll at counts 2-4 from
					// the third checkpoint while bDoubleBadItem is set. Example: chance 5 against
					// badItem710Cur 8 at count 7 spawns bad.
					if(badItemCount >= 7 && badItemCount <= 10 && chance <= badItem710Cur)
					{
						spawnBad = true;
					}
					if(checkpointNo >= 1 && badItemCount >= badItemSpawnMin)
					{
						spawnBad = true;
					}
					if(checkpointNo >= 3 && badItemCount >= 2 && badItemCount <= 4 && chance <= badItem24Cur && bDoubleBadItem)
					{
						spawnBad = true;
					}
				}
				
				if(spawnBad)
				{
					spawnBadItem(previousItem);
				}
				else
				{
					spawnGoodItem();
				}
			}
		}
		else
		{
			spawnGoodItem();
		}

		if(badItemCount >= 4)
		{
			bFirstItem = false;
		}

		// Reseeded from itemCount and whole seconds only; this seed drives the speed, curve and
		// delay rolls below.
		UnityEngine.Random.seed = (itemCount+5) * Mathf.FloorToInt(Time.fixedTime) * 3;
		Animator curAnim = items[itemCount].GetComponent<Animator>();

		if(bGoodItemPour)
		{
			curAnim.speed = 2.0f;
		}
		else
		{
			// After a bad item, and while badItemCount is below 5 once a speed has been recorded,
			// the previous speed is reused.
			if(previousItem == "BadItem" || (badItemCount < 5 && prevAnimSpeed != 0))
			{
				curAnim.speed = prevAnimSpeed;
			}
			else
			{
				if(curItem == "BadItem" || curItem == "Coin")
				{
					curAnim.speed = 1.0f;
				}
				else
				{
					// Range(0,3) yields 0, 1 or 2.
					curAnim.speed = UnityEngine.Random.Range(0, 3) * 0.1f + 1; //1.0 - 1.2
				}
			}
		}

		prevAnimSpeed = curAnim.speed;

		// Range(1,99) yields 1-98. Bad items use curve 1 at 66 and up, curve 2 at 33-65, and curve
		// 3 otherwise. Good items use curve 1 above 75, curve 2 at 51-75, and curve 3 otherwise.
		int randomVariation = UnityEngine.Random.Range(1,99);
		int amount = 3;

		if(curItem == "BadItem")
		{
			if(randomVariation >= 66) {amount = 1;}
			else if(randomVariation >= 33) {amount = 2;}

			curAnim.Play(curItem + "Curve" + amount);
		}
		else if(curItem == "GoodItem")
		{
			if(randomVariation > 75) {amount = 1;}
			else if(randomVariation > 50) {amount = 2;}
			
			curAnim.Play(curItem + "Curve" + amount);
		}
		else
		{
			curAnim.Play(curItem+"Curve");
		}

		float delay = itemSpawnDelayCur;

		if(bGoodItemPour)
		{
			// Pour mode ignores the difficulty delay: 0.09 seconds between spawns, or the current
			// delay plus 1.5 seconds after a pending pause.
			if(bCheckpointSpawnDelay) {delay += 1.5f; nomsHandler.playNomsRefill();}
			else {delay = itemSpawnDelayBase * 0.3f;}
			bCheckpointSpawnDelay = false;
		}
		else
		{
			// Item slots that are multiples of ten get an extra pause on 21 of the 100 values
			// 100-199, and coins always do. The pause adds the current delay again plus 0.01-0.04
			// seconds.
			if((itemCount % 10 == 0 && (UnityEngine.Random.Range(100,200) <= 120)) || curItem == "Coin")
			{
				delay += (UnityEngine.Random.Range(1, 5) * 0.01f) + itemSpawnDelayCur;
			}

			// A pending checkpoint pause adds 1.5 seconds once and is then cleared.
			if(bCheckpointSpawnDelay)
			{
				bCheckpointSpawnDelay = false;
				delay += 1.5f;
			}
		}

		itemCount ++;
		if(itemCount == 100) {itemCount = 0;}

		// Tested after spawning, so the chain stops once bGameOver is set.
		if(!bGameOver)
		{
			StartCoroutine(spawnObjectDelay(delay));	
		}
	}
}
