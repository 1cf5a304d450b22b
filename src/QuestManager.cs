/*
 * Owns the game's quests and moves them forward. InitQuests fills the list from QuestFactory, and
 * LoadQuests then reapplies saved state to each part. GetAllQuestsAsPersistanceData flattens every
 * part back into save records. Game events arrive as QuestCheck objects through
 * QuestFinsihedCheckMany or QuestFinsihedCheckOne, which run CheckQuest on the active quests. When
 * a part finishes, its quest advances, the part's gold and XP are granted, a HUD message is
 * queued, a TinyNewQuestEventMessage is published and the data is saved.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class QuestManager : Singleton<QuestManager>
{
    /// <summary>
    /// Every method below reads this list. Only InitQuests adds to it and nothing clears it, so
    /// calling InitQuests twice holds each quest twice.
    /// </summary>
    List<Quest> questList = new List<Quest>();
    public Quest GetQuest(QuestId id)
    {
        // Single throws when no quest, or more than one quest, has this id.
        return questList.Where(x => x.Id == id).Single();
    }
    public void InitQuests()
    {
        List<Quest> loadedQuests = QuestFactory.CreateQuests();
        questList.AddRange(loadedQuests);
    }
    public List<Quest> GetActiveQuests()
    {
        return questList.Where(x => x.IsActive() == true).ToList();
    }
    public List<Quest> GetFinishedQuests()
    {
        return questList.Where(x => x.IsFinished() == true).ToList();
    }
    public List<Quest> GetAllQuests()
    {
        // Returns the internal list itself, not a copy, so a caller that adds or removes entries
        // changes the manager's state.
        return questList;
    }
    /// <summary>
    /// Produces one record per part, walking quests, then segments, then parts in list order;
    /// LoadQuests matches the records back by part id.
    /// </summary>
    public List<PersistenceQuest> GetAllQuestsAsPersistanceData()
    {
        List<PersistenceQuest> quests = new List<PersistenceQuest>();
        foreach (Quest q in questList)
        {
            foreach (QuestSegment qs in q.GetQuestSegments())
            {
                foreach (QuestPart qp in qs.parts)
                {
                    quests.Add(new PersistenceQuest(qp));
                }
            }
        }
        return quests;
    }

    /// <summary>
    /// Returns the first active kill part, searched in quest, segment and part order, whose
    /// talk-after-fight list contains id. NoneImportant returns null without searching.
    /// </summary>
    public KillQuestPart GetQuestPartThatWantsToTalkAfterFight(WorldObjectId id)
    {
        if (id == WorldObjectId.NoneImportant)
        {
            return null;
        }
        foreach (Quest q in questList)
        {
            foreach (QuestSegment qs in q.GetQuestSegments())
            {
                foreach (QuestPart qp in qs.parts)
                {
                    if (qp.Status == QuestStatus.Active && qp is KillQuestPart)
                    {
                        KillQuestPart killPart = qp as KillQuestPart;
                        if (killPart.WorldObjectWillTalkAfterFight.Any(x => x == id))
                        {
                            return killPart;
                        }
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Only updates parts already in questList, so it must run after InitQuests. Part ids serve as
    /// keys across all quests, so a duplicate id makes Dictionary.Add throw. Saved records whose id
    /// is not found are ignored.
    /// </summary>
    public void LoadQuests(List<PersistenceQuest> quests)
    {
        Dictionary<int, QuestPart> QuestParts = new Dictionary<int, QuestPart>();
        foreach (Quest q in questList)
        {
            foreach (QuestSegment qs in q.questsegments)
            {
                foreach (QuestPart qp in qs.parts)
                {
                    QuestParts.Add(qp.Id, qp);
                }
            }
        }
        foreach (PersistenceQuest q in quests)
        {
            if (QuestParts.ContainsKey(q.QuestPartId) == true)
            {
                // SetQuestStatus sets the status directly, bypassing the guarded NotStarted,
                // Active and Finished transitions in QuestPart.
                QuestParts[q.QuestPartId].SetQuestStatus((QuestStatus)q.QuestStatus);
                QuestParts[q.QuestPartId].Skipped = q.Skipped;
                // AddProgress adds to the current value instead of replacing it, so this expects
                // parts that still have zero progress; loading onto already loaded parts would
                // double their progress. Each call also saves.
                QuestParts[q.QuestPartId].AddProgress(q.Progress);
            }
        }
    }
    /// <summary>
    /// Gives each active quest one check and collects every part that finished. A single save runs
    /// afterwards, and only if at least one part finished.
    /// </summary>
    public List<QuestPart> QuestFinsihedCheckMany(QuestCheck questCheck, bool hideQueueMessage = false)
    {
        // The active list is taken once before the loop, so a quest that becomes active during the
        // loop is not checked until the next call.
        List<Quest> activeQuests = GetActiveQuests();
        List<QuestPart> impactedQuestParts = new List<QuestPart>();
        foreach (Quest q in activeQuests)
        {
            QuestPart finishedQuestPart = CheckQuest(q, questCheck, hideQueueMessage);
            if (finishedQuestPart != null)
            {
                impactedQuestParts.Add(finishedQuestPart);
            }
        }
        if (impactedQuestParts.Count > 0)
        {
            PersistenceManager.SaveData();
        }
        return impactedQuestParts;
    }

    /// <summary>
    /// Stops at the first active quest whose check finishes a part, then saves and returns that
    /// part. Later quests are not checked for this event, and null means no part finished.
    /// </summary>
    public QuestPart QuestFinsihedCheckOne(QuestCheck questCheck, bool hideQueueMessage = false)
    {
        List<Quest> activeQuests = GetActiveQuests();
        foreach (Quest q in activeQuests)
        {
            QuestPart finishedQuestPart = CheckQuest(q, questCheck, hideQueueMessage);
            if (finishedQuestPart != null)
            {
                PersistenceManager.SaveData();
                return finishedQuestPart;
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the part that the check finished, or null, in which case nothing else happens.
    /// </summary>
    private QuestPart CheckQuest(Quest q, QuestCheck questCheck, bool hideQueueMessage = false)
    {
        QuestPart finishedQuestPart = q.CheckForFinishedQuestParts(questCheck);
        if (finishedQuestPart != null)
        {
            // The next part is activated before IsFinished is read, so the completion test sees
            // the quest after it has advanced.
            q.TryActivateNextQuestPart();
            CheckForDepententQuests(finishedQuestPart.Id);
            if (q.IsFinished())
            {
                if (hideQueueMessage == false)
                {
                    HUDMessageQueue messageQueue = MonoSingleton<HUDMessageQueue>.Instance;
                    HudMessage message = new HudMessage();
                    message.Message = "Quest Completed!\n" + q.Name;
                    message.MessageType = HudMessageType.Quest;
                    message.goldData = finishedQuestPart.CoinGain;
                    message.xpData = finishedQuestPart.XpGain;

                    messageQueue.AddMessage(message);
                }
                // The gold and XP are granted even when the message is hidden; hideQueueMessage
                // only suppresses the HUD entry.
                Singleton<Character>.Instance.AddGold(finishedQuestPart.CoinGain);
                Singleton<Character>.Instance.AddXP(finishedQuestPart.XpGain);
                TalkArea.CheckAlphaQuestionMarks();

                List<QuestPart> qps = new List<QuestPart>();
                qps.Add(finishedQuestPart);
                MessageHub.Publish<TinyNewQuestEventMessage>(new TinyNewQuestEventMessage(q.Id, qps));
                Singleton<AnalyticsController>.Instance.QuestProgress((int)q.Id, finishedQuestPart.Id, Singleton<Character>.Instance.Level, QuestAnalyticEvent.Completed);
            }
            else
            {
                // Update messages are also suppressed for quests hidden from the quest menu, and
                // the Updated analytics event is sent only together with that message.
                if (hideQueueMessage == false && q.HideInQuestMenu == false)
                {
                    HUDMessageQueue messageQueue = MonoSingleton<HUDMessageQueue>.Instance;
                    HudMessage message = new HudMessage();
                    message.Message = "Quest Updated!\n" + q.Name;
                    message.MessageType = HudMessageType.Quest;
                    message.goldData = finishedQuestPart.CoinGain;
                    message.xpData = finishedQuestPart.XpGain;
                    messageQueue.AddMessage(message);
                    Singleton<AnalyticsController>.Instance.QuestProgress((int)q.Id, finishedQuestPart.Id, Singleton<Character>.Instance.Level, QuestAnalyticEvent.Updated);
                }
                Singleton<Character>.Instance.AddGold(finishedQuestPart.CoinGain);
                Singleton<Character>.Instance.AddXP(finishedQuestPart.XpGain);

                List<QuestPart> qps = new List<QuestPart>();
                qps.Add(finishedQuestPart);
                MessageHub.Publish<TinyNewQuestEventMessage>(new TinyNewQuestEventMessage(q.Id, qps));
            }
        }
        return finishedQuestPart;
    }
    /// <summary>
    /// Counts finished parts across all quests.
    /// </summary>
    public int GetNumberOfFinishedQuestsSegments()
    {
        int finishedParts = 0;
        foreach (Quest q in questList)
        {
            foreach (QuestSegment qs in q.GetQuestSegments())
            {
                foreach (QuestPart qp in qs.parts)
                {
                    if (qp.Status == QuestStatus.Finished)
                    {
                        finishedParts++;
                    }
                }
            }
        }
        return finishedParts;
    }
    /// <summary>
    /// When the part with id 105 finishes, three other quests are closed through RemoveQuest.
    /// </summary>
    private void CheckForDepententQuests(int questPartId)
    {
        if (questPartId == 105)
        {
            RemoveQuest(QuestId.FindTheBooze);
            RemoveQuest(QuestId.KillingSolidersOutsideVampireVillage);
            RemoveQuest(QuestId.PackageForGrandma);
        }
    }
    /// <summary>
    /// GetQuest throws if the quest is absent. The quest stays in questList; only the unfinished
    /// parts of its segments are changed.
    /// </summary>
    private void RemoveQuest(QuestId questId)
    {
        Quest q = GetQuest(questId);
        foreach (QuestSegment qs in q.GetQuestSegments())
        {
            qs.SetAllNonFinishedPartsNotDone();
        }
    }
}
