/*
 * Plays item sound effects through one non-looping AudioSource. The coin, bump and splat clips
 * interrupt whatever is playing and reset pitch to 1.0, while an eat clip, picked by index from
 * sfxEatGoodItem, plays only when the source is idle.
 */
using UnityEngine;

public class ItemAudioHandler : MonoBehaviour
{
	public AudioClip[] sfxEatGoodItem = new AudioClip[4];
	public AudioClip sfxItemBump;
	public AudioClip sfxGoodItemSplat;
	public AudioClip sfxEatCoin;
	
	private AudioSource audioSource;

	// Use this for initialization
	void Start ()
	{
		audioSource = GetComponent<AudioSource>();
		audioSource.loop = false;
	}
	
	public void playEatGoodItem(int eatGoodItemSound, float pitch)
	{
		// Drops the eat sound entirely if any clip is still playing, so rapid eats don't cut each
		// other off.
		if (audioSource.isPlaying == false)
		{
			audioSource.clip = sfxEatGoodItem[eatGoodItemSound];
			// Adds to the current pitch instead of setting it, so pitch keeps climbing across eats
			// until a coin, bump or splat sound resets it to 1.0.
			audioSource.pitch += pitch;
			audioSource.Play();
			
			eatGoodItemSound += 1;
			if (eatGoodItemSound == 4)
			{
				eatGoodItemSound = 0;
			}
		}
	}
	
	public void playEatCoin()
	{
		audioSource.clip = sfxEatCoin;
		audioSource.pitch = 1.0f;
		audioSource.Play();
	}
	
	public void playItemBump()
	{
		audioSource.clip = sfxItemBump;
		audioSource.pitch = 1.0f;
		audioSource.Play();
	}
	
	public void playGoodItemSplat()
	{
		audioSource.clip = sfxGoodItemSplat;
		audioSource.pitch = 1.0f;
		audioSource.Play();
	}
}
