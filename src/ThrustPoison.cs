/*
 * Thrust that also poisons. It runs in if move is set, plays the thrust trigger, pays its costs
 * and hits after 0.45 seconds. It then adds a poison effect to the enemy and waits for the effect
 * and the animation. It does not call PostActEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ThrustPoison : HandHeldAct {

	public ThrustPoison()
	{
	}
	
	public override IEnumerator PerformAct(Transform targetPosition, PlayerController playerController, EnemyController enemyController)
	{
		if (move) {
			yield return playerController.StartCoroutine (playerController.characterAnimationController.runToEnemyRoutine (0f));
		}
		if (inHand == HeldInHand.Left) {
			playerController.characterAnimationController.animator.SetTrigger ("ThrustL");
		} else {
			playerController.characterAnimationController.animator.SetTrigger ("ThrustR");
		}
		ReduceStamina(playerController.PlayerData);
		ReduceFocus (playerController.PlayerData);
		yield return new WaitForSeconds (0.45f);
		AttackData ad = new AttackData ();
		// Uses PlayerData.getHandHeldDamage directly and sets no stun chance.
		ad.damage = playerController.PlayerData.getHandHeldDamage(handHeld, handHeldAction);
		ad.damageType = handHeldAction.DamageType;
		ad.critChance = Character.Instance.CriticalChance;
		ad.pointOfImpact = enemyController.defaultMessageAnchor;
		enemyController.EnemyData.takeDamage (ad);
		ad.processAttackOnEnemy (enemyController);
		PoisonEffect ote = new PoisonEffect (battleController);
		// Poison per tick scales with the item's damage per 10 SP. A value of 30 gives 3 ×
		// PoisonDamageFP, rounded to an integer.
		ote.poisonDamage = Mathf.RoundToInt(handHeld.DamagePer10SP / 10f * GameConstants.PoisonDamageFP);
		ote.poisonTickAmount = GameConstants.PoisonAddTickAmount;
		ote.poisonMeterDecreaseTick = GameConstants.PoisonMeterDecreaseTick;
		// This is awaited on playerController, whereas the bleed in SwingBleed runs on
		// battleController.
		yield return playerController.StartCoroutine (playerController.oteManager.addEffect (playerController.PlayerData, enemyController.EnemyData, ote));
		yield return playerController.StartCoroutine (playerController.characterAnimationController.waitForCurrentAnimationToFinish ());
	}
}
