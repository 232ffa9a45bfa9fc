using UnityEngine;

//This script lets us the BG transition between the title and main scene
public class BGTransitionAnimHandler : MonoBehaviour {

    public BackgroundHandler        bgHandler;              // the BGHandler script
    public NomsBackingHandler       nomBacking;
    public CopyrightHandler			copyright;
    public AchievementsHandler      achievementsButton;     // achievements buttons
    public LeaderboardsHandler      leaderboardsButton;     // leaderboards buttons
    public NCStoreHandler           adsButton;              // ads buttons
    public RestoreHandler           restoreButton;          // restore buttons
    public LootsieAchievementsHandler  lootsieAchievementsButton;  // lootsie achievements buttons
    public LootsieRewardsHandler    lootsieRewardsButton;          // lootsie rewards buttons
    public ScoreBarHandler          scoreBar;               // score bar handler
    public BestBarHandler           bestBar;                // best score bar handler
    public SpriteRenderer           nom;                    // the nom ness character
    public TimeBarHandler           timeBar;                // time bar handler
    public SpriteRenderer           mainCharacter;
    public ChopsShadowHandler       mainCharacterShadow;
    public TitleAnimHandler         title;                  // the title handler

    public AudioClip                sfxBgTransition;

    private Animator            anim;       // transition trigger
    private AudioSource         audioSource;

    /// <summary>
    /// Each hideTitleScreen call flips this. True sends the next call into play, and false sends it
    /// back to the title.
    /// </summary>
    private bool                bFirstSwitch      = true;   // check onces if this is the first switch
    /// <summary>
    /// Set on the way back to the title and cleared only when the transition ends.
    /// </summary>
    private bool                bRestartGame;

	//initialization
	void Start () {
        anim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        // Play once per transition call, with no loop.
        audioSource.loop = false;
        audioSource.clip = sfxBgTransition;
        // The character sprites stay hidden until the first transition into play turns them on.
        nom.enabled = false;    // deactive nom
        nomBacking.enabled = false; // deactive nom BG
        mainCharacter.enabled = false;  // deactive main character
	}//end of Start

    //called when the transition fx needs to be played from the title
    public void playBgTransition() {
        // State names must match the Animator controller's states exactly.
        anim.Play ("NCBGTransitionAnim");    // play the animation
        audioSource.Play();
    }//end of playBgTransition

    public void playBgSceneTransition() {
        anim.Play("NCBGSceneTransition");    // play the animation
        audioSource.Play();
    }

    //called in the middle of the transition animation
    void changeBG() {
         bgHandler.changeBackground();
    }//end of changeBG

    /// <summary>
    /// Animation event, called by name. The branch depends on bFirstSwitch, so each call undoes the
    /// previous one.
    /// </summary>
    void hideTitleScreen() {
        if (bFirstSwitch) {        
            bFirstSwitch = false;
            title.disappearAnimCompleted();
            nomBacking.playAnimIdle();
			copyright.disappearAnimCompleted();
			if (nom.enabled == false)
				nom.enabled = true;
            timeBar.playIdleAnim();
            if (nomBacking.enabled == false)
                nomBacking.enabled = true;
            if (mainCharacter.enabled == false)
                mainCharacter.enabled = true;
            mainCharacterShadow.playChopsShadow();
            // The background advances only when entering play. The return to the title sets
            // texture 0 instead.
            changeBG();

        } else {
            // The bELH reset waits for animCompleted, so it happens after the title has come back.
            bRestartGame = true;
            bFirstSwitch = true;
            title.playAppearAnim();
            nomBacking.playAnimInvisible();
			copyright.playAnimAppear();
			if (nom.enabled)
				nom.enabled = false;
            timeBar.playInvisibleAnim();
            if (nomBacking.enabled)
                nomBacking.enabled = false;
            if (mainCharacter.enabled)
                mainCharacter.enabled = false;
            mainCharacterShadow.playChopsShadowInvisible();
            //disappear portal buttons
            achievementsButton.buttonDisappearCompleted();
            leaderboardsButton.buttonDisappearCompleted();
            adsButton.buttonDisappearCompleted();
            restoreButton.buttonDisappearCompleted();
            lootsieAchievementsButton.buttonDisappearCompleted();
            lootsieRewardsButton.buttonDisappearCompleted();
            // disappear score bar
            scoreBar.playAnimInvisible();
            // disapper best score bar
            bestBar.playAnimInvisible();

            bgHandler.showTitleScreenBG();
        }    
    }

    //called at the end of the transition
    void animCompleted() {
        // go back to idle animation (animator can't be loop)
        anim.Play("NCBGTransitionHidden");
        // Only a return to the title sets bRestartGame, so entering play never clears bELH.
        if (bRestartGame) {
            bRestartGame = false;
            MainCharHandler.bELH = false;
        }
    }//end of animCompleted
}//end of BGTransitionAnimHandler
