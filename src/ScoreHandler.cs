/*
 * Updates the on-screen scores. It sets the total and combo text meshes with sizes and bump
 * animations, shows the combo panel from 10 and hides it at 0, and drives a life bar through its
 * material's _Cutoff value. Callers pass raw numbers. The class keeps only whether the combo panel
 * is showing and the last total it animated.
 */
using UnityEngine;

public class ScoreHandler : MonoBehaviour
{
	public GameObject totalScore;
	public GameObject comboScore;
	public GameObject lifeBar;
	public ComboScoreBGAnimHandler comboScoreBG;
	public TotalScoreBGAnimHandler totalScoreBG;

	private TextMesh totalScoreMesh, comboScoreMesh;
	private Animator totalScoreAnim, comboScoreAnim;

	private Material lifeBarMaterial;
	
	private int curTotalScore;
	private bool bComboScoreShowing;
	
	// Use this for initialization
	void Start ()
	{
		totalScoreMesh = totalScore.GetComponent<TextMesh>();
		comboScoreMesh = comboScore.GetComponent<TextMesh>();
		
		totalScoreAnim = totalScore.GetComponent<Animator>();
		comboScoreAnim = comboScore.GetComponent<Animator>();
		
		lifeBarMaterial = lifeBar.GetComponent<Renderer>().material;
	}
	
	public void updateComboScore(int comboScore)
	{
		// The panel appears at combo 10, so combos of 1 to 9 are not shown; only 0 hides the panel
		// again.
		if (comboScore >= 10 && !bComboScoreShowing)
		{
			bComboScoreShowing = true;
			comboScoreBG.playAppearAnim();
		}
		else if (comboScore == 0 && bComboScoreShowing)
		{
			hideComboScore();
		}
		
		if (bComboScoreShowing)
		{
			// Smaller font for more digits: 120 up to 99, 110 from 100, 85 from 1000, 70 from
			// 10000.
			if (comboScore >= 10000)
			{
				comboScoreMesh.fontSize = 70;
			}
			else if (comboScore >= 1000)
			{
				comboScoreMesh.fontSize = 85;
			}
			else if (comboScore >= 100)
			{
				comboScoreMesh.fontSize = 110;
			}
			else
			{
				comboScoreMesh.fontSize = 120;
			}
			
			if (comboScore == 200)
			{
				comboScoreBG.playShakeAnim();
			}
			
			comboScoreMesh.text = comboScore.ToString();
			
			if (comboScore != 0)
			{	
				// Plays the twin state when the first one is current, so each update starts a bump
				// from its beginning.
				if (comboScoreAnim.GetCurrentAnimatorStateInfo(0).IsName("ComboScoreUpdateAnim"))
				{
					comboScoreAnim.Play("ComboScoreUpdateAnim2");
				}
				else
				{
					comboScoreAnim.Play("ComboScoreUpdateAnim");
				}
			}
		}
	}
	
	public void updateTotalScore(int totalScore)
	{
		if (totalScore >= 10000)
		{
			totalScoreMesh.fontSize = 55;
		}
		else if (totalScore >= 1000)
		{
			totalScoreMesh.fontSize = 70;
		}
		else
		{
			totalScoreMesh.fontSize = 80;
		}
		
		totalScoreMesh.text = totalScore.ToString();
		
		// No bump for an unchanged total or for the reset to 0.
		if (curTotalScore != totalScore && totalScore != 0)
		{
			curTotalScore = totalScore;
			
			if (totalScoreAnim.GetCurrentAnimatorStateInfo(0).IsName("TotalScoreUpdateAnim"))
			{
				totalScoreAnim.Play("TotalScoreUpdateAnim2");
			}
			else
			{
				totalScoreAnim.Play("TotalScoreUpdateAnim");
			}
		}
	}
	
	public void updateCheckpoint(int curScore, int checkpoint)
	{
		// Maps progress to a cutoff that falls from 1 to 0: with a checkpoint of 10, curScore 0
		// gives 1, 5 gives 0.5 and 10 gives 0, which is raised to 0.005.
		float cutoff = Mathf.Max(0.005f, Mathf.InverseLerp(checkpoint, 0, curScore));
		lifeBarMaterial.SetFloat("_Cutoff", cutoff);
	}

	public void hideComboScore()
	{
		if (bComboScoreShowing)
		{
			bComboScoreShowing = false;
			comboScoreBG.playDisappearAnim();
		}
	}
	
	public void showTotalScore()
	{
		totalScoreBG.playAppearAnim();
	}
	
	public void hideTotalScore()
	{
		totalScoreBG.playDisappearAnim();
	}
}
