/*
 * Heals a target in equal slices over several turns. effectStart sets turnsLeft to overTurns, each
 * tick heals heal / overTurns at the target's transformAnchor and counts down, and at zero it
 * awaits effectEnd and sets effectEnded.
 */
using System.Collections;
using System.Collections.Generic;

public class SimpleDOTHeal : OverTurnsEffect
{
    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        turnsLeft = overTurns;

        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        // Integer division drops the remainder: heal 10 over 3 turns gives 3 per tick, 9 in total.
        target.heal(heal / overTurns, target.transformAnchor);
        turnsLeft -= 1;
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
        // Reapplying only restarts the countdown; heal is not increased.
        turnsLeft = overTurns;

        yield break;
    }

    public int heal;

    public int overTurns;
    public int turnsLeft;

    public SimpleDOTHeal(BattleController battleController)
    {
        this.battleController = battleController;
    }
}
