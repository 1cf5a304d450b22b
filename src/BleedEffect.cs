/*
 * Tracks a bleed meter on the target creature. Each start or enhance adds the tick amount minus
 * the target's bleed resistance, and each turn tick drains the meter. Once an enhance fills the
 * meter to bleedMeterMax, it bursts for bleedDamage and resets to 0. effectEnded tells the caller
 * whether the effect should be removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


/************************************************************************************************/
/// BleedEffect:																                     	      /// <summary>												             		  /// Subclass of the OverTurnsEffect class.						     		  /// Contains the Bleed effect functionality and unique variables.      /// Does not regain any HP.				     			              /// </summary>											     		  /************************************************************************************************/

public class BleedEffect : OverTurnsEffect{
	public int bleedTickAmount;
	public int bleedDamage;
	public int bleedMeterDecreaseTick;
	public int critChance;

	public BleedEffect(BattleController battleController){
		this.battleController = battleController;

	}

	public override IEnumerator effectStart(CreatureData caster, CreatureData target){
		applyBleedTick (target);
		FloatTextBleedAmount (target);
		yield return null;
	}


	public override IEnumerator effectEnd(CreatureData caster, CreatureData target){
		target.bleedMeter = 0;
		yield break;
	}



	/// <summary>
	/// The meter drains every turn: a meter of 15 with a drain of 10 leaves 5 and the effect stays,
	/// and the next tick reaches -5, so effectEnd resets it to 0 and effectEnded is set.
	/// </summary>
	public override IEnumerator effectTick(CreatureData caster, CreatureData target){
		target.bleedMeter -= bleedMeterDecreaseTick;

		if (target.bleedMeter <= 0) {
			yield return battleController.StartCoroutine (effectEnd (caster, target));
			effectEnded = true;
		} else {
			effectEnded = false;
		}
	}

	public override IEnumerator effectEnhance(CreatureData caster, CreatureData target){
		applyBleedTick (target);
		// Only an application that brings the meter to its maximum bursts; otherwise the new fill
		// percentage is shown.
		if (target.bleedMeter >= target.bleedMeterMax) {
			AttackData ad = new AttackData ();
			ad.damage = bleedDamage;
			ad.damageType = DamageType.Bleed;
			ad.critChance = critChance;

			ad.pointOfImpact = target.transformAnchor;

			target.takeDamage (ad);
			ad.processAttackOnEnemy (battleController.enemyController);

			yield return new WaitForSeconds (0.5f);
			target.bleedMeter = 0;

			effectEnd (caster, target);
		} else {
			FloatTextBleedAmount (target);
		}
	}

	private void FloatTextBleedAmount(CreatureData target){
		// The meter values are cast to float so the ratio isn't truncated; 30 of 120 gives 25%.
		int percentageOfBleedMeterFull = Mathf.RoundToInt(((float)target.bleedMeter / (float)target.bleedMeterMax) * 100);
		MonoSingleton<InBattleText>.Instance.CreateText("Bleed: " + percentageOfBleedMeterFull + "%!" , battleController.enemyController.transform);	
	}

	private void applyBleedTick(CreatureData target){
		// The clamp stops resistance from ever lowering the meter: a tick of 20 against resistance
		// 25 adds 0, not -5.
		target.bleedMeter += Mathf.RoundToInt(Mathf.Clamp (bleedTickAmount - target.GetBleedResistance(), 0, int.MaxValue));
	}
}
