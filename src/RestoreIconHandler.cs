/*
 * Plays the restore icon's pressed animation on request and returns it to the normal icon state
 * when iconDepressedCompleted runs.
 */
using UnityEngine;

public class RestoreIconHandler : MonoBehaviour
{
	private Animator anim;
	private SpriteRenderer sprite;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
	}
	
	public void playIconDepressed()
	{
		anim.Play("NCButtonRestoreIconDepressed");
	}
	
	private void iconDepressedCompleted()
	{
		anim.Play("NCButtonRestoreIcon");
	}
}
