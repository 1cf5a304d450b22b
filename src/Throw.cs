/*
 * Ranged hand-held act. The player returns to the start position and always throws with the
 * right-hand trigger, then pays costs. After 1.3 seconds the enemy takes hand-held damage. A
 * second later the enemy's velocity is reset and the enemy runs back to its start position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Throw : HandHeldAct {

	public Throw()
	{
	}

	public override IEnumerator PerformAct(Transform targetPosition, PlayerController characterController, EnemyController enemyController)
	{
		// Runs to the start position rather than toward the enemy, so the throw starts from home.
		yield return characterController.StartCoroutine (characterController.characterAnimationController.runToStartPosRoutine (0f));
		characterController.characterAnimationController.animator.SetTrigger ("ThrowR");		
		ReduceStamina(characterController.PlayerData);
		ReduceFocus (characterController.PlayerData);
		yield return new WaitForSeconds (1.3f);
		AttackData ad = new AttackData ();
		ad.damage = characterController.PlayerData.getHandHeldDamage(handHeld, handHeldAction);
		ad.damageType = handHeldAction.DamageType;
		ad.critChance = Character.Instance.CriticalChance;
		ad.pointOfImpact = enemyController.defaultMessageAnchor;
		enemyController.EnemyData.takeDamage (ad);
		ad.processAttackOnEnemy (enemyController);
		yield return new WaitForSeconds (1f);
		// Velocity is cleared before the enemy's return, which passes false where MonsterAttack
		// passes true.
		enemyController.resetVelocity ();
		yield return enemyController.StartCoroutine (enemyController.runToStartPosRoutine (0f, false));
	}
}
