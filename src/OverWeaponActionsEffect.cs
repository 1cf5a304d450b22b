/*
 * Base for effects counted in weapon actions, with plain synchronous hooks. effectTick returns
 * whether the effect has ended, and the defaults do nothing and never end.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class OverWeaponActionsEffect
{
    public OverWeaponActionsEffect()
    {
    }

    public virtual void effectStart(CreatureData caster, CreatureData target)
    {
    }

    public virtual void effectEnd(CreatureData caster, CreatureData target)
    {
    }

    public virtual bool effectTick(CreatureData caster, CreatureData target)
    {
        return false;
    }

    public virtual void effectEnhance(CreatureData caster, CreatureData target)
    {
    }
}
