/// <summary>
/// Quest life cycle, from NotStarted (0, the default) through Active to Finished.
/// </summary>
public enum QuestStatus
{
    NotStarted,
    Active,
    Finished
}
