/*
 * Switches the shadow's Animator between visible, invisible and bomb-hit states; Start hides it
 * first, so it stays invisible until playChopsShadow is called.
 */
using UnityEngine;

public class ChopsShadowHandler : MonoBehaviour
{
	private Animator anim;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
		
		playChopsShadowInvisible();
	}
	
	public void playChopsShadow()
	{
		anim.Play("ChopsShadow");
	}
	
	public void playChopsShadowInvisible()
	{
		anim.Play("ChopsShadowInvisible");
	}
	
	public void playChopsShadowBombHit()
	{
		anim.Play("ChopsShadowBombHit");
	}
}
