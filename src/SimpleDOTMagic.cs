/*
 * Deals magic damage spread over several turns. effectStart loads the turn counter, and each
 * effectTick hits the target with one share of the total. When the counter runs out, the tick runs
 * effectEnd on the battle controller and sets effectEnded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SimpleDOTMagic : OverTurnsEffect {
	
	public int damage;
	public int overTurns;
	public int turnsLeft;
	public int critChance;
	
	public SimpleDOTMagic(BattleController battleController){
		this.battleController = battleController;
	}
	
	public override IEnumerator effectStart (CreatureData caster, CreatureData target)
	{
		turnsLeft = overTurns;
		yield break;
	}
	
	public override IEnumerator effectEnd (CreatureData caster, CreatureData target){ yield break; }
	
	public override IEnumerator effectTick (CreatureData caster, CreatureData target)
	{
		AttackData ad = new AttackData();
		// This is integer division, so damage 10 over 3 turns gives 3 per tick and 9 in total,
		// because the remainder is dropped.
		ad.damage = damage / overTurns;
		ad.damageType = DamageType.Magic;
		ad.critChance = critChance;
		ad.pointOfImpact = target.transformAnchor;
		target.takeDamage(ad);
		turnsLeft--;
		if(turnsLeft <= 0){
			yield return battleController.StartCoroutine( effectEnd(caster, target) );
			effectEnded = true;
		}else{
			effectEnded = false;
		}
	}

	public override IEnumerator effectEnhance (CreatureData caster, CreatureData target){ yield break; }
}
