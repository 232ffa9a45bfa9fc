/*
 * Plays the intro clip once at start and replays it every 4.326 seconds through a self-restarting
 * coroutine. When a pass sees that setGameStarted(true) has been called, it switches to the
 * looping main clip, so the main music can start up to one intro length after the game starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BGAudioHandler : MonoBehaviour
{
	private AudioSource source;
	public AudioClip introClip, mainClip;
	private bool bGameStarted;

	// Use this for initialization
	void Start ()
	{
		source = GetComponent<AudioSource>();
		source.loop = false;
		source.clip = introClip;
		source.Play();
		StartCoroutine(introLoopDelay());
	}

	private IEnumerator introLoopDelay()
	{
		yield return new WaitForSeconds(4.326f); //len(introClip) - hard coding
		if(!bGameStarted)
		{
			source.Play();	
			StartCoroutine(introLoopDelay());
		}
		else
		{
			if(!source.loop)
			{
				source.loop = true;
				source.clip = mainClip;
			}
			source.Play();
		}
	}

	public void setGameStarted(bool setting)
	{
		bGameStarted = setting;
	}
}
