/*
 * Hits the target with a preset attackData once per turn for overTurns turns and plays the bat
 * swarm visual around each hit. effectStart sets the countdown and each effectTick spends one
 * turn. effectEnhance lengthens the remaining countdown instead of restarting it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


/************************************************************************************************/
/// DOTBatSwarm:																                 /// 	/// <summary>												     /// Subclass of the OverTurnsEffect class.						 /// Contains the bat swarm damage over turns functionality and unique variables./// Does not regain any HP.								     /// </summary>										     /************************************************************************************************/

public class DOTBatSwarm : OverTurnsEffect{
	public int damage;

	public int overTurns;
	public int turnsLeft;
	/// <summary>
	/// It is set outside this class, and effectTick reuses the same instance for every hit.
	/// </summary>
	public AttackData attackData;

	public DOTBatSwarm(BattleController battleController){
		this.battleController = battleController;
	}

	public override IEnumerator effectStart(CreatureData caster, CreatureData target){
		turnsLeft = overTurns;
		yield break;
	}


	public override IEnumerator effectEnd(CreatureData caster, CreatureData target){
		yield break;
	}

	public override IEnumerator effectTick(CreatureData caster, CreatureData target){

		// The swarm visual finishes moving to the target before damage lands, and it is hidden
		// only after a half-second pause.
		yield return battleController.StartCoroutine (MonoSingleton<FXManager>.Instance.batSwarmEnemyFXMoveToEnemy (target.transformAnchor));

		yield return new WaitForSeconds (0.1f);

		target.takeDamage (attackData);
		attackData.processAttackOnEnemy (battleController.enemyController);


		yield return new WaitForSeconds (0.5f);

		yield return battleController.StartCoroutine (MonoSingleton<FXManager>.Instance.batSwarmEnemyFXHide ());

		turnsLeft--;

		// With overTurns 3 there are three hits; the third drops turnsLeft to 0 and sets
		// effectEnded.
		if (turnsLeft <= 0) {
			yield return battleController.StartCoroutine (effectEnd (caster, target));
			effectEnded = true;
		} else {
			effectEnded = false;
		}
	}



	public override IEnumerator effectEnhance(CreatureData caster, CreatureData target){
		// Turns stack rather than reset: with 1 turn left and overTurns 3, the swarm lasts 4 more
		// turns.
		turnsLeft += overTurns;

		yield break;
	}
}
