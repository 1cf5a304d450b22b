/// <summary>
/// Reports a quest's start, update or completion together with its segment and the player's level.
/// </summary>
public interface IAnalyticsController
{
	void QuestProgress (int questId, int questSegmentId, int playerLevel, QuestAnalyticEvent qae);
}
