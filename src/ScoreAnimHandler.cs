/*
 * On the object named ComboScore, scoreAnimUpdateCompleted replays ComboScoreAnim; on any other
 * object it does nothing.
 */
using UnityEngine;

public class ScoreAnimHandler : MonoBehaviour
{
	private Animator anim;

	void Start ()
	{
		anim = GetComponent<Animator>();
	}

	public void scoreAnimUpdateCompleted()
	{
		if(name == "ComboScore")
		{
			anim.Play("ComboScoreAnim");
		}
	}
}
