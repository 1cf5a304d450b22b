/*
 * Raises a player's stamina regeneration for a set number of turns, as a coroutine effect run by
 * the over-turns manager. Start sets the boost from a percentage of the base regen. Each tick
 * counts turnsLeft down and clears the boost at zero. Enhancing adds another full percentage boost
 * and another overTurns turns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class IncreaseStaminaRegenEffect : OverTurnsEffect
{
    /// <summary>
    /// Percentage of StaminaRegen to grant: 50 on a regen of 10 gives a boost of 5, and the cast to
    /// ObscuredInt drops any fraction.
    /// </summary>
    public ObscuredInt increaseBy;
    public List<DamageType> resistances;
    public int overTurns;
    public int turnsLeft;

    public IncreaseStaminaRegenEffect(BattleController battleController)
    {
        this.battleController = battleController;
    }

    public override IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        turnsLeft = overTurns;
        H.print("effectStart in IncreaseStaminaRegenEffect. turnsLeft: " + turnsLeft);
        PlayerData player = (PlayerData)target;
        // This assigns rather than adds, so a fresh start replaces any earlier boost. The target
        // must be a PlayerData, or the cast throws.
        player.StaminaRegenBoost = (ObscuredInt)(player.StaminaRegen * (increaseBy / 100f));
        yield break;
    }

    public override IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        H.print("effectEnd in IncreaseStaminaRegenEffect. turnsLeft: " + turnsLeft);
        PlayerData player = (PlayerData)target;
        player.StaminaRegenBoost = 0;
        yield break;
    }

    public override IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        H.print("effectTick in IncreaseStaminaRegenEffect. turnsLeft: " + turnsLeft);
        // A tick that brings turnsLeft to zero or below ends the effect, so overTurns 2 lasts
        // exactly two ticks.
        turnsLeft--;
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
        turnsLeft += overTurns;
        PlayerData player = (PlayerData)target;
        // This adds a second boost computed from the base regen. Two applications of 50 on a regen
        // of 10 give a boost of 10, while turnsLeft grows by overTurns.
        player.StaminaRegenBoost += (ObscuredInt)(player.StaminaRegen * (increaseBy / 100f));
        H.print("effectEnhance in IncreaseStaminaRegenEffect. turnsLeft: " + turnsLeft);
        yield break;
    }
}
