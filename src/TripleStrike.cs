/*
 * Act that runs to the enemy, deducts costs through SetFocusAndRage, waits a second and runs back.
 * It keeps GetAbilityId at None, so Start hides it unless IsHandHeldAction is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TripleStrike : BattleAct {

	public override IEnumerator PerformAct(Transform targetPosition, PlayerController characterController, EnemyController enemyController)
	{
		yield return characterController.StartCoroutine (characterController.characterAnimationController.runToEnemyRoutine (0f));
		SetFocusAndRage (characterController);
		yield return new WaitForSeconds (1f);
		yield return characterController.StartCoroutine (characterController.characterAnimationController.runToStartPosRoutine (0f));
	}


}
