/*
 * Switches between two renderers. The timeBar mesh shows during idle and this object's own mesh
 * only during refill; both start hidden, and the invisible state hides both while playing the idle
 * clip.
 */
using UnityEngine;

public class TimeBarHandler : MonoBehaviour
{
	public MeshRenderer timeBar;
	private MeshRenderer mesh;
	private Animator anim;

	void Start ()
	{
		timeBar.enabled = false;
		mesh = GetComponent<MeshRenderer>();
		mesh.enabled = false;
		anim = GetComponent<Animator>();
	}

	public void playIdleAnim()
	{
		timeBar.enabled = true;
		mesh.enabled = false;
		anim.Play("NomsBarIdle");
	}

	public void playInvisibleAnim()
	{
		timeBar.enabled = false;
		mesh.enabled = false;
		anim.Play("NomsBarIdle");
	}

	public void playRefillAnim()
	{
		timeBar.enabled = false;
		mesh.enabled = true;
		anim.Play("NomsBarRefill");
	}
}
