using UnityEngine;

//This script lets us call animation completed events inside the map sprite' animator
public class AnimCompletedDestroy : MonoBehaviour {
	
	// destroy this game object and all its child
	void animCompleted() {
		// Animation events call this method by name, so renaming it breaks the event.
		Destroy (this.gameObject);
	}//end of animCompleted
}//end of AnimcompletedDestroy
