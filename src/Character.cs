/*
 * Holds the player character's state (gold, experience, level, health, appearance, titles, crafts,
 * world events, world information and visited places) and works out combat and resource stats on
 * demand. Most stat properties are recomputed on every read. Each sums the equipped-item bonuses
 * of one ItemBonusType from the CharacterEquipment singleton, then adds SkillManager modifiers, a
 * GameConstants base and sometimes a lineage bonus. Equipment weight sets an EquipLoad tier. That
 * tier's penalty scales stamina regen and dodge, and an overwhelmed load halves max focus.
 * Get/Load pairs convert collections to and from persistence objects, and the Load methods append
 * to what is already held.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class Character : Singleton<Character>
{
    /// <summary>
    /// Backing value for Health. It may end up above MaxHealth after equipment changes, because
    /// MaxHealth is recomputed on every read.
    /// </summary>
    private ObscuredInt _health;

    public ObscuredInt Gold { get; private set; }
    public ObscuredInt Xp { get; private set; }
    public ObscuredInt Level { get; private set; }
    /// <summary>
    /// Both accessors clamp to MaxHealth, so reads never exceed the current cap. The stored value
    /// is not lowered when the cap drops later: with 120 stored and the cap falling to 100, reads
    /// give 100 while 120 stays in _health.
    /// </summary>
    public ObscuredInt Health
    {
        get
        {
            if (_health > MaxHealth)
            {
                return MaxHealth;
            }
            else
            {
                return _health;
            }
        }
        private set
        {
            _health = value;
            if (_health > MaxHealth)
            {
                _health = MaxHealth;
            }
        }
    }

    public ObscuredString Name { get; private set; }
    public ObscuredString MPName { get; set; }
    public List<ObscuredString> Titles { get; set; }
    public ObscuredString Title { get; set; }
    public string SkinColor { get; set; }
    public string HairColor { get; set; }
    public string EyeColor { get; set; }
    public bool IsFemale { get; set; }
    public int HairStyle { get; set; }
    public int Face { get; set; }
    public LineageEnum Lineage { get; set; }
    public WorldPartId lastValidDeathPlace { get; set; }


    /// <summary>
    /// Returns the first craft whose Index matches, or the default value when none does.
    /// </summary>
    public Craft GetCraft(int index)
    {
        return crafts.Where(x => x.Index == index).FirstOrDefault();
    }

    /// <summary>
    /// Removes the first matching occurrence and does nothing if the craft is absent.
    /// </summary>
    public void RemoveCraft(Craft craft)
    {
        if (crafts.Contains(craft))
        {
            crafts.Remove(craft);
        }
    }

    /// <summary>
    /// No duplicate check is made, so two crafts may share an Index and GetCraft then returns the
    /// earlier one.
    /// </summary>
    public void AddCraft(Craft craft)
    {
        crafts.Add(craft);
    }


    private List<Craft> crafts = new List<Craft>();

    /// <summary>
    /// Keyed by event id as ObscuredInt. Lookups cast WorldEventId to int and rely on implicit
    /// conversion to match these keys.
    /// </summary>
    Dictionary<ObscuredInt, WorldEvent> worldEvents = new Dictionary<ObscuredInt, WorldEvent>();
    List<WorldInformation> worldInformation = new List<WorldInformation>();

    /// <summary>
    /// Each place id maps to itself. Membership is tested by value, and since key equals value, an
    /// Add that follows a false ContainsValue cannot hit a duplicate key.
    /// </summary>
    private Dictionary<WorldPartId, WorldPartId> placesVisited = new Dictionary<WorldPartId, WorldPartId>();

    /// <summary>
    /// Level is set before Health because Health = MaxHealth reads Level. MaxHealth also reads the
    /// equipment and skill singletons, so they must be available when a Character is constructed.
    /// </summary>
    public Character()
    {
        Gold = 0;
        Level = 1;
        Xp = 0;
        Health = MaxHealth;
        HairStyle = 0;
        Face = 0;
        MPName = string.Empty;
        Titles = new List<ObscuredString>();
        Title = string.Empty;
        // Appearance defaults stored as hex strings. The Get*Color methods fall back to the same
        // strings when a value is null.
        SkinColor = "F0E9E4FF";
        HairColor = "FFFFFFFF";
        EyeColor = "404040FF";
    }

    /// <summary>
    /// Ignores None and InTheWild so they are never recorded or persisted as visited places.
    /// </summary>
    public void AddPlaceVisited(WorldPartId worldPartId)
    {
        if(worldPartId == WorldPartId.None || worldPartId == WorldPartId.InTheWild)
        {
            return;
        }

        if (!placesVisited.ContainsValue(worldPartId))
        {
            placesVisited.Add(worldPartId, worldPartId);
        }
    }

    public bool HaveVisitedPlace(WorldPartId worldPartId)
    {
        return placesVisited.ContainsValue(worldPartId);
    }

    /// <summary>
    /// Returns a multiplier, not points. Equipped GoldDrop bonuses are summed and then truncated to
    /// int, the GoldFever modifier is added, and Magistrav adds 2. For example, gear 8 + skill 5 +
    /// lineage 2 = 15, which returns 1.15.
    /// </summary>
    internal float GoldBonus()
    {
        int bonus = (int)Singleton<CharacterEquipment>.Instance.GetAllEquippedItemBonuses()
            .Where(x => x.itemBonusType == ItemBonusType.GoldDrop).Select(x => x.GetBonusValue()).Sum();

        bonus += Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.GoldFever);

        if(Lineage == LineageEnum.Magistrav)
        {
            bonus += 2;
        }


        // Float division keeps the fraction; a negative total would give a multiplier below 1.
        float percentAsDecmialAndPlusOne = 1 + (bonus / 100f);

        return percentAsDecmialAndPlusOne;
    }

    /// <summary>
    /// ExperienceFever skill points plus 5 for Equides, turned into a multiplier: a skill value of
    /// 10 for an Equides character returns 1.15.
    /// </summary>
    internal float XpBonus()
    {
        
        int bonus = Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.ExperienceFever);


        if (Lineage == LineageEnum.Equides)
        {
            bonus += 5;
        }

        float percentAsDecmialAndPlusOne = 1 + (bonus / 100f);

        return percentAsDecmialAndPlusOne;
    }

    /// <summary>
    /// Unlike GoldBonus this returns raw additive points. Magistrav gets +2 here as well.
    /// </summary>
    internal int ItemDropRateBonus()
    {
        int bonus = (int)Singleton<CharacterEquipment>.Instance.GetAllEquippedItemBonuses()
            .Where(x => x.itemBonusType == ItemBonusType.ItemDropRate).Select(x => x.GetBonusValue()).Sum();

        if (Lineage == LineageEnum.Magistrav)
        {
            bonus += 2;
        }

        return bonus;
    }

    public float CurrentEquipmentWeight
    {
        get
        {
            return Singleton<CharacterEquipment>.Instance.GetEquippedGearWeight();
        }
    }

    /// <summary>
    /// Computed as base MaxHealth + truncated gear MaxHealth sum + (Level − 1) ×
    /// HealthIncreasePerLevel + the rounded sum of the four health skills. A level 1 character gets
    /// no level increment, and level 3 gets two increments.
    /// </summary>
    public int MaxHealth
    {
        get
        {
            int bonus = (int)Singleton<CharacterEquipment>.Instance.GetAllEquippedItemBonuses()
                .Where(x => x.itemBonusType == ItemBonusType.MaxHealth).Select(x => x.GetBonusValue()).Sum();
            

            int healthFromLevel = ((int)Level - 1) * GameConstants.HealthIncreasePerLevel;

            int max = GameConstants.MaxHealth + bonus + healthFromLevel;

            List<SkillId> healthSkillIds = new List<SkillId>
            {
                SkillId.LesserHealth,
                SkillId.MinorHealth,
                SkillId.MajorHealth,
                SkillId.GreaterHelath
            };

            max += Singleton<SkillManager>.Instance.GetSkillModifersRounded(healthSkillIds);

            return max;
        }
    }

    /// <summary>
    /// Uses the clamped Health, so the result stays at or below 100 while MaxHealth is positive.
    /// For example, 45 of 60 gives 75.
    /// </summary>
    public int GetHealthPercent()
    {
        return Convert.ToInt32((float)Health / (float)MaxHealth * 100);
    }

    /// <summary>
    /// Reads only the item in the left hand slot. If the lookup or the cast to HandHeld throws, the
    /// exception is swallowed and block chance stays 0.
    /// </summary>
    public int BlockChance
    {
        get
        {
            int block = 0;
            HandHeld shieldItem = null;
            try
            {
                shieldItem = (HandHeld)Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.HandLeft);
            }
            catch (Exception e)
            {
            }

            if (shieldItem != null)
            {
                if (shieldItem.Bonuses.Any(x => x.itemBonusType == ItemBonusType.BlockChance))
                {
                    // Sums every BlockChance bonus on that one item and truncates the total to
                    // int.
                    block = (int)shieldItem.Bonuses.Where(x => x.itemBonusType == ItemBonusType.BlockChance).Select(x => x.GetBonusValue()).Sum();
                }

            }
            return block;
        }

    }

    /// <summary>
    /// Stays a float: gear crit bonuses and the unrounded PreciseHitter modifier are added to the
    /// base without truncation.
    /// </summary>
    public float CriticalChance
    {
        get
        {
            float critChance = GameConstants.BaseCritChance;


            Singleton<CharacterEquipment>.Instance.GetAllEquippedItemBonuses()
                .Where(x => x.itemBonusType == ItemBonusType.CriticalChance).ToList()
                .ForEach(x =>
            {
                critChance += x.GetBonusValue();
            });

            critChance += Singleton<SkillManager>.Instance.GetSkillModifer(SkillId.PreciseHitter);


            return critChance;
        }
    }

    /// <summary>
    /// Tiers are tested in ascending order with inclusive upper bounds, so a fraction exactly equal
    /// to EquipLoadLight counts as Light. This relies on the three thresholds increasing; anything
    /// above EquipLoadHeavy is Overwhelmed.
    /// </summary>
    public EquipLoad EquipLoad
    {
        get
        {
            var percentageOfLoad = GetEquipLoadFraction();

            if (percentageOfLoad <= GameConstants.EquipLoadLight)
            {
                return EquipLoad.Light;
            }
            else if (percentageOfLoad <= GameConstants.EquipLoadMedium)
            {
                return EquipLoad.Medium;
            }
            else if (percentageOfLoad <= GameConstants.EquipLoadHeavy)
            {
                return EquipLoad.Heavy;
            }
            else
            {
                return EquipLoad.Overwhelmed;
            }
        }
    }

    /// <summary>
    /// Multiplier applied by StaminaRegen and DodgeChance. Overwhelmed gives 0, which removes the
    /// base stamina regen and all dodge chance.
    /// </summary>
    public float EquipLoadPenalty
    {
        get
        {
            switch (EquipLoad)
            {
                case EquipLoad.Light:
                    return 1;
                case EquipLoad.Medium:
                    return 0.8f;
                case EquipLoad.Heavy:
                    return 0.6f;
                case EquipLoad.Overwhelmed:
                    return 0.0f;
                default:
                    return 1;
            }
        }
    }

    public int ArmorPoints
    {
        get
        {
            int armor = Singleton<CharacterEquipment>.Instance.GetTotalArmorPoints();
            return armor;
        }
    }

    public int ResistancePoints(DamageType dt)
    {
        return Singleton<CharacterEquipment>.Instance.GetTotalResistancePoints(dt);
    }

    public float ResistancePercentage(DamageType dt)
    {
        return Singleton<CharacterEquipment>.Instance.GetTotalResistancePercentage(dt);
    }

    internal bool HasWorldInformation(int id)
    {
        return worldInformation.Any(x => x.Id == id);
    }

    /// <summary>
    /// Base focus regen plus truncated gear FocusRegen bonuses plus the rounded FocusRegen skill.
    /// Equipment load does not affect it.
    /// </summary>
    public int FocusRegen
    {
        get
        {

            int bonus = (int)Singleton<CharacterEquipment>.Instance.GetAllEquippedItemBonuses()
                .Where(x => x.itemBonusType == ItemBonusType.FocusRegen).Select(x => x.GetBonusValue()).Sum();

            return GameConstants.FocusRegen + bonus + Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.FocusRegen);
        }
    }

    public int StaminaRegen
    {
        get
        {
            // Only the base constant is scaled by the load penalty; gear and HealthyCombo bonuses
            // are added unscaled. For example, base 10 at Medium load gives 8, and +3 from gear
            // gives 11 before the skill.
            int gameConstStaminaRegen = Mathf.RoundToInt(GameConstants.StaminaRegen * EquipLoadPenalty);

            int bonus = (int)Singleton<CharacterEquipment>.Instance.GetAllEquippedItemBonuses()
                .Where(x => x.itemBonusType == ItemBonusType.StaminaRegen).Select(x => x.GetBonusValue()).Sum();

            return gameConstStaminaRegen + bonus + Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.HealthyCombo);
        }
    }

    /// <summary>
    /// Applies only the first bonus of the item, so the item needs at least one. The usable-item
    /// slot is cleared only when an index is passed; without one the inventory is left untouched.
    /// </summary>
    internal void DrinkPotion(UsableItem item, int? UsableItemIndex = null)
    {
        var bonus = item.Bonuses[0];

        bonus.ApplyBonus(null);

        if (UsableItemIndex.HasValue)
        {
            Singleton<CharacterInventory>.Instance.RemoveFromUsableItemSlot(UsableItemIndex.Value);
        }
    }

    /// <summary>
    /// Integer division halves focus when overwhelmed, rounding down: 25 becomes 12.
    /// </summary>
    public int FocusMax
    {
        get
        {

            int bonus = (int)Singleton<CharacterEquipment>.Instance.GetAllEquippedItemBonuses()
                .Where(x => x.itemBonusType == ItemBonusType.MaxFocus).Select(x => x.GetBonusValue()).Sum();

            int focus = GameConstants.MaxFocus + bonus + Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.MaxFocus);

            if(EquipLoad == EquipLoad.Overwhelmed)
            {
                focus = focus / 2;
            }

            return focus;
        }
    }

    /// <summary>
    /// Unlike FocusMax, max stamina ignores equipment load.
    /// </summary>
    public int StaminaMax
    {
        get
        {
            int bonus = (int)Singleton<CharacterEquipment>.Instance.GetAllEquippedItemBonuses()
                .Where(x => x.itemBonusType == ItemBonusType.MaxStamina).Select(x => x.GetBonusValue()).Sum();

            return GameConstants.MaxStamina + bonus + Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.RefreshingCombo);
        }
    }

    public int StartingFocus
    {
        get
        {
            return GameConstants.StartingFocus + Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.FocusedMind);
        }
    }

    public int StartingStamina
    {
        get
        {
            return GameConstants.StartingStamina;
        }
    }

    /// <summary>
    /// Base crit damage plus the gear crit damage sum plus the rounded HardPreciseHitter skill.
    /// </summary>
    public int CriticalHitDamage
    {
        get
        {

            int bonusFromGear = CriticalBonusDamageGear;

            return GameConstants.CritDamageBonus + bonusFromGear + Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.HardPreciseHitter);
        }
    }

    /// <summary>
    /// Kept as a float with no truncation. It is the denominator of GetEquipLoadFraction, so
    /// raising it lowers the load tier.
    /// </summary>
    public float MaxEquipmentWeight
    {
        get
        {
            float bonus = Singleton<CharacterEquipment>.Instance.GetAllEquippedItemBonuses()
                .Where(x => x.itemBonusType == ItemBonusType.EquipmentMaxWeight).Select(x => x.GetBonusValue()).Sum();

            return GameConstants.MaxWeight + bonus + Singleton<SkillManager>.Instance.GetSkillModifer(SkillId.StrongBack);
        }
    }

    /// <summary>
    /// Rounds the scaled value; Mathf.RoundToInt sends exact halves to the even integer. For
    /// example, 13 × 0.6 = 7.8 gives 8, and 15 × 0.8 = 12.
    /// </summary>
    public int DodgeChance
    {
        get
        {
            return Mathf.RoundToInt(DodgeChanceBeforeLoad * EquipLoadPenalty);
        }
    }

    /// <summary>
    /// Dodge before the load penalty: base + truncated gear DodgeChance + the two rounded dodge
    /// skills, plus 2 for Ranjeni.
    /// </summary>
    public int DodgeChanceBeforeLoad
    {
        get
        {
            int dodgeChance = GameConstants.DodgeChance;


            int bonus = (int)Singleton<CharacterEquipment>.Instance.GetAllEquippedItemBonuses()
                .Where(x => x.itemBonusType == ItemBonusType.DodgeChance).Select(x => x.GetBonusValue()).Sum();

            List<SkillId> dodgeSkillIds = new List<SkillId>
            {
                SkillId.LesserDodge,
                SkillId.GreaterDodge
            };


            dodgeChance += bonus + Singleton<SkillManager>.Instance.GetSkillModifersRounded(dodgeSkillIds);

            if(Lineage == LineageEnum.Ranjeni)
            {
                dodgeChance += 2;
            }

            return dodgeChance;
        }
    }

    /// <summary>
    /// Float division. With a zero maximum the result is infinity or NaN, and since every threshold
    /// comparison then fails, EquipLoad reports Overwhelmed.
    /// </summary>
    public float GetEquipLoadFraction()
    {
        return CurrentEquipmentWeight / MaxEquipmentWeight;
    }

    /// <summary>
    /// Gear-only portion of crit damage, shared with CriticalHitDamage.
    /// </summary>
    public int CriticalBonusDamageGear
    {
        get
        {
            int bonus = (int)Singleton<CharacterEquipment>.Instance.GetAllEquippedItemBonuses()
                .Where(x => x.itemBonusType == ItemBonusType.CriticalHitDamage).Select(x => x.GetBonusValue()).Sum();

            return bonus;
        }
    }

    /// <summary>
    /// Gear BluntDamage sum plus the rounded BluntExpert skill; the piercing and slashing bonuses
    /// below follow the same pattern with their own skills.
    /// </summary>
    public int BluntDamageBonus
    {
        get
        {
            int bonus = (int)Singleton<CharacterEquipment>.Instance.GetAllEquippedItemBonuses()
                .Where(x => x.itemBonusType == ItemBonusType.BluntDamage).Select(x => x.GetBonusValue()).Sum();

            return bonus + Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.BluntExpert);
        }
    }

    public int PiercingDamageBonus
    {
        get
        {
            int bonus = (int)Singleton<CharacterEquipment>.Instance.GetAllEquippedItemBonuses()
                .Where(x => x.itemBonusType == ItemBonusType.PiercingDamage).Select(x => x.GetBonusValue()).Sum();

            return bonus + Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.PiercingExpert);
        }
    }

    public int SlashingDamageBonus
    {
        get
        {
            int bonus = (int)Singleton<CharacterEquipment>.Instance.GetAllEquippedItemBonuses()
                .Where(x => x.itemBonusType == ItemBonusType.SlashinDamage).Select(x => x.GetBonusValue()).Sum();

            return bonus + Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.SlashExpert);
        }
    }

    /// <summary>
    /// Gear only; no skill modifier is added.
    /// </summary>
    public int WeaponDamageBonus
    {
        get
        {
            int bonus = (int)Singleton<CharacterEquipment>.Instance.GetAllEquippedItemBonuses()
                .Where(x => x.itemBonusType == ItemBonusType.WeaponDamage).Select(x => x.GetBonusValue()).Sum();

            return bonus;
        }
    }

    /// <summary>
    /// Also accepts negative values and floors the total at 0. The HUD coin display refreshes only
    /// when a Hud instance exists.
    /// </summary>
    public void AddGold(int value)
    {
        Gold = Gold + value;
        if (Gold < 0)
        {
            Gold = 0;
        }
        if (Hud.Instance != null)
        {
            Hud.Instance.SetCoinAmount();
        }
    }

    /// <summary>
    /// Negative amounts are logged and ignored. An overdraw floors at 0, so 30 gold minus 50 leaves
    /// 0.
    /// </summary>
    public void RemoveGold(int value)
    {
        if (value < 0)
        {
            Debug.LogWarning("Cannot remove negative number");
            return;
        }

        Gold = Gold - value;
        if (Gold < 0)
        {
            Gold = 0;
        }
        Hud.Instance.SetCoinAmount();
    }

    /// <summary>
    /// Pass disableHud to add experience without queueing level-up messages.
    /// </summary>
    public void AddXP(int value, bool disableHud = false)
    {
        Xp = Xp + value;
        CheckForLevelUp(disableHud);
    }

    /// <summary>
    /// Recurses until the next level's requirement exceeds Xp, so one large gain can raise several
    /// levels, with one health boost and one set of messages per level.
    /// </summary>
    private void CheckForLevelUp(bool disableHud)
    {
        if (CharacterXpHandler.GetXpRequiredToReachLevel((int)Level + 1) <= Xp)
        {
            Level++;
            // Level is raised first, so MaxHealth already includes the new level's increase when
            // the setter clamps this addition.
            Health += GameConstants.HealthIncreasePerLevel;

            if (!disableHud)
            {
                HUDMessageQueue.Instance.AddMessage("Level Up!", HudMessageType.LevelUp);
                // Looks up an ability tied to the new level; a message is shown only if one
                // exists.
                var ability = AbilityManager.Instance.GetAbilityUnlockedByLevel(Level);
                if (ability != null)
                {
                    HUDMessageQueue.Instance.AddMessage("New Ability - " + ability.Name, HudMessageType.NewAbility);
                }
            }
            CheckForLevelUp(disableHud);
        }
    }

    public void SetName(string name)
    {
        Name = name;
    }

    /// <summary>
    /// Affordable when the cost equals the current gold exactly.
    /// </summary>
    public bool CanAfford(int cost)
    {
        if (Gold >= cost)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Changes Level only: Xp and health are not adjusted. MaxHealth reflects the new level on its
    /// next read.
    /// </summary>
    public void SetLevel(int level)
    {
        Level = level;
    }

    /// <summary>
    /// Builds on the clamped Health. A negative value lowers health, and nothing here stops it
    /// going below zero.
    /// </summary>
    public void AddHealth(int value)
    {
        SetHealthTo(Health + value);
    }

    public void SetHealthTo(int value)
    {
        if (value <= MaxHealth)
        {
            Health = value;
        }
        else
        {
            Health = MaxHealth;
        }
    }


    /// <summary>
    /// Returns the internal list itself, so changes made by callers change the character's state.
    /// </summary>
    public List<WorldInformation> GetWorldInformation()
    {
        return worldInformation;
    }

    /// <summary>
    /// Duplicates are detected by Id and skipped with a log. A new entry triggers a quest
    /// completion check for its category.
    /// </summary>
    public void AddWorldInformation(WorldInformation wi)
    {
        if (worldInformation.Any(x => x.Id == wi.Id))
        {
            H.print("Trying to add world information that already exists");
            return;
        }

        worldInformation.Add(wi);
        var check = new QuestCheck();
        check.Category = wi.Category;
        Singleton<QuestManager>.Instance.QuestFinsihedCheckMany(check);
    }

    /// <summary>
    /// Returns a new filtered list, so callers cannot change the stored collection through it.
    /// </summary>
    public List<WorldInformation> GetWorldInformation(WorldInformationCategory category)
    {
        return worldInformation.Where(x => x.Category == category).ToList();
    }


    public bool HasWorldEvent(WorldEventId WorldEventid)
    {
        return worldEvents.ContainsKey((int)WorldEventid);
    }

    public WorldEventStatus GetWorldEventStatus(WorldEventId WorldEventid)
    {
        if (!worldEvents.ContainsKey((int)WorldEventid))
        {
            return WorldEventStatus.None;
        }

        return worldEvents[(int)WorldEventid].Status;
    }

    /// <summary>
    /// Id 0 is rejected. A new event is published on the message hub and checked against quests; an
    /// existing id is logged, and its stored status is left as it was.
    /// </summary>
    public void AddEvent(WorldEvent worldEvent)
    {
        if(worldEvent.Id == 0)
        {
            H.print("World event id is 0");
            return;
        }

        if (!worldEvents.ContainsKey(worldEvent.Id))
        {
            worldEvents.Add(worldEvent.Id, worldEvent);

            MessageHub.Publish(new TinyNewWorldEventMessage(worldEvent));

            QuestCheck check = new QuestCheck();
            check.eventId = (WorldEventId)(int)worldEvent.Id;
            check.evensStatus = worldEvent.Status;
            Singleton<QuestManager>.Instance.QuestFinsihedCheckMany(check);
        }
        else
        {
            H.print("World event already exists");
        }
    }

    /// <summary>
    /// Only id and status are captured for each event.
    /// </summary>
    public List<PersistenceWorldEvent> GetWorldEvents()
    {
        var retVal = new List<PersistenceWorldEvent>();
        foreach (var item in worldEvents)
        {
            var worldEvent = worldEvents[item.Key];
            retVal.Add(new PersistenceWorldEvent(worldEvent.Id, worldEvent.Status));
        }
        return retVal;

    }

    /// <summary>
    /// Uses Dictionary.Add, which throws if an id repeats in the list or is already held. Unlike
    /// AddEvent, no message is published and no quest check runs.
    /// </summary>
    public void LoadWorldEvents(List<PersistenceWorldEvent> events)
    {
        foreach (var evnt in events)
        {
            worldEvents.Add(evnt.Id, new WorldEvent((WorldEventId)evnt.Id, evnt.Status));
        }
    }


    /// <summary>
    /// Returns a fresh list of the visited ids.
    /// </summary>
    public List<WorldPartId> GetPlacesVisited()
    {
        List<WorldPartId> retVal = new List<WorldPartId>();
        foreach(var item in placesVisited)
        {
            retVal.Add(item.Value);
        }
        return retVal;
    }

    /// <summary>
    /// Goes through AddPlaceVisited, so None, InTheWild and repeated ids are filtered on load too.
    /// </summary>
    public void LoadPlacesVisited(List<WorldPartId> ids)
    {
        foreach(var id in ids)
        {
            AddPlaceVisited(id);
        }
    }

    /// <summary>
    /// Persists only each Id; LoadWorldInformation rebuilds the full objects from
    /// WorldInformationManager.
    /// </summary>
    public List<PersistenceWorldInformation> GetWorldInformationAsPersitentData()
    {
        var retVal = new List<PersistenceWorldInformation>();

        foreach (var item in worldInformation)
        {
            retVal.Add(new PersistenceWorldInformation(item.Id));
        }

        return retVal;
    }

    public List<PersistenceCraft> GetCraftsAsPersitentData()
    {
        var retVal = new List<PersistenceCraft>();

        foreach (var item in crafts)
        {
            retVal.Add(new PersistenceCraft(item));
        }

        return retVal;
    }

    /// <summary>
    /// Rebuilds each craft from its FinishTime, Index and ItemId and appends it without checking
    /// for duplicates.
    /// </summary>
    public void LoadCrafts(List<PersistenceCraft> persistenceCraft)
    {
        foreach (var item in persistenceCraft)
        {
            Craft c = new Craft();
            c.FinishTime = item.FinishTime;
            c.Index = item.Index;
            c.ItemId = item.ItemId;
            crafts.Add(c);
        }
    }

    /// <summary>
    /// Unlike AddWorldInformation there is no duplicate check and no quest check, and whatever the
    /// manager returns for the id is appended.
    /// </summary>
    public void LoadWorldInformation(List<PersistenceWorldInformation> worldInformationToLoad)
    {
        foreach (var item in worldInformationToLoad)
        {
            var wi = Singleton<WorldInformationManager>.Instance.GetWorldInformation(item.Id);
            worldInformation.Add(wi);
        }
    }

    /// <summary>
    /// A null value falls back to the constructor default, while an empty string is passed to the
    /// parser as is. Hair and eye colors below follow the same rule.
    /// </summary>
    public Color GetSkinColor()
    {
        if (SkinColor != null)
        {
            return H.hexStringToColor(SkinColor);
        }
        else
        {
            return H.hexStringToColor("F0E9E4FF");
        }
    }

    public Color GetHairColor()
    {
        if (HairColor != null)
        {
            return H.hexStringToColor(HairColor);
        }
        else
        {
            return H.hexStringToColor("FFFFFFFF");
        }
    }

    public Color GetEyeColor()
    {
        if (EyeColor != null)
        {
            return H.hexStringToColor(EyeColor);
        }
        else
        {
            return H.hexStringToColor("404040FF");
        }
    }
}
