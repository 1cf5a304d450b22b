/*
 * Defines the whole skill tree and registers each skill with SkillManager. Skills fall into three
 * categories, Vitality, Anger and Deceit, each rooted in one skill without a prerequisite; every
 * other skill names one or more prerequisite skills and a number of required points. The short
 * AddSkill overload wraps a single prerequisite in a list and calls the list overload, which
 * builds the Skill and adds it. Because SkillManager rejects duplicate ids, CreateSkills can run
 * only once per manager.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SkillFactory {

	public static void CreateSkills(){
		// Arguments after the name: modifier, max, category, description text, required points,
		// prerequisite skill or skills, and optional modifierTwo. Root skills like this one omit
		// the prerequisite, so the default SkillId.None is used.
		AddSkill(SkillId.LesserHealth,		"Lesser Health",			2f,3,SkillCategory.Vitality,"+{0} Max HP");
		AddSkill(SkillId.MinorHealth,		"Minor Health",				3f,25,SkillCategory.Vitality,"+{0} Max HP",3,SkillId.LesserHealth);
		AddSkill(SkillId.MajorHealth,		"Major Health",				5f,25,SkillCategory.Vitality,"+{0} Max HP",25,SkillId.MinorHealth);
		AddSkill(SkillId.GreaterHelath,		"Greater Health",			8f,25,SkillCategory.Vitality,"+{0} Max HP",25,SkillId.MajorHealth);

		AddSkill(SkillId.RefreshingCombo,	"Refreshing Combo",			2f,15,SkillCategory.Vitality,"Combo Turns regen {0} extra Focus",3,SkillId.LesserHealth);
		AddSkill(SkillId.HealthyCombo,		"Healthy Combo",			1f,20,SkillCategory.Vitality,"Add {0} HP every combo turn",5,SkillId.RefreshingCombo);
		AddSkill(SkillId.ExtraCombo,		"An extra combo",			5f,10,SkillCategory.Vitality,"{0}% chance to add a free normal attack at the end of the Combo Turn",5,SkillId.HealthyCombo);

		AddSkill(SkillId.MaxFocus,			"Improved Focus",			2f,25,SkillCategory.Vitality,"+{0} Max Focus",3,SkillId.LesserHealth);
		AddSkill(SkillId.FocusRegen,		"Improved Focus Regen",		1f,20,SkillCategory.Vitality,"+{0} Focus Regen Per Turn",8,SkillId.MaxFocus);
		AddSkill(SkillId.FocusedMind,		"Focused Mind",				5f,20,SkillCategory.Vitality,"+{0} Starting Focus",8,SkillId.FocusRegen);

		// Requires the three ends of the Vitality branches. It is one of two skills whose
		// description has a {1} placeholder and whose modifierTwo is nonzero; Berserker is the
		// other.
		AddSkill(SkillId.VampiricTouch,	"Vampiric Touch",			2f, 10,SkillCategory.Vitality, "Gain {0}% of damage dealt with weapons in HP. (Max {1}% of MAX HP per turn)", 20, new List<SkillId>(){SkillId.FocusedMind, SkillId.ExtraCombo, SkillId.GreaterHelath}, 5f);

		AddSkill(SkillId.HardHitter,		"Hard Hitter",				1f,3,SkillCategory.Anger,"+{0} Max DMG for weapons");
		AddSkill(SkillId.PreciseHitter,		"Precise Hitter",			0.5f,20,SkillCategory.Anger,"Chance for critial hit +{0}%",3,SkillId.HardHitter);
		AddSkill(SkillId.HardPreciseHitter,	"Hard Precise Hitter",		5f,30,SkillCategory.Anger,"Critical hits do +{0}% Dmg",8,SkillId.PreciseHitter);
		AddSkill(SkillId.StunningStrike,	"Stunning Strike",			5f,10,SkillCategory.Anger,"Critical hit have a +{0}% chance to stun the target",8,SkillId.HardPreciseHitter);


		AddSkill(SkillId.BluntExpert,		"Blunt Expert",				3f,30,SkillCategory.Anger,"+{0}% Dmg with Blunt weapons",3,SkillId.HardHitter);
		AddSkill(SkillId.SlashExpert,		"Slash Expert",				3f,30,SkillCategory.Anger,"+{0}% Dmg with Slash weapons",3,SkillId.HardHitter);
		AddSkill(SkillId.PiercingExpert,	"Piercing Expert",			3f,30,SkillCategory.Anger,"+{0}% Dmg with Piercing weapons",3,SkillId.HardHitter);

		// Requires all three weapon expert skills, with an explicit modifierTwo of 0.
		AddSkill(SkillId.HarderHitter,		"Harder Hitter",			1f,10,SkillCategory.Anger,"+{0} Max DMG for weapons",15, new List<SkillId>(){SkillId.BluntExpert, SkillId.SlashExpert, SkillId.PiercingExpert}, 0);
		AddSkill(SkillId.Berserker,			"Berserker",				5f,20,SkillCategory.Anger,"+{0}% Dmg when HP is under {1}%",5,SkillId.HarderHitter,25f);

		AddSkill(SkillId.LesserDodge,		"Dodge",					2f,3,SkillCategory.Deceit,"+{0}% chance to dodge enemy attack");
		AddSkill(SkillId.RefreshingDodge,	"Refreshing Dodge",			2f,20,SkillCategory.Deceit,"+{0} focus when succesfully dodging an attack",3,SkillId.LesserDodge);
		AddSkill(SkillId.GreaterDodge,		"Greater Dodge",			1f,30,SkillCategory.Deceit,"+{0}% chance to dodge enemy attack",6,SkillId.RefreshingDodge);
		AddSkill(SkillId.DodgingDeath,		"Dodging Death",			5f,10,SkillCategory.Deceit,"When enemy does killing blow, have {0}% chance to keep 1 HP",10,SkillId.GreaterDodge);

		AddSkill(SkillId.GoldFever,			"Gold Fever",				2f,10,SkillCategory.Deceit,"Get {0}% more gold from enemies",3,SkillId.LesserDodge);
		AddSkill(SkillId.ExperienceFever,	"Experience Fever",			1f,10,SkillCategory.Deceit,"Get {0}% more XP from enemies",4,SkillId.GoldFever);

		AddSkill(SkillId.StrongBack,		"Strong Back",				2f,15,SkillCategory.Deceit,"+{0} Max Equip Load",3,SkillId.LesserDodge);

		AddSkill(SkillId.ExtraPocket,		"Extra Pocket",				1f,1,SkillCategory.Deceit,"+{0} Crafting slot",3,SkillId.StrongBack);
		// Needs ExtraPocket and ExperienceFever as prerequisites, with 1 required point.
		AddSkill(SkillId.Backpacker,	"Backpacker",				1f,1,SkillCategory.Deceit,"+{0} Potion Inventory Slots",1, new List<SkillId>(){SkillId.ExtraPocket, SkillId.ExperienceFever}, 0);

	}

	private static void AddSkill(SkillId id, string name, float modifier, int max, SkillCategory category, string description, int dependantSkillPointsRequired = 0, SkillId skillId = SkillId.None, float modifierTwo = 0)
	{
		// A skill with no prerequisite still gets a one-element list holding SkillId.None rather
		// than an empty list.
		AddSkill(id, name, modifier, max, category, description, dependantSkillPointsRequired, new List<SkillId>(){skillId}, modifierTwo);
	}

	private static void AddSkill(SkillId id, string name, float modifier, int max, SkillCategory category, string description, int dependantSkillPointsRequired, List<SkillId> dependantSkills, float modifierTwo = 0)
	{
		// The Skill constructor takes max and required points before the modifier, a different
		// order from AddSkill's parameters.
		Skill skill = new Skill(id, name, max, dependantSkillPointsRequired,modifier, category, description);
		skill.SetDependentSkill (dependantSkills);
		skill.ModifierTwo = modifierTwo;
		// Throws if a skill with the same id was already added.
		Singleton<SkillManager>.Instance.AddSkill(skill);
	}
}
