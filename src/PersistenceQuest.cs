/// <summary>
/// Saved state of one quest part: its status and id as ints, whether it was skipped, and its
/// progress. The empty constructor leaves defaults.
/// </summary>
public class PersistenceQuest
{
	public int QuestStatus;
	public int QuestPartId;
	public bool Skipped;

	public int Progress;

	public PersistenceQuest()
	{
	}

	public PersistenceQuest (QuestPart questPart)
	{
		QuestStatus = (int) questPart.Status;
		QuestPartId = (int) questPart.Id;
		Skipped = questPart.Skipped;
		Progress = questPart.GetProgress ();
	}
}
