/*
 * Drives the bomb-miss icon's Animator. bShowing makes a repeated appear or disappear call do
 * nothing while the icon is already in that state, and animCompleted moves the icon to the idle
 * state.
 */
using UnityEngine;

public class BombMissIconHandler : MonoBehaviour
{
	private Animator anim;
	private bool bShowing;
	
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
	}

	void animCompleted()
	{
		anim.Play("NCBombMissIdle");
	}

	public void playBombMissAppear()
	{
		if(!bShowing) 
		{
			anim.Play("NCBombMissAppear");
			bShowing = true;
		}
	}

	public void playBombMissDisappear()
	{
		if(bShowing)
		{
			bShowing = false;
			anim.Play("NCBombMissDisappear");
		}
	}

	/// <summary>
	/// Plays the hidden state without changing bShowing, so the next appear or disappear call still
	/// depends on the flag's old value.
	/// </summary>
	public void playBombMissHidden()
	{
		anim.Play("NCBombMissHidden");
	}
}
