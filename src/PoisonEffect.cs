/*
 * Poisons a creature through its poisonMeter. Each application fills the meter by poisonTickAmount
 * less the target's poison resistance, caps it at poisonMeterMax, and shows the fill as a
 * percentage. Each turn tick deals damage scaled by how full the meter is, waits half a second,
 * then drains poisonMeterDecreaseTick. When the meter reaches zero it is reset and the effect
 * ends. Reapplying fills the meter just like starting, so the meter, not a turn counter, sets how
 * long the poison lasts.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PoisonEffect : OverTurnsEffect
{
    public int poisonTickAmount;
    public int poisonDamage;
    public int critChance;
    /// <summary>
    /// This is the amount drained per tick. A meter of 12 deals damage at 12, 7 and 2, then reaches
    /// -3 and ends after three ticks.
    /// </summary>
    public int poisonMeterDecreaseTick = 5;

    public PoisonEffect(BattleController battleController)
    {
        this.battleController = battleController;
    }

    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        applyPoisonMeterTick(target);
        FloatTextPoisonAmount(target);
        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        target.poisonMeter = 0;
        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        applyPoisonDamage(target);
        // The pause runs between the hit and the drain, so the tick takes at least half a second
        // of game time.
        yield return new WaitForSeconds(0.5f);
        // The drain comes after the damage, so the final tick still hurts. The meter may dip below
        // zero until effectEnd resets it.
        target.poisonMeter -= poisonMeterDecreaseTick;
        if (target.poisonMeter <= 0)
        {
            yield return battleController.StartCoroutine(effectEnd(caster, target));
            effectEnded = true;
        }
        else
        {
            effectEnded = false;
        }
    }

    public override IEnumerator effectEnhance(CreatureData caster, CreatureData target)
    {
        applyPoisonMeterTick(target);
        FloatTextPoisonAmount(target);
        yield break;
    }

    private void applyPoisonMeterTick(CreatureData target)
    {
        // Resistance higher than poisonTickAmount adds nothing rather than lowering the meter. For
        // example, 30 against a resistance of 10 adds 20, and the cap then applies.
        target.poisonMeter += Mathf.RoundToInt(Mathf.Clamp(poisonTickAmount - target.GetPoisonResistance(), 0f, (float)int.MaxValue));
        if (target.poisonMeter > target.poisonMeterMax)
        {
            target.poisonMeter = target.poisonMeterMax;
        }
    }

    private void applyPoisonDamage(CreatureData target)
    {
        H.print("applyPoisonDamage. poisonDamage: " + poisonDamage + ". poisonMeter: " + target.poisonMeter + ". meterMax: " + target.poisonMeterMax);
        // Damage scales with how full the meter is: poisonDamage 10 with the meter at 50 of 100
        // deals 5. The clamp keeps at least 1 damage even when the meter is nearly empty.
        int damage = Mathf.RoundToInt(poisonDamage * ((float)target.poisonMeter / (float)target.poisonMeterMax));
        damage = Mathf.Clamp(damage, 1, int.MaxValue);
        AttackData damageInfo = new AttackData();
        damageInfo.damage = damage;
        damageInfo.damageType = DamageType.Poison;
        // critChance is passed through as a float.
        damageInfo.critChance = critChance;
        damageInfo.pointOfImpact = target.transformAnchor;
        target.takeDamage(damageInfo);
        damageInfo.processAttackOnEnemy(battleController.enemyController);
    }

    private void FloatTextPoisonAmount(CreatureData target)
    {
        // The meter fill is rounded to a whole percentage, so 50 of 200 shows 25%.
        var amount = Mathf.RoundToInt(((float)target.poisonMeter / (float)target.poisonMeterMax) * 100f);
        MonoSingleton<InBattleText>.Instance.CreateText("Poison: " + amount + "%!", battleController.enemyController.transform);
    }
}
