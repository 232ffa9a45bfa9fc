using UnityEngine;
using System.Xml.Serialization;
using Soomla.Store;

// Attach this script to the object you want to perform the
// IAP SFX on. Put this in its own script since it has more to do
// with IAP and not the main game logic (i.e. MainCharHandler).
// This way, do not have to make a new class that inherit MainCharHandler.

public class RestoreHandler : MonoBehaviour
{
	public RestoreIconHandler icon;
	public AudioClip sfxAppear;
	public AudioClip sfxPressed;
	
	[HideInInspector]
	public bool bActive;
	
	private Animator anim;
	private SpriteRenderer iconSprite;
	
	private AudioSource audioSource;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
		
		// get child's component
		iconSprite = icon.GetComponent<SpriteRenderer>();
		iconSprite.enabled = false;
		
		audioSource = GetComponent<AudioSource>();
		audioSource.loop = false;
	}
	
	/// <summary>
	/// The restore result is handled in NCStoreHandler.onRestoreTransactionsFinished, not here.
	/// </summary>
	public void restorePurchases()
	{
		// Also play the sprite anim for the icon "pressed"
		// if any
		anim.Play("NCButtonTap");
		icon.playIconDepressed();
		audioSource.clip = sfxPressed;
		audioSource.Play();
		
		// Register whether the user already has certain items purchased.
		SoomlaStore.RestoreTransactions();
	}
	
	public void playButtonAppear()
	{
		// Skipped while already visible, so neither the animation nor the sound restarts.
		if (bActive == false)
		{
			anim.Play("NCButtonAppear");
			audioSource.clip = sfxAppear;
			audioSource.Play();
		}
	}
	
	public void playButtonDisappear()
	{
		bActive = false;
		anim.Play("NCButtonDisappear");
		iconSprite.enabled = false;
	}
	
	/// <summary>
	/// Not called in this class; it is reached by name (e.g. an animation event), so keep the name.
	/// </summary>
	private void buttonAppearCompleted()
	{
		bActive = true;
		anim.Play("NCButtonVisible");
	}
	
	public void buttonDisappearCompleted()
	{
		bActive = false;
		anim.Play("NCButtonInvisible");
		iconSprite.enabled = false;
	}
	
	/// <summary>
	/// Unlike NCStoreHandler there is no once-only guard, and no further button is shown.
	/// </summary>
	private void showNextButton()
	{
		iconSprite.enabled = true;
	}
}
