/*
 * Drives the main character's sprite Animator and eye-blink sound. Every state change goes through
 * playAnim, which gates requests on game-over, bad-item and belch flags, and the private
 * completion methods chain follow-up states such as open, closed or stun.
 */
using UnityEngine;

public class MainCharAnim : MonoBehaviour
{
	public GameObject chopsExplosion;
	public GameObject badItemBump;
	public AudioClip sfxEyeBlink;
	
	[HideInInspector]
	public bool bChopsBelch;
	
	private Animator spriteAnim;
	
	private AudioSource audioSource;
	
	private int hitByGoodItemCount = 1;
	
	private bool bGameOver = false;
	private bool bMouthOpen;
	private bool bNomBadItem;
	
	private int badItemsEaten;
	
	private int deathAnim;
	
	private GameObject chopsExplosionSprite;
	private GameObject badItemBumpSprite;

	// Use this for initialization
	void Start ()
	{
		spriteAnim = GetComponent<Animator>();
		
		playAnim("ChopsClosed");
		
		audioSource = GetComponent<AudioSource>();
		audioSource.loop = false;
		
		Random.seed = Mathf.FloorToInt(Time.fixedTime);
		
		// Integer Random.Range excludes its upper bound, so deathAnim starts as 1 or 2.
		deathAnim = Random.Range(1,3);
	}
	
	[HideInInspector]
	public static bool bChopsBelch2 = false;
	
	public void setGameOver(bool setting)
	{
		bGameOver = setting;
	}
	
	public void setMouthOpen(bool setting)
	{
		bMouthOpen = setting;
	}
	
	public void setBadItemsEaten(int setting)
	{
		badItemsEaten = setting;
	}
	
	public void playAnim(string animName)
	{
		// Before game over, any state plays unless a bad-item nom is running; after game over,
		// only the death, time and neutral-closed states get through.
		if (((bGameOver == false) && (bNomBadItem == false)) || ((bGameOver == true) && ((animName == "ChopsDeath1") || (animName == "ChopsDeath2") || (animName == "ChopsTime") || (animName == "ChopsClosedNeutral"))))
		{
			// For wrong "nom" anims
			if (bChopsBelch == false)
			{
				if (animName == "ChopsNomBadItem")
				{
					bNomBadItem = true;
				}
				else if (animName == "ChopsBelch")
				{
					bChopsBelch = true;
				}
				
				// Keeps the static copy in step with bChopsBelch for code that reads it without a
				// reference to this instance.
				bChopsBelch2 = bChopsBelch;
				spriteAnim.Play(animName);
			}
		}
	}
	
	public void playEatGoodItemAnim()
	{
		if (spriteAnim.GetCurrentAnimatorStateInfo(0).IsName("ChopsNom") == true)
		{
			playAnim("ChopsNom2");
		}
		else
		{
			playAnim("ChopsNom");
		}
	}
	
	public void playHitByGoodItem()
	{
		playAnim("ChopsSplat" + hitByGoodItemCount);
		
		// Cycles ChopsSplat1, 2, 3, then back to 1.
		hitByGoodItemCount += 1;
		
		if (hitByGoodItemCount > 3)
		{
			hitByGoodItemCount = 1;
		}
	}
	
	public void createChopsExplosion()
	{
		// Spawns the explosion one unit nearer on z, then flips deathAnim between 1 and 2 so
		// consecutive deaths use different clips.
		Vector3 newPos = transform.position;
		newPos.z -= 1;
		
		chopsExplosionSprite = Instantiate(chopsExplosion, newPos, Quaternion.identity) as GameObject;
		
		// Really mixes it up well.
		if (deathAnim == 1)
		{
			deathAnim = 2;
		}
		else
		{
			deathAnim = 1;
		}
		
		playAnim("ChopsDeath" + deathAnim);
	}
	
	public void createBadItemBump(Vector3 pos)
	{
		pos.z -= 1;
		
		badItemBumpSprite = Instantiate(badItemBump, pos, Quaternion.identity) as GameObject;
	}
	
	public void playChopsTimeAnim()
	{
		// Forcing the count to 3 makes a later quick close choose ChopsClosedNeutral instead of
		// ChopsClosed.
		badItemsEaten = 3;
		playAnim("ChopsTime");
	}
	
	public void playEyeBlinkSound()
	{
		if ((audioSource.isPlaying == false) && (GetComponent<SpriteRenderer>().enabled == true))
		{
			audioSource.clip = sfxEyeBlink;
			audioSource.pitch = 1.0f;
			audioSource.Play();
		}
	}
	
	private void chopsNomAnimCompleted()
	{
		// Must be cleared before the playAnim calls below, because playAnim ignores every request
		// while a belch is flagged.
		bChopsBelch = false;
		bChopsBelch2 = bChopsBelch;
		
		if (bMouthOpen == true)
		{
			playAnim("ChopsOpen");
		}
		else
		{
			chopsQuickCloseAnimCompleted();
		}
	}
	
	private void chopsQuickOpenAnimCompleted()
	{
		playAnim("ChopsOpen");
	}
	
	private void chopsQuickCloseAnimCompleted()
	{
		// Make sure this overlaps the other code in MainCharHandler well
		// so there should be no issues no matter what.
		if ((badItemsEaten <= 1) && (bGameOver == false))
		{
			playAnim("ChopsClosed");
		}
		else
		{
			// With two or more bad items eaten, or after game over, the neutral closed face is
			// shown.
			playAnim("ChopsClosedNeutral");
		}
	}
	
	private void chopsNomBadItemCompleted()
	{
		bNomBadItem = false;
		
		playAnim("ChopsBadItemStun");
	}
}
