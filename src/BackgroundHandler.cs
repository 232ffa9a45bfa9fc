using UnityEngine;

//This script lets us change the background
public class BackgroundHandler : MonoBehaviour {


    public Texture[]                bgTextures;             // All the different background types (former UV)
    private GameObject              bgTransitionSprite;     // the background transition sprite
    private Material                bgMat;                  // the background pool material
    private bool                    bRandomChosen;          // the UV has been chosen already?
    private int                     numOfBackgrounds = 100; // the ending skin level number
    /// <summary>
    /// -1 means no background has been picked yet.
    /// </summary>
    private int                     texID = -1;

	//initialization
	void Start () {
        bgMat = GetComponent<MeshRenderer>().material;
	}//end of Start

    // Change the level skin
    public void changeBackground() {
        if (!bRandomChosen) {
            bRandomChosen = true;
            // This reseeds Unity's shared generator, so later Random calls anywhere follow this
            // seed.
            Random.seed = Mathf.FloorToInt(Time.fixedTime);    // setting the random seed
            // The int Range excludes its max, so 100 gives a start from 0 to 98.
            texID = Random.Range(0, numOfBackgrounds - 1);
        } else {
            texID++;
        }            
        // After 99 the index wraps to 0. bgTextures needs numOfBackgrounds entries, or indexing
        // throws.
        if (texID == numOfBackgrounds)
            texID = 0;      // reset the loop
        bgMat.mainTexture = bgTextures[texID];  // replace the main pool texture by the next background material 

    }//end of changeBackground

    // Show the title screen background
    public void showTitleScreenBG() {
        // Texture 0 doubles as the title background, and rotation can also reach it.
        bgMat.mainTexture = bgTextures[0]; 
    }//end of showTitleScreenBG

}// end of BackgroundHandler
