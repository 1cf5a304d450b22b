/// <summary>
/// Kinds of HUD message, with None as the default value 0.
/// </summary>
public enum HudMessageType
{
	None,
	Quest,
	EnterCity,
	LevelUp,
	NewAbility,
	MapUpdated,
	Death,
}
