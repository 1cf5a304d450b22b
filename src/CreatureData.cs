/*
 * Holds a battle creature's stats and keeps health, focus and stamina within 0 and their maximums.
 * Every write to them invokes OnCreatureDataChange. It also holds attack and armor, ten
 * damage-type resistances built from per-type setters, and lists of active turn and weapon-action
 * effects. Subclasses hook into health writes and damage rolls through virtual methods.
 * InitResistance must run before GetResistances or the bleed and poison getters are used.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CreatureData
{
    public ResitanceSetter BluntResistanceSetter;
    public ResitanceSetter PiercingResistanceSetter;
    public ResitanceSetter SlashingResistanceSetter;
    public ResitanceSetter MagicResistanceSetter;
    public ResitanceSetter DarkResistanceSetter;
    public ResitanceSetter FireResistanceSetter;
    public ResitanceSetter LightningResistancSetter;
    public ResitanceSetter PoisonResistanceSetter;
    public ResitanceSetter BleedResistanceSetter;
    public ResitanceSetter SpecialResistanceSetter;

    /// <summary>
    /// Null until InitResistance fills it.
    /// </summary>
    protected List<Resistance> Resistances;

    public string Name;


    public ObscuredInt Level;
    public Action<CreatureData> OnCreatureDataChange;


    [HideInInspector]
    public ObscuredInt maxHealth = 100;
    [HideInInspector]
    public ObscuredInt maxFocus = 100;
    [HideInInspector]
    public ObscuredInt maxStamina = 100;

    [HideInInspector]
    public ObscuredInt previousHealthValueAnimated = 100;
    [HideInInspector]
    public ObscuredInt previousFocusValueAnimated = 100;
    [HideInInspector]
    public ObscuredInt previousStaminaValueAnimated = 100;

    /// <summary>
    /// Get a reference transform to work with FX. 
    /// This should be placed on the sprite reference object as a child.
    /// </summary>
    public Transform transformAnchor;

    public ObscuredInt AttackMin { get; set; }

    public ObscuredInt AttackMax { get; set; }

    public ObscuredInt Armor { get; set; }


    public void InitResistance()
    {
        var Blunt = Resistance.GetDefaultResistance(DamageType.Blunt, BluntResistanceSetter);
        var Piercing = Resistance.GetDefaultResistance(DamageType.Piercing, PiercingResistanceSetter);
        var Slashing = Resistance.GetDefaultResistance(DamageType.Slashing, SlashingResistanceSetter);
        var Magic = Resistance.GetDefaultResistance(DamageType.Magic, MagicResistanceSetter);
        var Dark = Resistance.GetDefaultResistance(DamageType.Dark, DarkResistanceSetter);
        var Fire = Resistance.GetDefaultResistance(DamageType.Fire, FireResistanceSetter);
        var Lightning = Resistance.GetDefaultResistance(DamageType.Lightning, LightningResistancSetter);
        var Poison = Resistance.GetDefaultResistance(DamageType.Poison, PoisonResistanceSetter);
        var Bleed = Resistance.GetDefaultResistance(DamageType.Bleed, BleedResistanceSetter);
        var Special = Resistance.GetDefaultResistance(DamageType.Special, SpecialResistanceSetter);
        // Exactly one entry per damage type, ten in all.
        Resistances = new List<Resistance>
        {
            Blunt, Piercing, Slashing, Magic, Dark, Fire, Lightning, Poison, Bleed, Special
        };
    }

    public List<Resistance> GetResistances()
    {
        return Resistances;
    }

    public ObscuredInt Health {
        get 
        {
            // Caps the reading in case maxHealth was lowered after the stored value was set.
            return (health > maxHealth ? maxHealth : health);
        } 
        set {
            health = value;
            // The hook sees the unclamped value first, so it can react to a negative result and
            // rewrite it by reference.
            CheckDodgeDeathSkill(ref health);
            // With maxHealth 100, a write of 130 stores 100 and a write of -20 stores 0.
            if (health < 0) { health = 0; } else if (health > maxHealth) { health = maxHealth; }
            // Listeners are notified on every write, even when the value does not change.
            if (OnCreatureDataChange != null) { OnCreatureDataChange(this); }
        } 
    }
    public virtual void CheckDodgeDeathSkill(ref ObscuredInt health)
    {
            
    }

    [HideInInspector]
    protected ObscuredInt health = 100;
    public ObscuredInt Focus {
        get { return focus; }
        set {
            // Unlike Health, the getter does not re-cap, so only the setter keeps focus within
            // range.
            focus = value; if (focus < 0) { focus = 0; } else if (focus > maxFocus) { focus = maxFocus; }
            if (OnCreatureDataChange != null) { OnCreatureDataChange(this); }
        }
    }
    [HideInInspector]
    protected ObscuredInt focus = 100;
    public ObscuredInt Stamina {
        get { return stamina; }
        set {
            stamina = value; if (stamina < 0) { stamina = 0; } else if (stamina > maxStamina) { stamina = maxStamina; }
            if (OnCreatureDataChange != null) { OnCreatureDataChange(this); }
        } 
    }
    [HideInInspector]
    protected ObscuredInt stamina = 100;

    public List<OverTurnsEffect> dots = new List<OverTurnsEffect>();
    [HideInInspector]
    public ObscuredInt poisonMeter = 0;
    [HideInInspector]
    public ObscuredInt bleedMeter = 0;
    [HideInInspector]
    public ObscuredInt poisonMeterMax = 100;
    [HideInInspector]
    public ObscuredInt bleedMeterMax = 100;

    [HideInInspector]
    public List<OverWeaponActionsEffect> dows = new List<OverWeaponActionsEffect>();

    public int getRandomAttack()
    {
        // The integer overload excludes the maximum: 5 and 10 give 5 to 9.
        return UnityEngine.Random.Range((int)AttackMin, (int)AttackMax);
    }

    public int getHandHeldDamage(HandHeld handHeld, HandHeldAction handHeldAction)
    {
        ObscuredInt rolled = handHeldAction.GetRandomDamage(handHeld);
        // Only valid on a PlayerData instance, or the cast throws. The boost is a fraction, so a
        // roll of 20 with a 0.25 boost gives 20 + 5 = 25, with the bonus truncated to an int.
        rolled = rolled + (int)(rolled * ((PlayerData)this).SharpenWeaponDamageBoost);

        CheckBerserkerSkill(ref rolled);

        // Vampiric touch receives the damage after any berserker change.
        CheckVampiricTouch(rolled);
        return rolled;
    }

    public virtual void CheckBerserkerSkill(ref ObscuredInt rolled)
    {
            
    }

    public virtual void CheckVampiricTouch(int damage)
    {

    }

    public virtual void takeDamage(AttackData attackData) 
    {
    }

    public void healMaxInstant()
    {
        Health = maxHealth;
        // Syncing the animated value keeps a bar from animating up from the old health.
        previousHealthValueAnimated = maxHealth;
    }

    public void heal(int healFor, Transform pointOfImpact)
    {
        // Records the pre-heal value for animation. The Health setter caps any overheal, while the
        // text still shows the requested amount.
        previousHealthValueAnimated = Health;
        Health += healFor;
        MonoSingleton<InBattleText>.Instance.CreateText("Heal for " + healFor, pointOfImpact);
    }

    public virtual float GetBleedResistance()
    {
        // Relies on InitResistance having added the single Bleed entry, because FirstOrDefault
        // returns null when none exists.
        return Resistances.FirstOrDefault(x => x.DamageType == DamageType.Bleed).GetResistance;
    }

    public virtual float GetPoisonResistance()
    {
        return Resistances.FirstOrDefault(x => x.DamageType == DamageType.Poison).GetResistance;
    }
}
