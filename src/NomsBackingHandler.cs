/*
 * Wraps the Animator on the same object with one method each for the idle, invisible and whistle
 * backing states.
 */
using UnityEngine;

public class NomsBackingHandler : MonoBehaviour
{
	private Animator anim;
	
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
	}
	
	public void playAnimIdle()
	{
		anim.Play("NomsBackingAnimIdle");
	}
	
	public void playAnimInvisible()
	{
		anim.Play("NomsBackingInvisible");
	}
	
	public void playAnimWhistle()
	{
		anim.Play("NomsBackingWhistleAnim");
	}
}
