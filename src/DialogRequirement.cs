/*
 * A condition set shared by dialogs and answers. It is built from quest, quest part, world event
 * and world information ids, with 1-based jump indices into the talker's dialog list. Each helper
 * reads current state from QuestManager or Character. Required checks return true when their id is
 * unset and disqualifying checks return false when unset, so an empty requirement passes
 * everywhere it is tested.
 */
using System;
using UnityEngine;

[Serializable]
public class DialogRequirement
{
    public QuestId RequiredActiveQuest;
    public int ReqActivePartId;
    public int RequiredQuestJump;

    public QuestId DisquActiveQuest;
    public int DisquActiveJump;

    public QuestId DisquActiveOrFinishedeQuest;
    public int DisquActiveOrFinishQuestPart;
    public int DisquActiveOrFinishJump;

    public QuestId DisqFinishedQuest;
    public int DisqFinishedQuestQuestPartId;
    public int DisqFinishedQuestQuestJump;

    public QuestId DisqSkippedQuest;
    public int DisqSkippedQuestPartId;
    public int DisqSkippedQuestJump;

    public QuestId RequiredFinishedQuest;
    public int ReqFinishedPartId;
    public int RequiredFinishedJump;

    public WorldEventId DisqWorldEventIdQuest;
    public int disqWorldEventRequiredJump;
    public WorldEventStatus disqWorldEventStatus;

    public WorldEventId ReqWorldEventIdQuest;
    public int reqWorldEventRequiredJump;
    public WorldEventStatus reqWorldEventStatus;

    public int DisqWorldInformation;
    public int disqWorldInformationJump;

    public int ReqWorldInformation;
    public int ReqWorldInformationJump;

    /// <summary>
    /// Counts only the six quest fields that are set; world event and world information fields are
    /// not included, so the result ranges from 0 to 6.
    /// </summary>
    public int RequirmentCount
    {
        get
        {
            int count = 0;
            IsNotQuestIdNone(this.RequiredActiveQuest, ref count);
            IsNotQuestIdNone(this.DisquActiveQuest, ref count);
            IsNotQuestIdNone(this.DisquActiveOrFinishedeQuest, ref count);
            IsNotQuestIdNone(this.DisqFinishedQuest, ref count);
            IsNotQuestIdNone(this.DisqSkippedQuest, ref count);
            IsNotQuestIdNone(this.RequiredFinishedQuest, ref count);
            return count;
        }
    }

    private void IsNotQuestIdNone(QuestId id, ref int count)
    {
        if (id != QuestId.None)
        {
            count++;
        }
    }

    internal bool IsActiveRequiredQuestActive()
    {
        if (this.RequiredActiveQuest == QuestId.None)
            return true;

        Quest q = Singleton<QuestManager>.Instance.GetQuest(this.RequiredActiveQuest);
        bool active = q.IsActive();
        // The part id narrows the check only when the quest itself is active; an inactive quest
        // fails regardless of the part.
        if (active && this.ReqActivePartId != 0)
        {
            return q.IsQuestPartActive(this.ReqActivePartId);
        }
        return active;
    }

    internal bool IsFinishedRequiredQuestFinsihed()
    {
        if (this.RequiredFinishedQuest == QuestId.None)
            return true;

        Quest q = Singleton<QuestManager>.Instance.GetQuest(this.RequiredFinishedQuest);
        bool finished = q.IsFinished();
        // When a part id is set, the part's finished state decides alone and the quest's own
        // finished state is ignored.
        if (this.ReqFinishedPartId != 0)
        {
            return q.IsQuestPartFinished(this.ReqFinishedPartId);
        }
        return finished;
    }

    internal bool IsActiveDisqualifiedQuestActive()
    {
        if (this.DisquActiveQuest == QuestId.None)
            return false;

        Quest q = Singleton<QuestManager>.Instance.GetQuest(this.DisquActiveQuest);
        return q.IsActive();
    }

    internal bool IsActiveOrFinishedDisqualifiedQuestActiveOrFinished()
    {
        if (this.DisquActiveOrFinishedeQuest == QuestId.None)
            return false;

        // With a part id, the condition holds when that part is active or finished; without one,
        // the whole quest's state is used.
        if (this.DisquActiveOrFinishQuestPart != 0)
        {
            Quest q = Singleton<QuestManager>.Instance.GetQuest(this.DisquActiveOrFinishedeQuest);
            return (q.IsQuestPartActive(this.DisquActiveOrFinishQuestPart) || q.IsQuestPartFinished(this.DisquActiveOrFinishQuestPart));
        }

        Quest q2 = Singleton<QuestManager>.Instance.GetQuest(this.DisquActiveOrFinishedeQuest);
        return (q2.IsActiveOrFinished());
    }

    internal bool IsDisqFinishedQuestFinshed()
    {
        if (this.DisqFinishedQuest == QuestId.None)
            return false;

        Quest q = Singleton<QuestManager>.Instance.GetQuest(this.DisqFinishedQuest);
        bool finished = q.IsFinished();
        if (DisqFinishedQuestQuestPartId != 0)
        {
            return q.IsQuestPartFinished(this.DisqFinishedQuestQuestPartId);
        }
        return finished;
    }
    internal bool IsDisqSkippedQuestSkipped()
    {
        // Skipping is checked per part here, so both the quest and a part id must be set;
        // otherwise this disqualifier never applies.
        if (this.DisqSkippedQuest == QuestId.None || this.DisqSkippedQuestPartId == 0)
            return false;

        Quest q = Singleton<QuestManager>.Instance.GetQuest(this.DisqSkippedQuest);
        return q.IsQuestPartSkipped(this.DisqSkippedQuestPartId);
    }

    public bool IsDisqWorldInformationAquired()
    {
        // A world information id of 0 means unset.
        if (this.DisqWorldInformation == 0) return false;

        return Singleton<Character>.Instance.HasWorldInformation(this.DisqWorldInformation);
    }

    public bool IsReqWorldInformationAquired()
    {
        if (this.ReqWorldInformation == 0) return true;

        return Singleton<Character>.Instance.HasWorldInformation(this.ReqWorldInformation);
    }

    public bool IsDisqWorldEventAquired()
    {
        if (DisqWorldEventIdQuest == WorldEventId.None)
            return false;

        // A status of None matches the event with any status; otherwise the event must exist and
        // carry exactly that status. The required check below follows the same rule.
        if (disqWorldEventStatus != WorldEventStatus.None)
            return Singleton<Character>.Instance.HasWorldEvent(DisqWorldEventIdQuest) && Singleton<Character>.Instance.GetWorldEventStatus(DisqWorldEventIdQuest) == disqWorldEventStatus;
        else
            return Singleton<Character>.Instance.HasWorldEvent(DisqWorldEventIdQuest);
    }

    public bool IsReqWorldEventAquired()
    {
        if (ReqWorldEventIdQuest == WorldEventId.None)
            return true;

        if (reqWorldEventStatus != WorldEventStatus.None)
            return Singleton<Character>.Instance.HasWorldEvent(ReqWorldEventIdQuest) && Singleton<Character>.Instance.GetWorldEventStatus(ReqWorldEventIdQuest) == reqWorldEventStatus;
        else
            return Singleton<Character>.Instance.HasWorldEvent(ReqWorldEventIdQuest);
    }
}
