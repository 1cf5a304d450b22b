/*
 * A zone that starts a fight on interaction against a monster drawn from its list. The draw is
 * weighted by each entry's chanceToFight and filtered by each entry's quest requirements. RAT_01
 * is the fallback when no entry qualifies.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class FightArea : AreaInteractable
{

    public List<MonsterContainer> monsters = new List<MonsterContainer>();
    protected override void OnAwake()
    {
        if (Application.isEditor)
        {
            // In the editor, a zone with no monsters or with a NONE entry is reported with a
            // warning.
            if(monsters.Count == 0 || monsters.Any(x => x.id == EnemyEnum.NONE))
            {
                Debug.LogWarning("Im not configured correctly! " + name);
            }
        }
    }

    public override void OnInteract(Action OnInteractionFinished = null)
    {
        FightInitializer.StartFight(GetMonsterId(), this);
    }

    public override OverlayType GetOverlayType()
    {
        return OverlayType.Fight;
    }

    public EnemyEnum GetMonsterId()
    {
        var list = new List<MonsterContainer>();
        foreach (var monsterContainer in this.monsters.ToList())
        {
            // A weight of 0 is treated as 1 and written back into the container.
            if (monsterContainer.chanceToFight == 0)
            {
                monsterContainer.chanceToFight = 1;
            }
            // Each container is added as many times as its weight. With weights 3 and 1, the first
            // is picked 3 times in 4.
            for (int i = 0; i < monsterContainer.chanceToFight; i++)
            {
                list.Add(monsterContainer);
            }
        }
        bool good = false;
        MonsterContainer ret = null;

        // Each rejection removes one copy, so a failing entry with weight 3 may be drawn again
        // until all its copies are gone. The loop ends because every pass either accepts an entry
        // or shrinks the list.
        while (!good && list.Count > 0)
        {
            ret = list.GetRandomFromList();
            if (ret.monsterRequirment.IsDisqFinishedQuestFinshed())
            {
                list.Remove(ret);
                continue;
            }
            if (!ret.monsterRequirment.IsActiveRequiredQuestActive())
            {
                list.Remove(ret);
                continue;
            }
            good = true;
        }
        // No candidate passed its requirements (or the list is empty), so the fallback is fought.
        if (!good)
        {
            H.print("NO MONSTER FOUND!!");
            return EnemyEnum.RAT_01;
        }

        return ret.id;
    }
}
