/*
 * Blunt hand-held strike. It optionally runs to the enemy, plays the blunt trigger for the hand
 * holding the item and pays its costs. After 0.5 seconds it hits with act damage, the player's
 * crit chance and the item's stun chance. It waits for the animation to end and does not run back
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Slam : HandHeldAct {

	public Slam()
	{
	}
	
	public override IEnumerator PerformAct(Transform targetPosition, PlayerController playerController, EnemyController enemyController)
	{
		if (move) {
			yield return playerController.StartCoroutine (playerController.characterAnimationController.runToEnemyRoutine (0f));
		}
		// Any hand other than Left uses the right-hand trigger.
		if (inHand == HeldInHand.Left) {
			playerController.characterAnimationController.animator.SetTrigger ("BluntL");
		} else {
			playerController.characterAnimationController.animator.SetTrigger ("BluntR");
		}
		ReduceStamina(playerController.PlayerData);
		ReduceFocus (playerController.PlayerData);
		yield return new WaitForSeconds (0.5f);
		AttackData ad = new AttackData ();
		ad.damage = getHandHeldActDamage (playerController);
		ad.damageType = handHeldAction.DamageType;
		ad.critChance = Character.Instance.CriticalChance;
		ad.stunChance = handHeld.getStunChance ();
		ad.pointOfImpact = enemyController.defaultMessageAnchor;
		enemyController.EnemyData.takeDamage (ad);
		// Damage is applied first. processAttackOnEnemy is then called as a plain method, not
		// started as a coroutine.
		ad.processAttackOnEnemy (enemyController);
		yield return playerController.StartCoroutine (playerController.characterAnimationController.waitForCurrentAnimationToFinish ());
		PostActEvent ();
	}
}
