/*
 * Base for effects that last over turns. Each hook is an IEnumerator so subclasses can wait inside
 * Unity coroutines. The default hooks wait one frame and do nothing else.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class OverTurnsEffect
{
    public BattleController battleController;
    /// <summary>
    /// Set by effectTick so the manager knows to remove the effect, since a coroutine cannot return
    /// a result.
    /// </summary>
    public bool effectEnded;

	public OverTurnsEffect ()
	{
	}

    public virtual IEnumerator effectStart(CreatureData caster, CreatureData target)
    {
        yield return null;
    }

    public virtual IEnumerator effectEnd(CreatureData caster, CreatureData target)
    {
        yield return null;
    }

    public virtual IEnumerator effectEnhance(CreatureData caster, CreatureData target)
    {
        yield return null;
    }

    public virtual IEnumerator effectTick(CreatureData caster, CreatureData target)
    {
        yield return null;
    }
}
