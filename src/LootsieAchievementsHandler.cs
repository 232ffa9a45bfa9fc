using UnityEngine;

public class LootsieAchievementsHandler : PortalButtonHandler
{
	public void showLootsieAchievements()
	{
		playButtonTap();
		Lootsie.showAchievementsPage();
	}
}
