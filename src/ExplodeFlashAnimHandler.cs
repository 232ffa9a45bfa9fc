using UnityEngine;

//This script lets us call the animations from the animation controller for the bomb explode flash
public class ExplodeFlashAnimHandler : MonoBehaviour {

	public CameraAnimHandler     gameCamera;
	
    private Animator            animCtrl;       //the board animator controller




	//initialization
	void Start () {
        // The Animator must be on this same GameObject.
        animCtrl = GetComponent<Animator>();
	}//end of Start

    //call it when a player hits a bomb
    public void playBombExplodeAnim() {
        // State names must match the Animator controller's states exactly.
        animCtrl.Play("NCBombExplodeFlash");    // play the animation
		// Only bombs shake the camera. Coin, pour and time flashes leave it still.
		gameCamera.playCameraBombShake();
    }//end of playBombExplodeAnim

    //call it when a player touches a coin
    public void playCoinFlashAnim() {
        animCtrl.Play("NCCoinFlash");    // play the animation
    }//end of playCoinFlashAnim

    //call it when a player touches a pour item
    public void playPourFlash() {
        animCtrl.Play("NCPourFlash");    // play the animation
    }//end of playPourFlash

    //call it when a player touches a time item
    public void playTimeFlash() {
        animCtrl.Play("NCTimeFlash");    // play the animation
    }//end of playTimeFlash

    //called at the end of the animation, which means its completed togerher with the flash out animations
    void bombExplodeAnimCompleted() {
        //go idle
        animCtrl.Play("NCBombExplodeIdle");
    }//end of bombExplodeAnimCompleted
}//end of ExplodeFlashAnimHandler
