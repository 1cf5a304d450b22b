using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A quest: segments done one after another, each with parts. Its state is read from the parts
/// alone, so a quest restored from a save needs nothing else: it is active while a part is active
/// and finished once every part is finished or skipped.
/// </summary>
public class Quest
{
	public List<QuestSegment> questsegments = new List<QuestSegment>();

	public Quest(QuestId id, string name)
	{
		Id = id;
		Name = name;
	}

	public QuestId Id { get; private set; }
	public string Name { get; private set; }
	public bool HideQuestionMark { get; set; }
	public bool HideInQuestMenu { get; set; }

	public void AddQuestSegment(QuestSegment segment)
	{
		foreach (QuestPart part in segment.parts)
		{
			part.Segment = segment;
		}
		questsegments.Add(segment);
	}

	public List<QuestSegment> GetQuestSegments()
	{
		return questsegments;
	}

	IEnumerable<QuestPart> GetParts()
	{
		return questsegments.SelectMany(x => x.parts);
	}

	QuestPart GetPart(int partId)
	{
		return GetParts().FirstOrDefault(x => x.Id == partId);
	}

	public bool IsActive()
	{
		return GetParts().Any(x => x.Status == QuestStatus.Active);
	}

	public bool IsFinished()
	{
		return GetParts().All(x => x.Status == QuestStatus.Finished || x.Skipped);
	}

	public bool IsActiveOrFinished()
	{
		return IsActive() || IsFinished();
	}

	public bool IsQuestPartActive(int partId)
	{
		QuestPart part = GetPart(partId);
		return part != null && part.Status == QuestStatus.Active;
	}

	public bool IsQuestPartFinished(int partId)
	{
		QuestPart part = GetPart(partId);
		return part != null && part.Status == QuestStatus.Finished;
	}

	public bool IsQuestPartSkipped(int partId)
	{
		QuestPart part = GetPart(partId);
		return part != null && part.Skipped;
	}

	/// <summary>
	/// The segment the quest is at: the first with a part not yet finished.
	/// </summary>
	public QuestSegment GetActiveQuestSegment()
	{
		return questsegments.FirstOrDefault(x => x.parts.Any(p => p.Status != QuestStatus.Finished));
	}

	/// <summary>
	/// The segment holding the active parts; null while the quest is not active.
	/// </summary>
	public QuestSegment GetFirstActiveQuestSegment()
	{
		return questsegments.FirstOrDefault(x => x.parts.Any(p => p.Status == QuestStatus.Active));
	}

	/// <summary>
	/// Activates the first segment's parts, tells the world (objects that wait for the quest) and
	/// analytics.
	/// </summary>
	public void StartQuest()
	{
		TryActivateNextQuestPart();
		List<QuestPart> started = GetParts().Where(x => x.Status == QuestStatus.Active).ToList();
		MessageHub.Publish(new TinyNewQuestEventMessage(Id, started));
		if (started.Count > 0)
		{
			Singleton<AnalyticsController>.Instance.QuestProgress((int)Id, started[0].Id, Singleton<Character>.Instance.Level, QuestAnalyticEvent.Started);
		}
	}

	/// <summary>
	/// Gives the check to the active parts and returns the first one it finishes, or null. In a
	/// segment where only one part may be done, the other active parts are then skipped.
	/// </summary>
	public QuestPart CheckForFinishedQuestParts(QuestCheck questCheck)
	{
		foreach (QuestPart part in GetParts().Where(x => x.Status == QuestStatus.Active).ToList())
		{
			if (part.CheckIfPlayerFinishedAQuest(questCheck))
			{
				part.SetQuestPartFinished();
				if (part.Segment.CanOnlyDoOnePart)
				{
					part.Segment.SetActivePartsNotDone();
				}
				return part;
			}
		}
		return null;
	}

	/// <summary>
	/// Once no part is active, the parts of the next segment that has parts left to start become
	/// active.
	/// </summary>
	public void TryActivateNextQuestPart()
	{
		if (IsActive())
		{
			return;
		}
		QuestSegment next = questsegments.FirstOrDefault(x => x.parts.Any(p => p.Status == QuestStatus.NotStarted && !p.Skipped));
		if (next != null)
		{
			foreach (QuestPart part in next.parts)
			{
				part.SetQuestPartActive();
			}
		}
	}
}
