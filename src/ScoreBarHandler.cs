/*
 * Shows the score bar: playAnimAppear starts the appear animation, text and sound, and
 * appearAnimCompleted settles the bar into its visible state and then starts the best bar.
 */
using UnityEngine;

public class ScoreBarHandler : MonoBehaviour
{
	public MeshRenderer scoreText;
	public BestBarHandler bestBar;
	public AudioClip sfxBarAppear;
	
	private Animator anim;
	
	private AudioSource audioSource;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
		
		// Hidden at start so no score shows before the bar appears.
		scoreText.enabled = false;
		
		audioSource = GetComponent<AudioSource>();
		audioSource.loop = false;
	}
	
	public void playAnimAppear()
	{
		anim.Play("ELHScoreBar");
		scoreText.enabled = true;
		audioSource.clip = sfxBarAppear;
		audioSource.Play();
	}
	
	public void playAnimInvisible()
	{
		anim.Play("ELHScoreBarInvisible");
		scoreText.enabled = false;
	}
	
	private void appearAnimCompleted()
	{
		anim.Play("ELHScoreBarVisible");
		// Play next best bar stuff after this.
		bestBar.playAnimAppear();
	}
}
