/// <summary>
/// Ability trees: Instinct, Control and the pillar-given Might; Weapon marks a weapon's own act.
/// </summary>
public enum AbilityType
{
	Instinct,
	Control,
	Might,
	Weapon
}
