/// <summary>
/// Vampire abilities. The numbers are saved, so they stay fixed. None (0) marks a battle act that
/// is no ability; NoAbility is the same 0, an ability button that was never set up.
/// </summary>
public enum AbilityId
{
	None = 0,
	NoAbility = 0,
	Prepare = 1,
	Fracture = 2,
	Sharpen = 3,
	Bite = 4,
	Backstab = 5,
	Sacrifice = 6,
	Terrify = 7,
	Conjure = 8,
	BatSwarm = 9,
	Revitalize = 10,
	Clarity = 11,
	Vigour = 12,
	Daemon = 13,
	Greed = 14,
	Chaos = 15
}
