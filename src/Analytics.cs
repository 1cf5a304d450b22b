/*
 * Sends game events to GameAnalytics: quest-part progression starts, deaths keyed by enemy with
 * the player's level as value, lineage choices, the install source as a custom dimension and a
 * one-time intro event.
 */
using GameAnalyticsSDK;
using CodeStage.AntiCheat.ObscuredTypes;

public class Analytics : Singleton<Analytics> {
	public void startQuestPart(string quest, int part)
	{
		// The part is zero-padded to three digits, so part 7 is sent as "007".
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, quest, part.ToString("D3"));
	}

	public void trackDeath(string enemy, int playerLevel)
	{
		GameAnalytics.NewDesignEvent("death:" + enemy, playerLevel);
	}

	public void trackLegitAPKSource(bool legit)
	{
		if (legit)
		{
			GameAnalytics.SetCustomDimension01("Legit");
		}
		else
		{
			GameAnalytics.SetCustomDimension01("Ripped");
		}
	}

	public void trackLineage(string lineage) 
	{
		GameAnalytics.NewDesignEvent("Lineage:" + lineage);
	}

	public void trackWatchedFirstIntro(bool watchedIntro)
	{
		// Only the first call ever sends the event, because the key is set right after, whatever
		// the outcome was.
		if(!ObscuredPrefs.HasKey("WatchedOrSkippedIntro")) {
			GameAnalytics.NewDesignEvent("IntroWatched:" + (watchedIntro ? "Yes" : "No"));
		}
		ObscuredPrefs.SetBool("WatchedOrSkippedIntro", true);
	}
}
