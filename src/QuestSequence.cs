/*
 * Either starts one quest by id or runs the quest manager's finish check for a world object. In
 * both cases the step is marked done at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class QuestSequence : AnimationSequence
{

    public QuestId QuestIdToStart = QuestId.None;
    public WorldObjectId WorldObjectIdToInteractiWith = WorldObjectId.NoneImportant;
    public override IEnumerator PlaySequence(SequenceJumper sequenceJumper)
    {
        // A set QuestIdToStart takes priority, and WorldObjectIdToInteractiWith is then ignored.
        if (QuestIdToStart != QuestId.None)
        {
            var quest = Singleton<QuestManager>.Instance.GetQuest(QuestIdToStart);
            quest.StartQuest();
            sequenceDone = true;
        }
        else
        {
            var qCheck = new QuestCheck()
            {
                TalkerId = WorldObjectIdToInteractiWith
            };
            Singleton<QuestManager>.Instance.QuestFinsihedCheckMany(qCheck, false);
            sequenceDone = true;
        }
        return WaitForAnimationToFinish(sequenceJumper);
    }

}
