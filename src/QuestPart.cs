/*
 * Defines a quest step and its kinds. QuestPart holds an id, a description, a status, progress,
 * gold and XP rewards, and a Skipped flag. Its status moves from NotStarted to Active to Finished
 * through guarded setters, or is set directly when loading. Each subclass overrides
 * CheckIfPlayerFinishedAQuest to decide whether a QuestCheck completes it, by matching a world
 * event, gathered world information, kills, pillar points, a talker or a destination. Some
 * subclasses also override GetProgressString to return a suffix such as " (2/5)"; the base
 * versions never finish and return an empty string.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class QuestPart
{
    public QuestPart(int id, string description)
    {
        Status = QuestStatus.NotStarted;
        Description = description;
        Id = id;
    }
    public string Description { get; set; }
    public ObscuredInt Id { get; set; }
    /// <summary>
    /// Private, so it is read only through GetProgress and changed only through AddProgress.
    /// </summary>
    ObscuredInt Progress { get; set; }
    public QuestStatus Status { get; private set; }
    public Quest Parent { get; set; }
    public QuestSegment Segment { get; set; }
    public ObscuredInt CoinGain { get; set; }
    public ObscuredInt XpGain { get; set; }
    public ObscuredBool Skipped;

    /// <summary>
    /// A negative amount lowers progress. Every call runs PersistenceManager.SaveData, so repeated
    /// calls save once each.
    /// </summary>
    public void AddProgress(int amount)
    {
        Progress = Progress + amount;
        PersistenceManager.SaveData();
    }

    public int GetProgress()
    {
        return Progress;
    }
    public void SetGoldAndXp(int goldGain, int xpGain)
    {
        CoinGain = goldGain;
        XpGain = xpGain;
    }
    /// <summary>
    /// Only a NotStarted part becomes Active; any other status is left unchanged.
    /// </summary>
    public void SetQuestPartActive()
    {
        if (Status == QuestStatus.NotStarted)
        {
            Status = QuestStatus.Active;
        }
        else
        {
            H.print($"Trying to activate a questpart with status {Status}");
        }
    }
    /// <summary>
    /// Only an Active part becomes Finished; a part in any other status, NotStarted included, keeps
    /// it.
    /// </summary>
    public void SetQuestPartFinished()
    {
        if (Status == QuestStatus.Active)
        {
            Status = QuestStatus.Finished;
        }

        else
        {
            H.print($"Trying to finish a questpart with status {Status}");
        }
    }
    /// <summary>
    /// Unguarded setter used when loading saved state; it can move a part to any status.
    /// </summary>
    public void SetQuestStatus(QuestStatus qs)
    {
        Status = qs;
    }
    //subtypes override these values
    public virtual bool CheckIfPlayerFinishedAQuest(QuestCheck questCheck)
    {
        return false;
    }
    public virtual string GetProgressString()
    {
        return "";
    }
}
public class EventQuestPart : QuestPart
{
    WorldEventId EventId;
    WorldEventStatus ReqEventStatus;
    public EventQuestPart(int id, string description, WorldEventId eventId, WorldEventStatus requiredStatus = WorldEventStatus.None) : base(id, description)
    {
        ReqEventStatus = requiredStatus;
        EventId = eventId;
    }

    /// <summary>
    /// WorldEventId.None never matches. A part built without a required status accepts its event in
    /// any status; otherwise questCheck.evensStatus must also equal the required status. For
    /// example, a part for event E with status None finishes on any check that carries E.
    /// </summary>
    public override bool CheckIfPlayerFinishedAQuest(QuestCheck questCheck)
    {
        if (questCheck.eventId == WorldEventId.None)
        {
            return false;
        }
        if (EventId == questCheck.eventId)
        {
            if (ReqEventStatus == WorldEventStatus.None)
            {
                return true;
            }
            if (ReqEventStatus == questCheck.evensStatus)
            {
                return true;
            }
        }
        return false;
    }
}
public class InformationGatherQuestPart : QuestPart
{
    WorldInformationCategory _requiredWorldInformation;
    /// <summary>
    /// Zero selects counting mode; any positive weight switches to the summed ItemWeight test
    /// further down.
    /// </summary>
    int _requiredInformationWeight = 0;
    int _requiredCount = 0;
    public InformationGatherQuestPart(int id, string description, WorldInformationCategory requiredCategory, int requiredInformationWeight = 0, int requiredCount = 0) : base(id, description)
    {
        _requiredWorldInformation = requiredCategory;
        _requiredInformationWeight = requiredInformationWeight;
        _requiredCount = requiredCount;
    }

    public override bool CheckIfPlayerFinishedAQuest(QuestCheck questCheck)
    {
        // Only checks for this part's category go on, and the None category is always rejected.
        if (_requiredWorldInformation != questCheck.Category || questCheck.Category == WorldInformationCategory.None)
        {
            return false;
        }
        List<WorldInformation> currentWorldInformation = Singleton<Character>.Instance.GetWorldInformation(_requiredWorldInformation);
        List<WorldInformation> requiredWorldInformation = Singleton<WorldInformationManager>.Instance.GetWorldInformation(_requiredWorldInformation);
        if (_requiredInformationWeight == 0)
        {
            // Brings the progress up to the count of gathered items, so a repeated check adds none.
            AddProgress(currentWorldInformation.Count - GetProgress());
            int currentCount = Singleton<Character>.Instance.GetWorldInformation(_requiredWorldInformation).Count;
            // Reaching a set required count finishes the part. Below that count, the full-set test
            // still runs: with a count of 3 and 2 of 5 known items gathered, the part finishes
            // only if all 5 are held, which cannot happen here.
            if (_requiredCount > 0)
            {
                if (currentCount >= _requiredCount)
                {
                    return true;
                }
            }
            // Every item the manager lists for this category needs a matching id in the
            // character's list; an empty manager list returns true.
            foreach (WorldInformation req in requiredWorldInformation)
            {
                if (currentWorldInformation.Any(x => x.Id == req.Id) == false)
                {
                    return false;
                }
            }
            return true;
        }
        else
        {
            // In weight mode, with a required weight of 10, items weighing 4 and 7 sum to 11, so
            // the part finishes.
            int currentItemwWeight = currentWorldInformation.Sum(x => x.ItemWeight);
            if (currentItemwWeight >= _requiredInformationWeight)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// The needed total is requiredCount when it is set, otherwise the number of items in the
    /// category; the shown progress is the count synced by the check. Weight mode returns an empty
    /// string.
    /// </summary>
    public override string GetProgressString()
    {
        if (_requiredInformationWeight == 0)
        {
            int neededProgress = Singleton<WorldInformationManager>.Instance.GetWorldInformation(_requiredWorldInformation).Count;
            if (_requiredCount != 0)
            {
                neededProgress = _requiredCount;
            }
            return " (" + base.GetProgress() + "/" + neededProgress + ")";
        }
        return "";
    }
}
public class KillQuestPart : QuestPart
{
    public EnemyEnum MonsterId { get; set; }
    public int AmountToKill { get; set; }
    /// <summary>
    /// The constructor does not set this list; GetQuestPartThatWantsToTalkAfterFight in
    /// QuestManager reads it.
    /// </summary>
    public List<WorldObjectId> WorldObjectWillTalkAfterFight { get; set; }

    public KillQuestPart(int id, string description, EnemyEnum enemyEnum, int amountToKill) : base(id, description)
    {
        MonsterId = enemyEnum;
        AmountToKill = amountToKill;
    }

    /// <summary>
    /// Progress grows only when this part's monster is among the killed ids, but the threshold is
    /// tested on every call, so a part already at its amount returns true for any check. For
    /// example, with AmountToKill 3 and progress 2, a check with one kill of this monster raises
    /// progress to 3 and returns true.
    /// </summary>
    public override bool CheckIfPlayerFinishedAQuest(QuestCheck questCheck)
    {
        if (questCheck.MonsterKilledId.Any(x => x == (int)MonsterId))
        {
            AddProgress(questCheck.AmountOfMonstersKilled);
        }
        if (GetProgress() >= AmountToKill)
        {
            return true;
        }
        return false;
    }

    public override string GetProgressString()
    {
        // A part that needs a single kill shows no counter.
        if (AmountToKill == 1)
        {
            return "";
        }
        return " (" + base.GetProgress() + "/" + AmountToKill + ")";
    }
}
public class PillarQuestPart : QuestPart
{
    WorldObjectId _pillarQuestId;
    public PillarQuestPart(int id, WorldObjectId pillarQuestId, string description) : base(id, description)
    {
        _pillarQuestId = pillarQuestId;
    }
    /// <summary>
    /// Ignores questCheck: the part finishes as soon as the pillar ability has any points, and
    /// never while GetMightFromPillarId returns null.
    /// </summary>
    public override bool CheckIfPlayerFinishedAQuest(QuestCheck questCheck)
    {
        Ability pillar = Singleton<AbilityManager>.Instance.GetMightFromPillarId(_pillarQuestId);
        if (pillar != null && pillar.Points > 0)
        {
            return true;
        }
        return false;
    }
}
public class TalkQuestPart : QuestPart
{
    public WorldObjectId TalkerId { get; set; }
    public TalkQuestPart(int id, string description, WorldObjectId talkerId) : base(id, description)
    {
        TalkerId = talkerId;
    }


    public override bool CheckIfPlayerFinishedAQuest(QuestCheck questCheck)
    {
        // NoneImportant never matches, even when TalkerId is NoneImportant.
        if(questCheck.TalkerId == WorldObjectId.NoneImportant)
        {
            return false;
        }
        if (questCheck.TalkerId == TalkerId)
        {
            return true;
        }
        return false;
    }
}
public class TravelToQuestPart : QuestPart
{
    public WorldPartId WorldPartToTravelTo { get; set; }
    public WorldObjectId WorldObjectToTravelTo { get; set; }

    /// <summary>
    /// Each constructor sets one target, and the other property keeps its enum default.
    /// </summary>
    public TravelToQuestPart(int id, string description, WorldPartId worldPartToTravelTo) : base(id, description)
    {
        WorldPartToTravelTo = worldPartToTravelTo;
    }
    public TravelToQuestPart(int id, string description, WorldObjectId worldObjectToTravelTo) : base(id, description)
    {
        WorldObjectToTravelTo = worldObjectToTravelTo;
    }

    /// <summary>
    /// Finishes on either a matching world part, where None is ignored, or a matching TalkerId,
    /// where NoneImportant is ignored.
    /// </summary>
    public override bool CheckIfPlayerFinishedAQuest(QuestCheck questCheck)
    {
        if (questCheck.worldPartId != WorldPartId.None)
        {
            if (questCheck.worldPartId == WorldPartToTravelTo)
            {
                return true;
            }
        }
        if(questCheck.TalkerId != WorldObjectId.NoneImportant && WorldObjectToTravelTo == questCheck.TalkerId)
        {
            return true;
        }
        return false;
    }
}
