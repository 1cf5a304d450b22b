/// <summary>
/// Weight load tiers, ordered from 0 Light up to 3 Overwhelmed.
/// </summary>
public enum EquipLoad
{
	Light,
	Medium,
	Heavy,
	Overwhelmed
}
