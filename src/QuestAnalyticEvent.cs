/// <summary>
/// Quest analytics stage; it starts at 1, so 0 names no member.
/// </summary>
public enum QuestAnalyticEvent
{
	Started = 1,
	Completed,
	Updated
}
