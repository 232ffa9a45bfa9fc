using UnityEngine;

public class AchievementsHandler : PortalButtonHandler
{
	public void showAchievements()
	{
		playButtonTap();
		Social.ShowAchievementsUI();
	}
}
