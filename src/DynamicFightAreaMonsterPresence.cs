/// <summary>
/// Five ordered levels of monster density, from VeryLittle (0) up to VeryMuch (4).
/// </summary>
public enum DynamicFightAreaMonsterPresence
{
	VeryLittle,
	Little,
	Normal,
	Much,
	VeryMuch
}
