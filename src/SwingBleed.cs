/*
 * Slash that also bleeds. It runs in if move is set, plays the slash trigger, pays its costs and
 * hits after 0.47 seconds. It then adds a bleed effect to the enemy and waits for the effect and
 * the animation before finishing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SwingBleed : HandHeldAct {

	public SwingBleed()
	{
	}

	public override IEnumerator PerformAct(Transform targetPosition, PlayerController playerController, EnemyController enemyController)
	{
		if (move) {
			yield return playerController.StartCoroutine (playerController.characterAnimationController.runToEnemyRoutine (0f));
		}
		if (inHand == HeldInHand.Left) {
			playerController.characterAnimationController.animator.SetTrigger ("SlashL");
		} else {
			playerController.characterAnimationController.animator.SetTrigger ("SlashR");
		}
		ReduceStamina(playerController.PlayerData);
		ReduceFocus (playerController.PlayerData);
		yield return new WaitForSeconds (0.47f);
		AttackData ad = new AttackData ();
		// Damage comes from PlayerData.getHandHeldDamage, not getHandHeldActDamage, and no stun
		// chance is set.
		ad.damage = playerController.PlayerData.getHandHeldDamage(handHeld, handHeldAction);
		ad.damageType = handHeldAction.DamageType;
		ad.critChance = Character.Instance.CriticalChance;
		ad.pointOfImpact = enemyController.defaultMessageAnchor;
		enemyController.EnemyData.takeDamage (ad);
		ad.processAttackOnEnemy (enemyController);
		BleedEffect ote = new BleedEffect (battleController);
		// Bleed per tick scales with the item's damage per 10 SP. A value of 20 gives 2 ×
		// BleedDamageFP, then rounds to an integer.
		ote.bleedDamage = Mathf.RoundToInt(handHeld.DamagePer10SP / 10f * GameConstants.BleedDamageFP);
		ote.bleedTickAmount = GameConstants.BleedAddTickAmount;
		ote.bleedMeterDecreaseTick = GameConstants.BleedMeterDecreaseTick;
		// The bleed is added only after the hit, and awaited through battleController.
		yield return battleController.StartCoroutine (playerController.oteManager.addEffect (playerController.PlayerData, enemyController.EnemyData, ote));
		yield return playerController.StartCoroutine (playerController.characterAnimationController.waitForCurrentAnimationToFinish ());
		PostActEvent ();
	}


}
