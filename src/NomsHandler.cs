/*
 * Animates and plays sounds for the launcher that fires items. Each fire call alternates between
 * two animation states and plays the pop sound for its item type, unless the round is over or a
 * refill is running. playNomsRefill blocks firing until the nomsFireCompleted animation callback
 * clears it. playNomsGameOver stops firing and plays the time-up or three-bomb ending, and
 * restartGame reuses the callback to clear both flags and return to idle.
 */
using UnityEngine;

public class NomsHandler : MonoBehaviour
{	
	public NomsBackingHandler nomsBacking;
	
	public AudioClip sfxNomsWhistle;
	public AudioClip sfxNomsGoodItemPop;
	public AudioClip sfxNomsBadItemPop;
	public AudioClip sfxNomsCoinPop;
	
	private Animator anim;
	private AudioSource audioSource;
	
	private bool bGameOver;
	/// <summary>
	/// bFire1 is shared by good items and coins, so their shots alternate together; bFire2
	/// alternates bad-item shots on its own.
	/// </summary>
	private bool bFire1 = true, bFire2 = true;
	private bool bRefill = false;
	
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
		audioSource.loop = false;
	}
	
	public void restartGame()
	{
		bGameOver = false;
		nomsFireCompleted();
	}
	
	public void playNomsFireGoodItem()
	{
		if (!bGameOver && !bRefill)
		{
			if (bFire1)
			{
				bFire1 = false;
				anim.Play("NomsFire");
			}
			else
			{
				bFire1 = true;
				anim.Play ("NomsFire2");
			}
			
			audioSource.clip = sfxNomsGoodItemPop;
			audioSource.Play();
		}
	}
	
	public void playNomsFireCoin()
	{
		if (!bGameOver && !bRefill)
		{
			if (bFire1)
			{
				bFire1 = false;
				anim.Play("NomsFire");
			}
			else
			{
				bFire1 = true;
				anim.Play ("NomsFire2");
			}
			
			audioSource.clip = sfxNomsCoinPop;
			audioSource.Play();
		}
	}
	
	public void playNomsFireBadItem()
	{
		if (!bGameOver && !bRefill)
		{
			if (bFire2)
			{
				bFire2 = false;
				anim.Play("NomsFire3");
			}
			else
			{
				bFire2 = true;
				anim.Play("NomsFire4");
			}
			
			audioSource.clip = sfxNomsBadItemPop;
			audioSource.Play();
		}
	}
	
	public void playNomsGameOver(bool bTimeOut)
	{
		bGameOver = true;
		
		if (bTimeOut)
		{
			anim.Play("NomsTime");
			nomsBacking.playAnimWhistle();
			audioSource.clip = sfxNomsWhistle;
			audioSource.Play();
		}
		else
		{
			anim.Play("Noms3Bombs");
		}
	}
	
	public void playNomsRefill()
	{
		// Firing stays blocked until nomsFireCompleted runs.
		anim.Play("NomsRefill");
		bRefill = true;
	}
	
	//
	// Animation Callbacks
	//
	
	private void nomsFireCompleted()
	{
		bRefill = false;
		
		if (!bGameOver)
		{
			anim.Play("NomsIdle");
		}
	}
	
	private void nomsTimeCompleted()
	{
		// After the time-up animation, switches to the three-bomb state unless a refill has
		// started.
		if (!bRefill)
		{
			anim.Play("Noms3Bombs");
		}
	}
}
