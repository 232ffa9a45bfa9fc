using UnityEngine;

/// <summary>
/// The end screen: the game-over or time-up sign, then the score and best bars. After showELH the
/// next tap goes back to the title.
/// </summary>
public class ELHHandler : MonoBehaviour
{
	public Animator elhSign;
	public TextMesh scoreText;
	public TextMesh bestText;
	public ScoreBarHandler scoreBar;
	
	private MainCharHandler mainCharHandler;
	
	private bool bTapToRestart;

	// Use this for initialization
	void Start ()
	{
		mainCharHandler = GetComponent<MainCharHandler>();
		elhSign.Play("ELHHidden");
	}
	
	void Update ()
	{
		if (bTapToRestart)
		{
			if ((Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
			{
				bTapToRestart = false;
				elhSign.Play("ELHHidden");
				mainCharHandler.restartGameTransition();
			}
		}
	}
	
	public void playGameOver()
	{
		elhSign.Play("ELHGameOver");
	}
	
	public void playTimeUp()
	{
		elhSign.Play("ELHTimeUp");
	}
	
	public void showELH(int highScore, int totalScore)
	{
		scoreText.text = totalScore.ToString();
		bestText.text = highScore.ToString();
		scoreBar.playAnimAppear();
		bTapToRestart = true;
	}
}
