using UnityEngine;

//This script lets us call the animations from the animation controller for the camera
public class CameraAnimHandler : MonoBehaviour
{
	private Animator anim;

	void Start ()
	{
		anim = GetComponent<Animator>();
	}

	//call it when a player hits a bomb
	public void playCameraBombShake()
	{
		anim.Play("NCCameraBombShake");
	}

	//call it when the time runs out
	public void playCameraTime()
	{
		anim.Play("NCCameraTime");
	}

	//called at the end of the animation
	void cameraAnimCompleted()
	{
		anim.Play("NCCameraIdle");
	}
}
