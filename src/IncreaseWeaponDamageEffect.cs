/*
 * Boosts a player's sharpen-weapon damage by a fraction for a number of weapon actions, driven
 * synchronously by the weapon-actions manager. Start sets the fraction, and each tick counts
 * turnsLeft down and clears it at zero. Enhancing adds a further fraction without changing
 * turnsLeft.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class IncreaseWeaponDamageEffect : OverWeaponActionsEffect
{
    public ObscuredInt increaseBy;
    public int overTurns;
    public int turnsLeft;

    public IncreaseWeaponDamageEffect()
    {
    }

    public override void effectStart(CreatureData caster, CreatureData target)
    {
        turnsLeft = overTurns;
        H.print("effectStart in IncreaseWeaponDamageEffect. turnsLeft: " + turnsLeft);
        PlayerData player = (PlayerData)target;
        // increaseBy is read as a percentage, so 25 becomes a boost of 0.25, and starting again
        // replaces rather than adds.
        player.SharpenWeaponDamageBoost = increaseBy / 100f;
    }

    public override void effectEnd(CreatureData caster, CreatureData target)
    {
        H.print("effectEnd in IncreaseWeaponDamageEffect. turnsLeft: " + turnsLeft);
        PlayerData player = (PlayerData)target;
        player.SharpenWeaponDamageBoost = 0f;
    }

    public override bool effectTick(CreatureData caster, CreatureData target)
    {
        H.print("effectTick in IncreaseWeaponDamageEffect. turnsLeft: " + turnsLeft);
        turnsLeft--;
        if (turnsLeft <= 0)
        {
            effectEnd(caster, target);
            // Returning true tells the manager to drop this effect from the target's list after
            // effectEnd has already reset the boost to zero.
            return true;
        }
        return false;
    }

    public override void effectEnhance(CreatureData caster, CreatureData target)
    {
        PlayerData player = (PlayerData)target;
        // Each reapply stacks: 25 twice gives 0.5.
        player.SharpenWeaponDamageBoost = player.SharpenWeaponDamageBoost + increaseBy / 100f;
        H.print("effectEnhance in IncreaseWeaponDamageEffect. turnsLeft: " + turnsLeft);
    }
}
