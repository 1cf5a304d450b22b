/*
 * Slashing hand-held strike with the same flow as the other melee acts. It optionally runs in,
 * plays the slash trigger for the item's hand and pays its costs. After 0.47 seconds it deals act
 * damage with crit and stun chances, then waits for the animation to finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Swing : HandHeldAct {

	public Swing()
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
		// 0.47 seconds separates the trigger from the damage; the other strikes use their own
		// values.
		yield return new WaitForSeconds (0.47f);

		AttackData ad = new AttackData ();
		ad.damage = getHandHeldActDamage (playerController);
		ad.damageType = handHeldAction.DamageType;
		ad.critChance = Character.Instance.CriticalChance;
		ad.stunChance = handHeld.getStunChance ();
		ad.pointOfImpact = enemyController.defaultMessageAnchor;
		enemyController.EnemyData.takeDamage (ad);
		// Damage is already on the enemy data before the hit is processed.
		ad.processAttackOnEnemy (enemyController);
		yield return playerController.StartCoroutine (playerController.characterAnimationController.waitForCurrentAnimationToFinish ());
		PostActEvent ();
	}
}
