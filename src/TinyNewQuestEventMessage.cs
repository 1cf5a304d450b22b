/*
 * TinyMessenger message holding a quest id, also passed as sender, and the caller's quest-part
 * list, not copied.
 */
using System.Collections.Generic;

public class TinyNewQuestEventMessage : TinyMessenger.TinyMessageBase
{
    public TinyNewQuestEventMessage(QuestId questId, List<QuestPart> questParts) : base(questId)
    {
        QuestId = questId;
        QuestParts = questParts;
    }
    public QuestId QuestId { get; set; }
    public List<QuestPart> QuestParts { get; set; }
}
