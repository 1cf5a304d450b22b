/*
 * A hand-held item whose attacks are HandHeldAction entries, loaded from the JSON "actions" array
 * after the base Item fields. Loading also builds a default action from the first entry, which
 * getAttacksSummary needs for its name line. Actions are shown in ascending StaminaCost order.
 * DamagePer10SP feeds both each action's damage and the item's price through ItemSpecificValue.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes; 
using System.Collections.Generic;
using System.Linq;

public class HandHeld : Item
{
    public List<HandHeldAction> actions = new List<HandHeldAction>();
		/// <summary>
		/// Built by createHandHeldDefaultAction; it stays null when no actions were loaded.
		/// </summary>
		public HandHeldAction defaultAction;
		public HandHeld()
		{
				PrimaryType = PrimaryType.HandHeld;
		}

		public ObscuredFloat DamagePer10SP { get; set;}
		public WeaponType weaponType { get; set; }
		public HeldInHand heldInHand { get; set; }

		/// <summary>
		/// Every underscore gets the hand marker: "sword_iron" becomes "sword_l_iron", and "a_b_c"
		/// becomes "a_l_b_l_c".
		/// </summary>
		public string getPrefabNameLeft() { return Prefab.Replace("_", "_l_"); }
		public string getPrefabNameRight() { return Prefab.Replace("_", "_r_"); }
		
		/// <summary>
		/// Adds DamagePer10SP plus DamagePer10SP^2.41, times the action-count factor, to Cost. For
		/// example, damage 10 with three actions gives (10 + 257.0) × 1.1 ≈ 293.7.
		/// </summary>
		public override ObscuredFloat ItemSpecificValue()
		{
			var actionModifier = GetActionCountModifier();
			return ((float)DamagePer10SP + (float)Math.Pow(DamagePer10SP, 2.41f)) * actionModifier;
		}

		/// <summary>
		/// Two actions add 5 % and three add 10 %; zero, one, or four or more leave the price
		/// unchanged.
		/// </summary>
		private float GetActionCountModifier()
		{
			if (actions.Count == 0)
			{
				return 1f;
			} 
			if (actions.Count == 1)
			{
				return 1f;
			} 
			if (actions.Count == 2)
			{
				return 1.05f;
			} 
			if (actions.Count == 3)
			{
				return 1.1f;
			}
			
			return 1f;		
	}

	/// <summary>
	/// Needs at least one action. The default copies class, spread and damage type from the first
	/// action in JSON order, not the cheapest one, and takes modifier 1 and the item's name. Its
	/// StaminaCost stays 0.
	/// </summary>
	public void createHandHeldDefaultAction()
		{
			var firstStandardAction = actions[0];
			this.defaultAction = new HandHeldAction
			{ 
				ActionName = Name,
				BattleActClass = firstStandardAction.BattleActClass,
				DamageModifier = 1.0f, 
				DamageSpread = firstStandardAction.DamageSpread,
				DamageType = firstStandardAction.DamageType,
				isDefaultAction = true 				
			};
		}

		public override void LoadFromJson(JSONObject data)
		{
			base.LoadFromJson(data);
	 
			DamagePer10SP = H.GetJsonFloat(data, "damagePer10SP", 1);
			weaponType = H.ParseEnum<WeaponType>(H.GetJsonString(data, "weaponType", "None"));
			heldInHand = H.ParseEnum<HeldInHand>(H.GetJsonString(data, "heldInHand", "Both"));

			foreach (JSONObject element in data["actions"].list)
			{
				var handHeldAction = HandHeldActionLoadFromJson(element);
				if (handHeldAction != null)
				{
					actions.Add(handHeldAction);
				}
			}

			if (actions.Count > 0)
				createHandHeldDefaultAction();
		}

		HandHeldAction HandHeldActionLoadFromJson(JSONObject actionJson)
		{
			var action = new HandHeldAction();
			action.ActionName = H.GetJsonString(actionJson, "actionName", "Missing");
			action.BattleActClass = H.ParseEnum<BattleActClass>(H.GetJsonString(actionJson, "battleActClass", "Swing"));
			action.DamageType = H.ParseEnum<DamageType>(H.GetJsonString(actionJson, "damageType", "Blunt"));
			action.DamageModifier = H.GetJsonFloat(actionJson, "damageModifier", 1.0f);
			action.DamageSpread = H.GetJsonFloat(actionJson, "damageSpread", 0f);
			action.StaminaCost = H.GetJsonInt(actionJson, "staminaCost", 10);

			return action;
		}

		/// <summary>
		/// Builds color-tagged text. It starts with an optional name line showing the default
		/// action's damage range. Each action follows in StaminaCost order, showing a single value
		/// when min and max round equal, with blank lines between actions. Bonuses come last, one
		/// per line. Max damage includes skill modifiers; min does not.
		/// </summary>
		public string getAttacksSummary(HandHeld compareItem = null,bool includeName = true, bool includeBonuses = true)
		{
			string summary = string.Empty;
			if (includeName)
			{
					summary += NameColorTagged + "\n" +
								"Dmg: " + defaultAction.GetMinDamage(this) + "-" +
								defaultAction.GetMaxDamage(this) + "\n\n";
			}

			var compareIndex = 0; 

			summary += "[838b8b]Combo Attacks:[-]\n";
			foreach (var action in actions.OrderBy(x => x.StaminaCost))
			{
				HandHeldAction compareAction = null;
				if (compareItem != null)
				{
						compareAction = compareItem.GetActionForPresentation(compareIndex++);
				}
				summary += action.ActionName + " - " + action.DamageType + "\n";
				if (action.GetMinDamage(this) == action.GetMaxDamage(this))
				{
						summary += "[CA6868]" + action.GetDamage(this) + " Dmg[-]";
				}
				else
				{
						summary += "[CA6868]" + action.GetMinDamage(this) + "-" + action.GetMaxDamage(this) + " Dmg[-]";
				}
				summary += "\n";
				summary += "[6E9DD8FF]" + action.StaminaCost + " Stamina[-]";
				if(action != actions.OrderBy(x => x.StaminaCost).Last())
				{
						summary += "\n\n";
				}
			}
			 
			if(includeBonuses)
			{
					if (Bonuses != null && Bonuses.Count > 0)
					{
							summary += "\n\n[838b8b]Bonus:[-]\n";

							foreach (var bonus in Bonuses)
							{
									summary += bonus.Display();

									if (bonus != Bonuses.Last())
									{
											summary += "\n";
									}
							}
					}
			}
			return summary;
		}

		/// <summary>
		/// Sums the values of all StunChance bonuses, giving 0 when there are none.
		/// </summary>
		public float getStunChance()
		{
			var stunChance = 0f;
			Bonuses.Where(x => x.itemBonusType == ItemBonusType.StunChance)
				.ToList().ForEach(x => stunChance += x.GetBonusValue());
			return stunChance;
		}

		/// <summary>
		/// DamagePer10SP divided by ten and rounded to one decimal, so 47 gives 4.7.
		/// </summary>
		public float getDPS()
		{
			return (float)Math.Round((DamagePer10SP /10f), 1);
		}

		/// <summary>
		/// Indexes the StaminaCost-sorted list; an index past the end returns the costliest action.
		/// </summary>
		public HandHeldAction GetActionForPresentation(int index)
		{
			var sortedList = actions.OrderBy(x => x.StaminaCost).ToList();
			if (sortedList.Count > index)
			{
				return sortedList[index];
			}
			return sortedList[sortedList.Count - 1];
		}
}
