/*
 * Groups quest parts with a CanOnlyDoOnePart flag and top text; its two helpers close parts early
 * and mark them Skipped.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class QuestSegment
{
    public List<QuestPart> parts = new List<QuestPart>();
    public QuestSegment()
    {
    }

    public bool CanOnlyDoOnePart { get; set; }
    public string QuestTextTop { get; set; }

    internal void SetActivePartsNotDone()
    {
        foreach (QuestPart qp in parts.Where(x => x.Status == QuestStatus.Active))
        {
            qp.SetQuestPartFinished();
            qp.Skipped = true;
        }
    }
    /// <summary>
    /// Parts still NotStarted are marked Skipped but keep their status, because
    /// SetQuestPartFinished finishes only Active parts.
    /// </summary>
    internal void SetAllNonFinishedPartsNotDone()
    {
        foreach (QuestPart qp in parts.Where(x => x.Status != QuestStatus.Finished))
        {
            qp.SetQuestPartFinished();
            qp.Skipped = true;
        }
    }
}
