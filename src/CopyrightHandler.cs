using UnityEngine;

/// <summary>
/// Plays appear on Start; each transition ends in a steady Visible or Invisible state.
/// </summary>
public class CopyrightHandler : MonoBehaviour
{
	private Animator anim;

	// Use this for initialization
	void Start()
	{
		anim = GetComponent<Animator>();
		playAnimAppear();
	}

	public void playAnimAppear()
	{
		anim.Play("NCPWGTextAppear");
	}

	public void playAnimDisappear()
	{
		anim.Play("NCPWGTextDisappear");
	}

	void appearAnimCompleted()
	{
		anim.Play("NCPWGVisible");
	}

	public void disappearAnimCompleted()
	{
		anim.Play("NCPWGInvisible");
	}
}
