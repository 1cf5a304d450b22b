/*
 * Defines item bonuses. Each concrete class stores one numeric bonus for one ItemBonusType. Most
 * classes look the value up from the item level through GameConstants.GetBonusValuePerItemLevel.
 * ItemBonusHealth, ItemBonusMaxStamina and ItemBonusStaminaRegen instead receive the value
 * directly. GetTypeFromBonusType turns an enum value into a newly built bonus object, and
 * SetBonusFromItemTool can later overwrite the value it computed. Callers read the number as a
 * float through GetBonusValue and a label through Display. Values are held in ObscuredInt or
 * ObscuredFloat fields from the CodeStage Anti-Cheat library, which keep them encoded in memory
 * and convert implicitly to plain numbers. Only the Health and MaxHealth bonuses change the
 * character in ApplyBonus; all the others leave it empty.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;

/// <summary>
/// Base for every bonus; each subclass assigns itemBonusType in its constructor and keeps its value
/// in a single obscured field.
/// </summary>
public abstract class ItemBonus : ItemBonusInterface
{
    public ItemBonusType itemBonusType;
    /// <summary>
    /// Defaults to 0 and is assigned through SetRequiredNumberOfSetItemsForBonus or the public
    /// setter.
    /// </summary>
    public int RequiredNumberOfSetItemsForBonus { get; set; }

    /// <summary>
    /// Returns this so the call can chain onto a freshly built bonus, e.g.
    /// GetTypeFromBonusType(type, level, 0).SetRequiredNumberOfSetItemsForBonus(2); chaining onto a
    /// null factory result throws NullReferenceException.
    /// </summary>
    public ItemBonus SetRequiredNumberOfSetItemsForBonus(int requirement)
    {
        RequiredNumberOfSetItemsForBonus = requirement;
        return this;
    }

    /// <summary>
    /// The two implementations that act, Health and MaxHealth, ignore the PlayerData argument and
    /// work on Character.Instance instead.
    /// </summary>
    public abstract void ApplyBonus(PlayerData playerData);
    /// <summary>
    /// Replaces the level-derived value; subclasses with an int field truncate toward zero, so 7.9
    /// stores 7 and -2.5 stores -2, while the Health bonus keeps the float as given.
    /// </summary>
    public abstract void SetBonusFromItemTool(float value);
    /// <summary>
    /// Returns the stored value widened to float, whatever field type the subclass uses.
    /// </summary>
    public abstract float GetBonusValue();

    /// <summary>
    /// Falls back to the runtime type name, e.g. "ItemBonusBlockChance" for a class without a
    /// namespace; every subclass here overrides it with a labelled value.
    /// </summary>
    public virtual string Display()
    {
        return this.GetType().ToString();
    }

    /// <summary>
    /// Builds a new bonus for the given type. itemLevel feeds the level-based constructors, and
    /// rawValue is read only by the Health case, which stores it as the percentage itself. Enum
    /// members without a case return null, so callers must check the result.
    /// </summary>
    public static ItemBonus GetTypeFromBonusType(ItemBonusType bonusToAdd, int itemLevel, float rawValue)
    {
        switch (bonusToAdd)
        {
            case ItemBonusType.CriticalChance:
                return new ItemBonusCritChance(itemLevel);
            case ItemBonusType.MaxHealth:
                return new ItemBonusMaxHealth(itemLevel);
            case ItemBonusType.Health:
                return new ItemBonusHealth(rawValue);
            case ItemBonusType.FocusRegen:
                return new ItemBonusFocusRegen(itemLevel);
            case ItemBonusType.CriticalHitDamage:
                return new ItemBonusCritDamage(itemLevel);
            case ItemBonusType.StunChance:
                return new ItemBonusStunChance(itemLevel);
            case ItemBonusType.BlockChance:
                return new ItemBonusBlockChance(itemLevel);
            case ItemBonusType.DodgeChance:
                return new ItemBonusDodgeChance(itemLevel);
            case ItemBonusType.BluntDamage:
                return new ItemBonusBluntDamage(itemLevel);
            case ItemBonusType.PiercingDamage:
                return new ItemBonusPiercingDamage(itemLevel);
            case ItemBonusType.SlashinDamage:
                return new ItemBonusSlashingDamage(itemLevel);
            case ItemBonusType.WeaponDamage:
                return new ItemBonusWeaponDamage(itemLevel);
            case ItemBonusType.GoldDrop:
                return new ItemBonusGoldDrop(itemLevel);
            case ItemBonusType.ItemDropRate:
                return new ItemBonusItemDropRate(itemLevel);
            // StaminaRegen builds an ItemBonusFocusRegen, so the returned object reports
            // FocusRegen as its type, and its value is looked up with FocusRegen as the key.
            case ItemBonusType.StaminaRegen:
                return new ItemBonusFocusRegen(itemLevel);
            case ItemBonusType.HealthRegen:
                return new ItemBonusHealthRegen(itemLevel);
            case ItemBonusType.EquipmentMaxWeight:
                return new ItemBonusEquipmentMaxWeight(itemLevel);
            // MaxStamina and MaxFocus both produce ItemBonusMaxFocus, whose itemBonusType is
            // MaxFocus.
            case ItemBonusType.MaxStamina:
                return new ItemBonusMaxFocus(itemLevel);
            case ItemBonusType.MaxFocus:
                return new ItemBonusMaxFocus(itemLevel);
            // Any enum member not listed above ends here and yields null rather than an exception.
            default:
                return null;
        }
    }
}

public class ItemBonusBlockChance : ItemBonus
{
    public ObscuredInt BlockChance;

    public ItemBonusBlockChance(int itemLevel)
    {
        // itemBonusType must be assigned before the lookup on the next line, because that lookup
        // reads it as its key; swapping the two lines would query with the field's default value.
        itemBonusType = ItemBonusType.BlockChance;
        BlockChance = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    /// <summary>
    /// Has no effect on the player; the bonus is read through GetBonusValue, Display or the public
    /// field.
    /// </summary>
    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        // Truncates toward zero, so a tool value of 4.6 stores 4.
        BlockChance = (int)value;
    }

    public override float GetBonusValue()
    {
        return BlockChance;
    }

    public override string Display()
    {
        // A value of 5 renders as "Block Chance: +5%".
        return "Block Chance: +" + BlockChance + "%";
    }
}

public class ItemBonusBluntDamage : ItemBonus
{
    public ObscuredInt BluntDamageBonus;

    /// <summary>
    /// Takes a plain int level while some siblings take ObscuredInt; the factory's int argument
    /// fits both through implicit conversion.
    /// </summary>
    public ItemBonusBluntDamage(int itemLevel)
    {
        itemBonusType = ItemBonusType.BluntDamage;
        BluntDamageBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        BluntDamageBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return BluntDamageBonus;
    }

    public override string Display()
    {
        return "Blunt Dmg: +" + BluntDamageBonus + "%";
    }
}

public class ItemBonusCritChance : ItemBonus
{
    public ObscuredInt CritChanceBonus;

    /// <summary>
    /// Declared with an ObscuredInt level; the int passed by GetTypeFromBonusType converts to it
    /// implicitly.
    /// </summary>
    public ItemBonusCritChance(ObscuredInt itemLevel)
    {
        itemBonusType = ItemBonusType.CriticalChance;
        CritChanceBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData) { }
    public override void SetBonusFromItemTool(float value)
    {
        CritChanceBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return CritChanceBonus;
    }

    public override string Display()
    {
        return "Crit. Chance: +" + CritChanceBonus + "%";
    }
}

public class ItemBonusCritDamage : ItemBonus
{
    public ObscuredInt CritDamageBonus;

    public ItemBonusCritDamage(ObscuredInt itemLevel)
    {
        itemBonusType = ItemBonusType.CriticalHitDamage;
        // Same ordering rule as the other level-based bonuses: the type is set first because the
        // lookup keys on it.
        CritDamageBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        CritDamageBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return CritDamageBonus;
    }

    public override string Display()
    {
        return "Crit. Dmg: +" + CritDamageBonus + "%";
    }
}

public class ItemBonusDodgeChance : ItemBonus
{
    public ObscuredInt DodgeChanceBonus;

    public ItemBonusDodgeChance(int itemLevel)
    {
        itemBonusType = ItemBonusType.DodgeChance;
        DodgeChanceBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        DodgeChanceBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return DodgeChanceBonus;
    }

    public override string Display()
    {
        return "Dodge: +" + DodgeChanceBonus + "%";
    }
}

public class ItemBonusEquipmentMaxWeight : ItemBonus
{
    public ObscuredInt MaxWeightBonus;

    /// <summary>
    /// Uses the same level lookup, but Display reads the result as kilograms, not a percentage.
    /// </summary>
    public ItemBonusEquipmentMaxWeight(ObscuredInt itemLevel)
    {
        itemBonusType = ItemBonusType.EquipmentMaxWeight;
        MaxWeightBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        MaxWeightBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return MaxWeightBonus;
    }

    public override string Display()
    {
        // A value of 20 renders as "Max Equip Load: +20 kg".
        return "Max Equip Load: +" + MaxWeightBonus + " kg";
    }
}

public class ItemBonusFocusRegen : ItemBonus
{
    public ObscuredInt FocusRegenBonus;

    /// <summary>
    /// Also built by the factory for the StaminaRegen case; the constructor sets FocusRegen as the
    /// type either way.
    /// </summary>
    public ItemBonusFocusRegen(ObscuredInt itemLevel)
    {
        itemBonusType = ItemBonusType.FocusRegen;
        FocusRegenBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        FocusRegenBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return FocusRegenBonus;
    }

    public override string Display()
    {
        // Shown as flat focus points, not a percentage.
        return "Focus Regen: +" + FocusRegenBonus + " FP";
    }
}

public class ItemBonusGoldDrop : ItemBonus
{
    public ObscuredInt GoldDropBonus;

    public ItemBonusGoldDrop(ObscuredInt itemLevel)
    {
        itemBonusType = ItemBonusType.GoldDrop;
        GoldDropBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        GoldDropBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return GoldDropBonus;
    }

    public override string Display()
    {
        return "Gold Drop: +" + GoldDropBonus + "%";
    }
}

/// <summary>
/// Holds a percentage of maximum health restored at once, kept as a float so fractional percentages
/// such as 12.5 survive SetBonusFromItemTool.
/// </summary>
public class ItemBonusHealth : ItemBonus
{
    public ObscuredFloat HealthBonus;

    /// <summary>
    /// Takes the percentage directly rather than an item level, so no GameConstants lookup happens.
    /// </summary>
    public ItemBonusHealth(float value)
    {
        itemBonusType = ItemBonusType.Health;
        HealthBonus = value;
    }

    public override void ApplyBonus(PlayerData playerData)
    {
        // Computes the amount as a share of Character.Instance.MaxHealth: MaxHealth 200 with
        // HealthBonus 25 gives 200 × 0.25 = 50. Math.Round rounds exact halves to the even
        // neighbour, so MaxHealth 50 with 25 gives 12.5 and restores 12.
        int amount = (int)Math.Round(Character.Instance.MaxHealth * (HealthBonus / 100f));

        Character.Instance.AddHealth(amount);
    }

    public override void SetBonusFromItemTool(float value)
    {
        HealthBonus = value;
    }

    public override float GetBonusValue()
    {
        return HealthBonus;
    }

    public override string Display()
    {
        // Prints the raw percentage with a space before the percent sign, e.g. "Restore 25 % of
        // Max HP".
        return "Restore " + HealthBonus + " % of Max HP";
    }
}

public class ItemBonusHealthRegen : ItemBonus
{
    public ObscuredInt HealthRegenBonus;

    public ItemBonusHealthRegen(ObscuredInt itemLevel)
    {
        itemBonusType = ItemBonusType.HealthRegen;
        HealthRegenBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        HealthRegenBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return HealthRegenBonus;
    }

    public override string Display()
    {
        // Shown as flat health points, not a percentage.
        return "Health Regen: +" + HealthRegenBonus + " HP";
    }
}

public class ItemBonusItemDropRate : ItemBonus
{
    public ObscuredInt DropRateBonus;

    public ItemBonusItemDropRate(ObscuredInt itemLevel)
    {
        itemBonusType = ItemBonusType.ItemDropRate;
        DropRateBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        DropRateBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return DropRateBonus;
    }

    public override string Display()
    {
        return "Item Drop: +" + DropRateBonus + "%";
    }
}

public class ItemBonusMaxFocus : ItemBonus
{
    public ObscuredInt MaxFocusBonus;

    public ItemBonusMaxFocus(ObscuredInt itemLevel)
    {
        itemBonusType = ItemBonusType.MaxFocus;
        MaxFocusBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        MaxFocusBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return MaxFocusBonus;
    }

    public override string Display()
    {
        return "Max Focus: +" + MaxFocusBonus + " FP";
    }
}

public class ItemBonusMaxHealth : ItemBonus
{
    public ObscuredInt MaxHealthBonus;

    public ItemBonusMaxHealth(ObscuredInt itemLevel)
    {
        itemBonusType = ItemBonusType.MaxHealth;
        MaxHealthBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData)
    {
        // Both operands are converted to decimal before multiplying, then the product is rounded
        // and cast back to int; a product beyond int range makes that cast throw
        // OverflowException.
        int amount = (int)Math.Round((decimal)Character.Instance.MaxHealth * (decimal)(int)MaxHealthBonus);

        Character.Instance.AddHealth(amount);
    }

    public override void SetBonusFromItemTool(float value)
    {
        MaxHealthBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return MaxHealthBonus;
    }

    public override string Display()
    {
        // The label has no colon or unit, e.g. "Max HP +10".
        return "Max HP +" + MaxHealthBonus;
    }
}

public class ItemBonusMaxStamina : ItemBonus
{
    public ObscuredInt MaxStaminaBonus;

    /// <summary>
    /// Receives the bonus amount directly instead of an item level, so no lookup runs and the order
    /// of the two assignments does not matter.
    /// </summary>
    public ItemBonusMaxStamina(int bonus)
    {
        MaxStaminaBonus = bonus;
        itemBonusType = ItemBonusType.MaxStamina;
    }

    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        MaxStaminaBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return MaxStaminaBonus;
    }

    public override string Display()
    {
        return "Max Stamina: +" + MaxStaminaBonus + " SP";
    }
}

public class ItemBonusPiercingDamage : ItemBonus
{
    public ObscuredInt PiercingDamageBonus;

    public ItemBonusPiercingDamage(int itemLevel)
    {
        itemBonusType = ItemBonusType.PiercingDamage;
        PiercingDamageBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        PiercingDamageBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return PiercingDamageBonus;
    }

    public override string Display()
    {
        return "Piercing Dmg: +" + PiercingDamageBonus + "%";
    }
}

public class ItemBonusSlashingDamage : ItemBonus
{
    public ObscuredInt SlashingDamageBonus;

    public ItemBonusSlashingDamage(int itemLevel)
    {
        // Uses the enum member spelled SlashinDamage, which GetTypeFromBonusType also maps to this
        // class.
        itemBonusType = ItemBonusType.SlashinDamage;
        SlashingDamageBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        SlashingDamageBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return SlashingDamageBonus;
    }

    public override string Display()
    {
        return "Slashing Dmg: +" + SlashingDamageBonus + "%";
    }
}

public class ItemBonusStaminaRegen : ItemBonus
{
    public ObscuredInt StaminaRegenBonus;

    /// <summary>
    /// Like ItemBonusMaxStamina, it stores the given amount as is, with no level lookup.
    /// </summary>
    public ItemBonusStaminaRegen(int bonus)
    {
        StaminaRegenBonus = bonus;
        itemBonusType = ItemBonusType.StaminaRegen;
    }

    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        StaminaRegenBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return StaminaRegenBonus;
    }

    public override string Display()
    {
        return "Stamina Regen: +" + StaminaRegenBonus + " SP";
    }
}

public class ItemBonusStunChance : ItemBonus
{
    /// <summary>
    /// Display shows it as a percentage.
    /// </summary>
    public ObscuredInt StunChance;

    public ItemBonusStunChance(int itemLevel)
    {
        itemBonusType = ItemBonusType.StunChance;
        StunChance = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        StunChance = (int)value;
    }

    public override float GetBonusValue()
    {
        return StunChance;
    }

    public override string Display()
    {
        return "Stun Chance: " + StunChance + "%";
    }
}

public class ItemBonusWeaponDamage : ItemBonus
{
    public ObscuredInt WeaponDamageBonus;

    public ItemBonusWeaponDamage(ObscuredInt itemLevel)
    {
        itemBonusType = ItemBonusType.WeaponDamage;
        // The lookup keys on WeaponDamage, set just before it.
        WeaponDamageBonus = GameConstants.GetBonusValuePerItemLevel(itemBonusType, itemLevel);
    }

    public override void ApplyBonus(PlayerData playerData) { }

    public override void SetBonusFromItemTool(float value)
    {
        WeaponDamageBonus = (int)value;
    }

    public override float GetBonusValue()
    {
        return WeaponDamageBonus;
    }

    public override string Display()
    {
        return "Weapon Dmg: +" + WeaponDamageBonus + "%";
    }
}
