/*
 * Starts the rewards SDK in Start and records whether initialization succeeded. setAchievement
 * forwards an achievement name only after that success; otherwise it just logs. The on... methods
 * receive the SDK's callbacks; all of them only log, except onLootsieInitSuccess, which also sets
 * the static ready flag.
 */
using UnityEngine;

public class MyLootsieTester : MonoBehaviour
{
    /// <summary>
    /// Static, so a successful init on any instance enables achievements for every caller.
    /// </summary>
    public static bool bLootsieInit = false;

    /// <summary>
    /// Any value above zero turns on the log lines; zero silences them.
    /// </summary>
    private int debugLevel = 1;

    void Start()
    {
        Lootsie.init("YOUR_LOOTSIE_APP_KEY", this.gameObject);

        if (debugLevel > 0) Debug.Log("\nMyLootsieTester: init\n");
    }

    public void onLootsieInitSuccess()
    {
        if (debugLevel > 0) Debug.Log("\nMyLootsieTester: onLootsieInitSuccess\n");

        bLootsieInit = true;
    }

    public void onLootsieInitFailure()
    {
        if (debugLevel > 0) Debug.Log("\nMyLootsieTester: onLootsieInitFailure\n");
    }

    public void onLootsieBarExpanded()
    {
        if (debugLevel > 0) Debug.Log("\nMyLootsieTester: onLootsieBarExpanded\n");
    }

    public void onLootsieBarClosed()
    {
        if (debugLevel > 0) Debug.Log("\nMyLootsieTester: onLootsieBarClosed\n");
    }

    public void onLootsieFailed()
    {
        if (debugLevel > 0) Debug.Log("\nMyLootsieTester: onLootsieFailed\n");
    }

    public void onLootsieSuccess()
    {
        if (debugLevel > 0) Debug.Log("\nMyLootsieTester: onLootsieSuccess\n");
    }

    public void setAchievement(string name)
    {
        // Calls made before init succeeds are dropped, not queued.
        if (bLootsieInit)
        {
            if (debugLevel > 0) Debug.Log("\nMyLootsieTester: Achievement Reached - " + name + "\n");
            Lootsie.AchievementReached(name);
        }
        else
        {
            if (debugLevel > 0) Debug.Log("\nMyLootsieTester init false\n");
        }
    }
}
