/// <summary>
/// Actions a dialog option can trigger, such as shops, quests, fights or world events.
/// </summary>
public enum DialogType{
	None,
	ExitDialog,
	Heal,
	EnterShop,
	WorldEventAccept,
	WorldEventDecline,
	Fight,
	SimpleYes,
	SimpleNo,
	StartQuest,
	StartAnimation,
	TalkInteraction,
	AddWorldInformation,
	OpenInventory,
	OpenQuestLog,
	RequireItem,
	WorldEventMaybe,
	/// <summary>
	/// Marks an answer slot that is not used.
	/// </summary>
	NoAnswer
}
