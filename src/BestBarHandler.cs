using UnityEngine;

public class BestBarHandler : MonoBehaviour
{
	public MeshRenderer bestText;
	public AchievementsHandler achievementsButton;
	public LeaderboardsHandler leaderboardsButton;
	public NCStoreHandler adsButton;
	public LootsieAchievementsHandler lootsieAchievementsButton;
	public LootsieRewardsHandler lootsieRewardsButton;
	public AudioClip sfxBarAppear;
	
	private Animator anim;
	
	private AudioSource audioSource;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
		
		bestText.enabled = false;
		
		audioSource = GetComponent<AudioSource>();
		audioSource.loop = false;
	}
	
	public void playAnimAppear()
	{
		anim.Play("ELHBestBar");
		bestText.enabled = true;
		audioSource.clip = sfxBarAppear;
		audioSource.Play();
	}
	
	public void playAnimInvisible()
	{
		anim.Play("ELHBestBarInvisible");
		bestText.enabled = false;
	}
	
	/// <summary>
	/// Reached by name. The portal buttons appear after the best bar; the ads button shows restore.
	/// </summary>
	private void appearAnimCompleted()
	{
		anim.Play("ELHBestBarVisible");
		achievementsButton.playButtonAppear();
		leaderboardsButton.playButtonAppear();
		adsButton.playButtonAppear();
		lootsieAchievementsButton.playButtonAppear();
		lootsieRewardsButton.playButtonAppear();
	}
}
