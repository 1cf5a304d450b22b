/*
 * Builds the fixed catalogue of abilities that AbilityManager.InitAbilites stores. Each entry gets
 * an id, display names, a type, a description whose {0} placeholder receives the computed value, a
 * damage type and numeric tuning values. Some entries then get a level requirement, a second base
 * value, or a getValue1Del lambda that computes the value from (ability, p, level). List order
 * matters, because AbilityManager.GetAbilities returns abilities of one type in this order.
 */
using System.Collections.Generic;

public class AbilityFactory 
{
    public static List<Ability> CreateAbilities()
    {
        var data = new List<Ability>();

        var prepare = new Ability(AbilityId.Prepare, "Prepare", "prepare", AbilityType.Instinct, "Stamina regen +{0}% for 5 turns",30, DamageType.Blunt, 15, 5);
        // AbilityManager.GetAbilityUnlockedByLevel returns the first ability whose
        // LevelRequirement equals a given level. The requirements here are all distinct, so each
        // level finds at most one ability.
        prepare.LevelRequirement = 101;
        prepare.BaseValue2 = 5;
        data.Add(prepare);

        var fracture = new Ability(AbilityId.Fracture, "Fracture", "Fracture", AbilityType.Instinct, "Reduce enemy physical resistance by {0}%",15, DamageType.Blunt, 5, 1);
        fracture.LevelRequirement = 8;
        // Fracture's value grows only with p, as BaseValue1 plus p times Modifier. The character
        // level has no effect.
        fracture.getValue1Del = (ability, p, level) =>
        {
            return ability.BaseValue1+ p * ability.Modifier;
        };
        fracture.BaseValue2 = 3;
        data.Add(fracture);

        var sharpen = new Ability(AbilityId.Sharpen, "Sharpen", "sharpen", AbilityType.Instinct, "Weapon damage +{0}% for 4 attacks", 20, DamageType.Blunt, 50, 5);
        sharpen.LevelRequirement = 1;
        sharpen.BaseValue2 = 4;
        data.Add(sharpen);

        var bite = new Ability(AbilityId.Bite, "Bite", "bite", AbilityType.Instinct, "Bite for {0} damage and regain that as health", 35, DamageType.Blunt, 5 , 1);
        // AbilityManager.GetAbilityUnlockedByLevel skips Bite by id, so Bite is never reported as
        // unlocked by a level, whatever this value is.
        bite.LevelRequirement = -1;
        bite.BaseValue2 = 1;
        // The value is doubled and then raised by a fifth of the level. For example, a base of 5,
        // a modifier of 1, p of 3 and level 10 give (5 + 3) * 2 + 10 / 5 = 18.
        bite.getValue1Del = (ability, p, level) =>
        {
            var val = ability.BaseValue1 + p * ability.Modifier;
            return val * 2 + level / 5;
        };
        data.Add(bite);

        var backstab = new Ability(AbilityId.Backstab, "Backstab", "backstab", AbilityType.Control, "Strike enemy from behind. Each strike has a {0}% chance to trigger a new strike, up to a maximum of 5 strikes.",25, DamageType.Slashing, 50, 2);
        backstab.LevelRequirement = 2;
        backstab.BaseValue2 = 5;
        data.Add(backstab);

        var sacrifice = new Ability(AbilityId.Sacrifice, "Sacrifice", "sacrifice", AbilityType.Control, "Gain {0} extra FP over 5 turns", 25, DamageType.None, 50, 10);
        sacrifice.LevelRequirement = 102;
        sacrifice.BaseValue2 = 5;
        data.Add(sacrifice);

        var terrify = new Ability(AbilityId.Terrify, "Terrify", "terrify", AbilityType.Control, "Reduce all enemy defenses by {0}% for 3 turns",15, DamageType.Dark, 20, 5);
        terrify.LevelRequirement = 100;
        terrify.BaseValue2 = 3;
        data.Add(terrify);

        var conjure = new Ability(AbilityId.Conjure, "Conjure", "conjure", AbilityType.Control, "Cast a Dark Orb for {0} damage", 30, DamageType.Dark, 18, 2);
        conjure.LevelRequirement = 12;
        // The level bonus is truncated by the int cast. At level 7, 7 * 1.5 = 10.5 adds 10, and at
        // level 10 it adds exactly 15.
        conjure.getValue1Del = (ability, p, level) =>
        {
            var val = ability.BaseValue1 + p * ability.Modifier;
            return val + (int) (level * 1.5f);
        };
        data.Add(conjure);

        var swarm = new Ability(AbilityId.BatSwarm, "Bat Swarm", "bat swarm", AbilityType.Control, "Summon a bat swarm for {0} damage over 5 turns", 40, DamageType.Dark, 38, 4);
        swarm.LevelRequirement = 5;
        swarm.BaseValue2 = 5;
        // Swarm adds the plain level to the scaled base. With a base of 5, a modifier of 1, p of 3
        // and level 12, the result is 8 + 12 = 20.
        swarm.getValue1Del = (ability, p, level) =>
        {
            var val = ability.BaseValue1 + p * ability.Modifier;
            return val + level;
        };
        data.Add(swarm);

        // These six Might abilities map to Pillar1 through Pillar6 in
        // AbilityManager.GetMightFromPillarId. AddMightPoint sets their Points to 1 when the
        // matching pillar is unlocked.
        data.Add(new Ability(AbilityId.Revitalize,"Revitalize", "revitalize", AbilityType.Might, "Increase damage with {0}%", 5, DamageType.Blunt, 50, 5));
        data.Add(new Ability(AbilityId.Clarity,"Clarity", "clarity", AbilityType.Might, "Increase damage with {0}%", 5, DamageType.Blunt, 50, 5));
        data.Add(new Ability(AbilityId.Vigour,"Vigour", "vigour", AbilityType.Might, "Increase damage with {0}%", 5, DamageType.Blunt, 50, 5));       
        data.Add(new Ability(AbilityId.Daemon,"Daemon", "daemon", AbilityType.Might, "Increase damage with {0}%", 5, DamageType.Blunt, 50, 5));
        data.Add(new Ability(AbilityId.Greed,"Greed", "greed", AbilityType.Might, "Increase damage with {0}%", 5, DamageType.Blunt, 50, 5));
        data.Add(new Ability(AbilityId.Chaos,"Chaos", "chaos", AbilityType.Might, "Increase damage with {0}%", 5, DamageType.Blunt, 50, 5));

        return data;
    }
}
