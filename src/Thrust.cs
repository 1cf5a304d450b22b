/*
 * Piercing hand-held strike. It optionally runs to the enemy, plays the thrust trigger for the
 * item's hand and pays its costs. After 0.45 seconds it hits with act damage, the player's crit
 * chance and the item's stun chance, then waits for the animation to finish before PostActEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Thrust : HandHeldAct {

	public Thrust()
	{
	}
	
	public override IEnumerator PerformAct(Transform targetPosition, PlayerController playerController, EnemyController enemyController)
	{
		if (move) {
			yield return playerController.StartCoroutine (playerController.characterAnimationController.runToEnemyRoutine (0f));
		}
		// Right is used for any hand that is not Left.
		if (inHand == HeldInHand.Left) {
			playerController.characterAnimationController.animator.SetTrigger ("ThrustL");
		} else {
			playerController.characterAnimationController.animator.SetTrigger ("ThrustR");
		}
		ReduceStamina(playerController.PlayerData);
		ReduceFocus (playerController.PlayerData);
		yield return new WaitForSeconds (0.45f);

		AttackData ad = new AttackData ();
		ad.damage = getHandHeldActDamage (playerController);
		ad.damageType = handHeldAction.DamageType;
		ad.critChance = Character.Instance.CriticalChance;
		ad.stunChance = handHeld.getStunChance ();
		ad.pointOfImpact = enemyController.defaultMessageAnchor;
		enemyController.EnemyData.takeDamage (ad);
		// The hit is processed after the damage is applied, without waiting on it.
		ad.processAttackOnEnemy (enemyController);
		yield return playerController.StartCoroutine (playerController.characterAnimationController.waitForCurrentAnimationToFinish ());
		PostActEvent ();
	}
}
