/*
 * Holds shared tuning numbers for combat, status effects, regeneration, leveling, equipment load,
 * the store and monster scaling. The numbers are kept in the ObscuredInt, ObscuredFloat and
 * ObscuredLong types from CodeStage.AntiCheat, which convert implicitly to and from plain numbers.
 * The fields above StoreChangeLevelRate are readonly statics; StoreChangeLevelRate and every field
 * after it are plain statics that any code can reassign at runtime. GetBonusValuePerItemLevel
 * turns an item bonus type and an item level into a whole-number bonus.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class GameConstants
{


    public readonly static ObscuredInt BleedDamageFP = 150;
    public readonly static ObscuredInt BleedAddTickAmount = 30;
    public readonly static ObscuredInt BleedMeterDecreaseTick = 1;

    public readonly static ObscuredInt PoisonDamageFP = 20;
    public readonly static ObscuredInt PoisonAddTickAmount = 25;
    public readonly static ObscuredInt PoisonMeterDecreaseTick = 8;

    public readonly static ObscuredInt SPCostDualStrike = 25;
    public readonly static ObscuredInt SPPerFreeStrike = 17;
    public readonly static ObscuredInt SkillPointsPerLevel = 4;
    public readonly static ObscuredInt MaxNumberOfAbilityPointsPerAbility = 10;
    public readonly static ObscuredLong StepsNeededBeforeDynamicFightCanStartThreshold = 100;

    public readonly static ObscuredInt MaxHealth = 50;

    public readonly static ObscuredInt FocusRegen = 10;
    public readonly static ObscuredInt FocusRegenQueueExtra = 20;
    public readonly static ObscuredInt StaminaRegen = 15;

    public readonly static ObscuredInt MaxFocus = 60;
    public readonly static ObscuredInt MaxStamina = 80;
    public readonly static ObscuredInt StartingStamina = 5;
    public readonly static ObscuredInt StartingFocus = 20;

    public readonly static ObscuredInt CritDamageBonus = 150;
    public readonly static ObscuredInt BaseCritChance = 2;
    public readonly static ObscuredInt DodgeChance = 5;

    public readonly static ObscuredFloat MaxWeight = 50f;
    public readonly static ObscuredInt HealthIncreasePerLevel = 5;


    /// <summary>
    /// The three equipment load thresholds rise from 0.5 through 0.75 to 1.
    /// </summary>
    public readonly static ObscuredFloat EquipLoadLight = 0.5f;
    public readonly static ObscuredFloat EquipLoadMedium = 0.75f;
    public readonly static ObscuredFloat EquipLoadHeavy = 1f;
    public static ObscuredInt StoreChangeLevelRate = 2;
    public static ObscuredInt StoreChangeQuestRate = 12;
    public static Color CantAffordColor = Color.red;
    public static ObscuredInt MonsterAttackValuePerLevel = 3;
    public static ObscuredInt MonsterAttackValueBase = 2;
    public static ObscuredFloat MonsterDamageRangePerLevel = 0.1f;
    public static ObscuredInt MonsterHealthPerLevel = 35;
    public static ObscuredFloat XpPerLevelFromEnemy = 7;
    public static ObscuredFloat GoldPerLevelFromEnemyMin = 1f;
    public static ObscuredFloat GoldPerLevelFromEnemyMax = 1.5f;
    /// <summary>
    /// Each type's formula is computed as a float and then converted with Convert.ToInt32, which
    /// rounds halves to the nearest even integer instead of truncating. A type with no case leaves
    /// value at 0 and returns 0. Nothing bounds itemLevel, so zero or negative levels go straight
    /// through the formulas.
    /// </summary>
    public static ObscuredInt GetBonusValuePerItemLevel(ItemBonusType type, int itemLevel)
    {
        float value = 0;
        switch (type)
        {
            case ItemBonusType.BlockChance:
                value = 2 * itemLevel;
                break;
            // Blunt, piercing and slashing damage share the same formula of 5 per level plus 5, so
            // level 3 gives 20.
            case ItemBonusType.BluntDamage:
                value = 5 * itemLevel + 5;
                break;
            // At level 3 this is 4.5, which Convert.ToInt32 rounds to 4; at level 5, 7.5 becomes
            // 8.
            case ItemBonusType.CriticalChance:
                value = 1.5f *itemLevel;
                break;
            case ItemBonusType.CriticalHitDamage:
                value = 7 * itemLevel;
                break;
            case ItemBonusType.DodgeChance:
                value = 1 * itemLevel;
                break;
            case ItemBonusType.EquipmentMaxWeight:
                value = 2 * itemLevel;
                break;
            case ItemBonusType.FocusRegen:
                // Takes the ceiling of 0.4 per level: level 1 gives 1 and level 3 gives ceil(1.2)
                // = 2.
                value = Mathf.CeilToInt(0.4f * itemLevel);
                break;
            case ItemBonusType.GoldDrop:
                value = 3 * itemLevel + 2;
                break;
            case ItemBonusType.HealthRegen:
                value = 1 * itemLevel;
                break;
            case ItemBonusType.ItemDropRate:
                value = 1 * itemLevel;
                break;
            case ItemBonusType.MaxFocus:
                value = 2 * itemLevel;
                break;
            case ItemBonusType.MaxHealth:
                value = 5 * itemLevel ;
                break;
            case ItemBonusType.MaxStamina:
                value = 2 * itemLevel;
                break;
            case ItemBonusType.PiercingDamage:
                value = 5 * itemLevel + 5;
                break;
            case ItemBonusType.SlashinDamage:
                value = 5 * itemLevel+ 5;
                break;
            case ItemBonusType.StaminaRegen:
                // The ceiling term is multiplied by the level again, so the bonus grows with the
                // square of the level: level 3 gives 2 * 3 = 6, and level 5 gives 2 * 5 = 10.
                value = Mathf.CeilToInt(0.4f * itemLevel)*itemLevel;
                break;
            case ItemBonusType.StunChance:
                // Mathf.RoundToInt sends a .5 to the even integer, so level 1 gives 0 + 2 = 2 and
                // level 3 gives round(1.5) = 2, plus 2, which is 4.
                value = Mathf.RoundToInt(0.5f * itemLevel) + 2;
                break;
            case ItemBonusType.WeaponDamage:
                value = 2 * itemLevel + 5;
                break;
        }
        // The int converts implicitly to the ObscuredInt return type.
        return Convert.ToInt32(value);
    }
}
