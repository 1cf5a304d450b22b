/*
 * Applies a temporary penalty to a target's resistances. On start and on every reapplication,
 * reduceBy is subtracted from the Offset of each resistance whose DamageType is listed in
 * resistances. Each tick counts turnsLeft down. At zero, the tick runs effectEnd as a coroutine on
 * battleController, which adds back reduceBy once per application for each listed type, and then
 * sets effectEnded.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class ReduceResistancesFractureEffect : OverTurnsEffect
{
    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        // Starting at overTurns makes the effect end on the overTurns-th tick: with 3, ticks take
        // turnsLeft to 2, 1, then 0.
        turnsLeft = overTurns;
        H.print("effectStart in ReduceResistancesFractureEffect. turnsLeft: " + turnsLeft);
        // A null list becomes an empty one, so these loops change nothing instead of throwing.
        if (resistances == null)
        {
            resistances = new List<DamageType>();
        }
        foreach (DamageType dt in resistances)
        {
            Resistance res = target.GetResistances().FirstOrDefault(x => x.DamageType == dt);
            res.Offset -= reduceBy;
        }
        applications = 1;

        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        H.print("effectEnd in ReduceResistancesFractureEffect. turnsLeft: " + turnsLeft);
        foreach (DamageType dt in resistances)
        {
            Resistance res = target.GetResistances().FirstOrDefault(x => x.DamageType == dt);
            res.Offset += reduceBy * applications;
        }

        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        H.print("effectTick in ReduceResistancesFractureEffect. turnsLeft: " + turnsLeft);
        turnsLeft -= 1;
        if (turnsLeft <= 0)
        {
            // effectEnd is awaited before effectEnded is set, so the offsets are already changed
            // back when the caller sees the flag.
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
        H.print("effectEnhance in ReduceResistancesFractureEffect. turnsLeft: " + turnsLeft);
        if (resistances == null)
        {
            resistances = new List<DamageType>();
        }
        // Reapplying subtracts reduceBy again but leaves turnsLeft alone, so the penalties stack
        // while the first countdown keeps running, and the end adds back each of them.
        foreach (DamageType dt in resistances)
        {
            Resistance res = target.GetResistances().FirstOrDefault(x => x.DamageType == dt);
            res.Offset -= reduceBy;
        }
        applications++;

        yield break;
    }

    public ObscuredInt reduceBy;
    public List<DamageType> resistances;

    public int overTurns;
    public int turnsLeft;
    private int applications;

    public ReduceResistancesFractureEffect(BattleController battleController)
    {
        this.battleController = battleController;
    }
}
