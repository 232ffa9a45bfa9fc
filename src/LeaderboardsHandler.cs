using UnityEngine;

public class LeaderboardsHandler : PortalButtonHandler
{
	public void showLeaderboards()
	{
		playButtonTap();
		Social.ShowLeaderboardUI();
	}
}
