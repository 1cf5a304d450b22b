/*
 * Lowers the target's resistances for the listed damage types by reduceBy for a number of turns,
 * then restores them. Start subtracts reduceBy from each matching Resistance's Offset, each tick
 * counts turnsLeft down, and effectEnd adds reduceBy back to the same entries. Because of this,
 * the list and reduceBy must stay unchanged while the effect is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class ReduceResistancesEffect : OverTurnsEffect
{
    public ObscuredInt reduceBy;
    public List<DamageType> resistances;
    public int overTurns;
    public int turnsLeft;

    public ReduceResistancesEffect(BattleController battleController)
    {
        this.battleController = battleController;
    }

    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        turnsLeft = overTurns;
        H.print("effectStart in ReduceResistancesEffect. turnsLeft: " + turnsLeft);
        if (resistances == null)
        {
            // A null list becomes empty, so both this loop and the later restore change nothing.
            resistances = new List<DamageType>();
        }
        foreach (DamageType dt in resistances)
        {
            // Each listed type needs an entry in the target's resistances. The same entry is
            // looked up again in effectEnd to undo the change.
            Resistance resistance = target.GetResistances().Where(x => x.DamageType == dt).FirstOrDefault();
            resistance.Offset -= reduceBy;
        }
        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        H.print("effectEnd in ReduceResistancesEffect. turnsLeft: " + turnsLeft);
        foreach (DamageType dt in resistances)
        {
            Resistance resistance = target.GetResistances().Where(x => x.DamageType == dt).FirstOrDefault();
            // This adds back exactly what start subtracted, so one start paired with one end
            // leaves Offset where it began.
            resistance.Offset += reduceBy;
        }
        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        H.print("effectTick in ReduceResistancesEffect. turnsLeft: " + turnsLeft);
        turnsLeft--;
        // With overTurns 3, the reduction holds for three ticks before it is undone.
        if (turnsLeft <= 0)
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
        // Reapplying only extends the duration. With overTurns 3, a reapply one tick after casting
        // leaves 2 + 3 = 5 turns, while Offset stays lowered by a single reduceBy.
        turnsLeft += overTurns;
        H.print("effectEnhance in ReduceResistancesEffect. turnsLeft: " + turnsLeft);
        yield break;
    }
}
