/*
 * Shows the tap prompt: the tapChops sprite is enabled together with the appear animation and
 * disabled for the invisible state. Start hides the sprite before playing appear.
 */
using UnityEngine;

public class TapParentHandler : MonoBehaviour
{
	private Animator anim;
	public SpriteRenderer tapChops;

	void Start ()
	{
		anim = GetComponent<Animator>();
		tapChops.enabled = false;
		playAnimAppear();
	}
	
	public void playAnimAppear()
	{
		tapChops.enabled = true;
		anim.Play("NCTapParentAnimAppear");
	}
	
	public void playAnimDisappear()
	{
		tapChops.enabled = false;
		anim.Play("NCTapParentAnimInvisible");
	}

	void appearAnimCompleted()
	{
		anim.Play("NCTapParentAnimVisible");
	}
}
