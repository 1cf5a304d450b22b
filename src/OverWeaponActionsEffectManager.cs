/*
 * Keeps the weapon-action effects in each creature's dows list, ticking them synchronously. New
 * effects are added, or enhance an existing one of the same type, in the same way as the
 * turn-based manager.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OverWeaponActionsEffectManager : MonoBehaviour
{
    public CreatureData playerData;
    public CreatureData opponentData;

    public void updatePlayerDOTS()
    {
        // The opponent is passed as caster and the player as target, so this ticks the effects on
        // the player.
        tickCreatureData(opponentData, playerData);
    }

    public void updateOpponentDOTS()
    {
        tickCreatureData(playerData, opponentData);
    }

    public void tickCreatureData(CreatureData caster, CreatureData target)
    {
        if (target.dows != null)
        {
            // The loop walks a copy so ended effects can be removed while iterating.
            foreach (OverWeaponActionsEffect ote in target.dows.ToList())
            {
                // An effect that reports true has already undone its change in effectEnd.
                bool effectEnded = ote.effectTick(caster, target);
                if (effectEnded)
                {
                    target.dows.Remove(ote);
                }
            }
        }
    }

    public void addEffect(CreatureData caster, CreatureData target, OverWeaponActionsEffect ote)
    {
        // Check if we already have a dot of this type. If so, then only reapply it.
        OverWeaponActionsEffect oteInList = target.dows.Where(x => x.GetType() == ote.GetType()).FirstOrDefault();
        if (oteInList == null)
        {
            // Only the first effect of a given type is stored. Later ones of that type enhance it
            // and are then discarded.
            target.dows.Add(ote);
            ote.effectStart(caster, target);
        }
        else
        {
            oteInList.effectEnhance(caster, target);
        }
    }
}
