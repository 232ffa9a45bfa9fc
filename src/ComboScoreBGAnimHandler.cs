/*
 * Pairs each combo-background animation with its sound effect on one AudioSource. Each play method
 * replaces the source's clip and plays it from the start, so a new effect cuts off the previous
 * one. The two Completed methods move appear and disappear into their steady show and hide states.
 */
using UnityEngine;

public class ComboScoreBGAnimHandler : MonoBehaviour
{
	private Animator anim;
	public AudioClip sfxComboAppear, sfxComboDisappear, sfxComboShake;
	private AudioSource audioSource;

	void Start ()
	{
		anim = GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
		// Loop is off so each effect plays once.
		audioSource.loop = false;
	}

	public void playAppearAnim()
	{
		anim.Play("NCComboAnimAppear");
		audioSource.clip = sfxComboAppear;
		audioSource.Play();
	}

	public void playDisappearAnim()
	{
		anim.Play("NCComboAnimDisappear");
		audioSource.clip = sfxComboDisappear;
		audioSource.Play();
	}

	public void playShakeAnim()
	{
		anim.Play("NCComboAnimShake");
		audioSource.clip = sfxComboShake;
		audioSource.Play();
Debug.Log("COMBO SCORE SHAKE");
	}

	private void ncComboAppearCompleted()
	{
		anim.Play("NCComboAnimShow");
	}

	private void ncComboDisappearCompleted()
	{
		anim.Play("NCComboAnimHide");
	}
}
