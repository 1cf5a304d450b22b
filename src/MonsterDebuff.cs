/*
 * Enemy act that lowers one player stat, chosen by typeOfDebuff, by value. It plays the trigger
 * and waits secondsDelay, then applies the debuff, shows a floating text and waits one more
 * second. Resistances lose value from every offset with no floor. Max values and regen rates are
 * clamped between a per-stat floor and 1000.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterDebuff : MonsterAct {

	[Header ("Note: This debuff is active for the rest of this battle.")]
	public ObscuredInt value = 5;
	public DebuffType typeOfDebuff;

	public enum DebuffType{
		Armor,
		MaxHealth,
		MaxFocus,
		MaxStamina,
		FocusRegen,
		StaminaRegen,
		Dodge
	}
		

	public override IEnumerator PerformAct(Transform attackEnemyAt, PlayerController playerController, EnemyController enemyController)
	{
		printActName ();
		enemyController.animator.SetTrigger (triggerName);
		yield return new WaitForSeconds (secondsDelay);

		switch (typeOfDebuff) {
		case DebuffType.Armor:
			List <Resistance> resistances = playerController.PlayerData.GetResistances ();
			foreach (Resistance r in resistances) {
				// Each Offset drops by value; with the default of 5, an offset of 10 becomes 5.
				r.Offset = r.Offset - value;
			}
			InBattleText.Instance.CreateText ("Resistances reduced by " + value + "%!", playerController.transform);
			break;
		case DebuffType.MaxHealth:
			// The floor is 20, so maxHealth 22 with value 5 becomes 20, not 17.
			playerController.PlayerData.maxHealth = Mathf.Clamp (playerController.PlayerData.maxHealth - value, 20, 1000);
			playerController.PlayerData.previousHealthValueAnimated++;
			playerController.PlayerData.Health = playerController.PlayerData.Health;//for updating the health UI

			InBattleText.Instance.CreateText ("Max health: -" + value + " HP", playerController.transform);
			break;
		case DebuffType.MaxFocus:
			// Max focus and max stamina both have a floor of 1.
			playerController.PlayerData.maxFocus = Mathf.Clamp (playerController.PlayerData.maxFocus - value, 1, 1000);
			playerController.PlayerData.previousFocusValueAnimated++; //to recalculate the text. big fat hack
			playerController.PlayerData.Focus = playerController.PlayerData.Focus;//for updating the focus UI
			InBattleText.Instance.CreateText ("Max focus: -" + value + " FP", playerController.transform);
			break;
		case DebuffType.MaxStamina:
			playerController.PlayerData.maxStamina = Mathf.Clamp (playerController.PlayerData.maxStamina - value, 1, 1000);
			playerController.PlayerData.previousStaminaValueAnimated++;
			playerController.PlayerData.Stamina = playerController.PlayerData.Stamina;
			InBattleText.Instance.CreateText ("Max Stamina: -" + value + " SP", playerController.transform);
			break;
		case DebuffType.FocusRegen:
			// Focus regen can fall to 0.
			playerController.PlayerData.FocusRegen = Mathf.Clamp (playerController.PlayerData.FocusRegen - value, 0, 1000);
			InBattleText.Instance.CreateText ("Focus Regen: -" + value + " FP", playerController.transform);
			break;
		case DebuffType.StaminaRegen:
			// Stamina regen is floored at 3, so a regen of 5 with value 5 ends at 3.
			playerController.PlayerData.StaminaRegen = Mathf.Clamp (playerController.PlayerData.StaminaRegen - value, 3, 1000);
			InBattleText.Instance.CreateText ("Stamina Regen: -" + value + " SP", playerController.transform);
			break;
		case DebuffType.Dodge:
			// Dodge is floored at 0, and the text shows value as a percentage.
			playerController.PlayerData.DodgeChance = Mathf.Clamp (playerController.PlayerData.DodgeChance - value, 0, 1000);
			InBattleText.Instance.CreateText ("Dodge Chance: -" + value + "%", playerController.transform);
			break;
		}

		// Waits one second after the text is created before the coroutine ends.
		yield return new WaitForSeconds (1f);
	}
}
