using UnityEngine;

/// <summary>
/// A portal button of the end screen, shown and hidden like RestoreHandler. Each kind adds its tap.
/// </summary>
public class PortalButtonHandler : MonoBehaviour
{
	public AudioClip sfxAppear;
	public AudioClip sfxPressed;
	
	[HideInInspector]
	public bool bActive;
	
	private Animator anim;
	
	private AudioSource audioSource;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
		
		audioSource = GetComponent<AudioSource>();
		audioSource.loop = false;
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
	
	/// <summary>
	/// Reached by name (e.g. an animation event).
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
	}
	
	protected void playButtonTap()
	{
		anim.Play("NCButtonTap");
		audioSource.clip = sfxPressed;
		audioSource.Play();
	}
}
