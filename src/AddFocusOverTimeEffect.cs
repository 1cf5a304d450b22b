/*
 * Spreads a fixed amount of focus over several turns for a player target. effectStart resets the
 * counters and grants the first share at once, and each effectTick counts a turn down and grants
 * the next share. When the count reaches zero, effectTick runs effectEnd and sets effectEnded.
 * effectEnhance stacks another application by adding to both the turns and the amount still to
 * give.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AddFocusOverTimeEffect : OverTurnsEffect
{
    public ObscuredInt regenAmount; //Amount of focus that will be added overtime
    ObscuredInt regenAmountLeft; //Amount of focus to be added at the end of the regen
    public List<DamageType> resistances; //What should reduce the damage taken from those effects
    public int overTurns;
    public int turnsLeft;

    public AddFocusOverTimeEffect(BattleController battleController)
    {
        this.battleController = battleController;
    }
    void addFocus(CreatureData target)
    {
        // The target must be a PlayerData, or this cast throws InvalidCastException.
        var targetPlayerData = (PlayerData)target;

        // Splits the remainder evenly over the turns left, using integer division, and gives it
        // all when no turns remain. With regenAmount 10 and overTurns 3, the start gives 3 and
        // leaves 7, then the ticks give 3 and then 4, and the final tick gives 0.
        ObscuredInt leftPerTurn = turnsLeft > 0 ? regenAmountLeft / turnsLeft : (int)regenAmountLeft;

        regenAmountLeft -= leftPerTurn;

        targetPlayerData.AddFocus(leftPerTurn);
    }

    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        turnsLeft = overTurns;
        regenAmountLeft = regenAmount;
        H.print("effectStart in IncreaseFocusRegenEffect. turnsLeft: " + turnsLeft);
        addFocus(target);
        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        H.print("effectEnd in IncreaseFocusRegenEffect. turnsLeft: " + turnsLeft);
        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        H.print("effectTick in IncreaseFocusRegenEffect. turnsLeft: " + turnsLeft);
        // Counting down before granting means the tick that reaches zero gives out the whole
        // remainder.
        turnsLeft--;
        addFocus(target);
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
        // Enhancing only extends the pool and grants nothing at once.
        turnsLeft += overTurns;
        regenAmountLeft += regenAmount;
        H.print("effectEnhance in IncreaseFocusRegenEffect. turnsLeft: " + turnsLeft);
        yield break;
    }
}
