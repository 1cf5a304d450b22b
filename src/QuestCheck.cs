using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// What just happened in the world, handed to the active quest parts; each part looks at the
/// members it cares about. Unset members keep their "none" value (0), which matches nothing.
/// </summary>
public class QuestCheck
{
	public WorldObjectId TalkerId;
	public WorldEventId eventId;
	public WorldEventStatus evensStatus;
	public WorldInformationCategory Category;
	public List<ObscuredInt> MonsterKilledId = new List<ObscuredInt>();
	public int AmountOfMonstersKilled;
	public WorldPartId worldPartId;
}
