/*
 * Plays the total-score background's appear and disappear animations, with bShowing making a
 * repeated call in the same state do nothing. The Completed methods move to the steady show or
 * hide state.
 */
using UnityEngine;
public class TotalScoreBGAnimHandler : MonoBehaviour
{
	private Animator anim;
	private bool bShowing;

	// Use this for initialization
	void Start()
	{
		anim = GetComponent<Animator>();
	}

	public void playAppearAnim()
	{
		if(!bShowing) 
		{
			bShowing = true;
			anim.Play("NCTotalAnimAppear");
		}
	}

	public void playDisappearAnim()
	{
		if(bShowing)
		{
			bShowing = false;
			anim.Play("NCTotalAnimDisappear");
		}
	}

	void ncTotalAppearCompleted()
	{
		anim.Play("NCTotalAnimShow");
	}

	void ncTotalDisappearCompleted()
	{
		anim.Play("NCTotalAnimHide");
	}
}
