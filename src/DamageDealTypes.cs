/// <summary>
/// Damage kinds and how well each lands; DamageType.None is 999.
/// </summary>
public enum DamageEffectiveness{
	Neutral,
	Effective,
	Ineffective,

}

public enum DamageType{
	Blunt,
	Piercing,
	Slashing,
	Magic,
	Dark,
	Fire,
	Lightning,
	Poison,
	Bleed,
	Special,
	None = 999
}
