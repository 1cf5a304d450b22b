/*
 * Runs the turn-based effects in a creature's dots list. It ticks each one in order and waits for
 * it to finish. A new effect is added unless one of the same runtime type exists, which is
 * enhanced instead.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OverTurnsEffectManager : MonoBehaviour {
    public CreatureData playerData;
    public CreatureData opponentData;

    public IEnumerator tickCreatureData(CreatureData caster, CreatureData target) {
        if (target.dots != null) {
            // The loop walks a copy because ended effects are removed from dots during it. Each
            // tick finishes before the next one starts.
            foreach (OverTurnsEffect ote in target.dots.ToList()) {
                yield return StartCoroutine(ote.effectTick(caster, target));
                // The tick's result is read back from the effect's effectEnded field after the
                // coroutine completes.
                if (ote.effectEnded) {
                    target.dots.Remove(ote);
                }
            }
        }
    }

    public IEnumerator addEffect(CreatureData caster, CreatureData target, OverTurnsEffect ote) {
        // Check if we already have a dot of this type. If so, then only reapply it.
        OverTurnsEffect oteInList = target.dots.Where(x => x.GetType() == ote.GetType()).FirstOrDefault();
        // Matching is by exact runtime type. A second PoisonEffect therefore enhances the first,
        // using the first one's settings, and the new instance is dropped.
        if (oteInList == null) {
            // The effect is listed before effectStart runs.
            target.dots.Add(ote);
            yield return StartCoroutine(ote.effectStart(caster, target));
        } else {
            yield return StartCoroutine(oteInList.effectEnhance(caster, target));
        }
    }
}
