using UnityEngine;
public class TitleAnimHandler : MonoBehaviour
{
	private Animator anim;
	public TapParentHandler tapParent;
	public CopyrightHandler copyright;
	public AudioClip sfxTitleAppear;
	private AudioSource audioSource;
	
	// Use this for initialization
	void Start()
	{
		anim = GetComponent<Animator>();
		anim.Play("NCTitleAppear");
		audioSource = GetComponent<AudioSource>();
		audioSource.loop = false;
	}

	public void playAppearAnim()
	{
		anim.Play("NCTitleAppear");
		tapParent.playAnimAppear();
		copyright.playAnimAppear();
	}

	public void playDisppearAnim()
	{
		anim.Play("NCTitleDisappear");
		tapParent.playAnimDisappear();
		copyright.playAnimDisappear();
	}

	/// <summary>
	/// playAppearAnim does not call this, so the appear sound plays only when this method is called
	/// separately.
	/// </summary>
	void playAppearAnimSFX()
	{
		audioSource.clip = sfxTitleAppear;
		audioSource.Play();
	}

	void appearAnimCompleted()
	{
		anim.Play("NCTitleIdle");
	}

	public void disappearAnimCompleted()
	{
		anim.Play("NCTitleHidden");
		// Hides the tap prompt again once the title has finished disappearing.
		tapParent.playAnimDisappear();
	}
}
