/// <summary>
/// Stats an item bonus can raise, from crit and damage to regen and weight.
/// </summary>
public enum ItemBonusType
{
	None,
	CriticalChance,
	MaxHealth,
	FocusRegen,
	CriticalHitDamage,
	StunChance,
	BlockChance,
	DodgeChance,
	BluntDamage,
	PiercingDamage,
	SlashinDamage,
	WeaponDamage,
	GoldDrop,
	ItemDropRate,
	StaminaRegen,
	EquipmentMaxWeight,
	MaxStamina,
	MaxFocus,
	HealthRegen,
	Health
}
