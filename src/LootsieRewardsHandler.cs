using UnityEngine;

public class LootsieRewardsHandler : PortalButtonHandler
{
	public void showLootsieRewards()
	{
		playButtonTap();
		Lootsie.showRewardsPage();
	}
}
