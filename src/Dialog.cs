/*
 * One conversation node: its opening text, the conditions that can redirect or suppress it, and
 * the answers the player may pick. The talking area calls SetDialogInitialization on a shared
 * DialogInitialization. A failing condition writes either a jump index or an empty text into it,
 * and the area repeats this until the index settles. GetValidAnswers filters the answer list
 * against each answer's own requirement and the player's inventory, so its result depends on the
 * current quest, world event and inventory state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so a talking area can hold and edit a list of these in the Unity inspector; jump
/// values in the requirement refer to positions in that list.
/// </summary>
[Serializable]
public class Dialog
{
    public Dialog()
    {
    }

    [TextArea]
    public string text;
    public String secondTimeText;

    /// <summary>
    /// Hidden from the inspector; TalkArea clears it on every dialog it hands to the view before a
    /// conversation starts.
    /// </summary>
    [HideInInspector]
    public bool haveUsedFirst;
    public int index;
    public DialogRequirement requirement = new DialogRequirement();
    public List<DialogAnswer> answers = new List<DialogAnswer>();

    /// <summary>
    /// Writes this node's outcome into the shared initialization. The text is set first, so a
    /// failing condition either keeps it and sets dialogIndex, or blanks it. Jump values are
    /// 1-based and 0 means no jump: a RequiredQuestJump of 3 stores index 2, while 0 empties the
    /// text, which the caller treats as nothing to say.
    /// </summary>
    public void SetDialogInitialization(DialogInitialization dialogInitialization)
    {
        dialogInitialization.startingText = text;
        // The quest conditions form an else-if chain: only the first quest field that is not None
        // is evaluated, even when later quest fields are also set.
        if (requirement.RequiredActiveQuest != QuestId.None)
        {
            if (!this.requirement.IsActiveRequiredQuestActive())
            {
                if (this.requirement.RequiredQuestJump != 0)
                {
                    dialogInitialization.dialogIndex = this.requirement.RequiredQuestJump - 1;
                }
                else
                {
                    dialogInitialization.startingText = String.Empty;
                }
            }
        }
        else if (this.requirement.DisquActiveQuest != QuestId.None)
        {
            if (this.requirement.IsActiveDisqualifiedQuestActive())
            {
                if (this.requirement.DisquActiveJump != 0)
                {
                    dialogInitialization.dialogIndex = this.requirement.DisquActiveJump - 1;
                }
                else
                {
                    dialogInitialization.startingText = String.Empty;
                }
            }
        }
        else if (this.requirement.DisquActiveOrFinishedeQuest != QuestId.None)
        {
            if (this.requirement.IsActiveOrFinishedDisqualifiedQuestActiveOrFinished())
            {
                if (this.requirement.DisquActiveOrFinishJump != 0)
                {
                    dialogInitialization.dialogIndex = this.requirement.DisquActiveOrFinishJump - 1;
                }
                else
                {
                    dialogInitialization.startingText = String.Empty;
                }
            }
        }
        else if (this.requirement.DisqFinishedQuest != QuestId.None)
        {
            if (this.requirement.IsDisqFinishedQuestFinshed())
            {
                if (this.requirement.DisqFinishedQuestQuestJump != 0)
                {
                    dialogInitialization.dialogIndex = this.requirement.DisqFinishedQuestQuestJump - 1;
                }
                else
                {
                    dialogInitialization.startingText = String.Empty;
                }
            }
        }
        else if (this.requirement.DisqSkippedQuest != QuestId.None)
        {
            if (this.requirement.IsDisqSkippedQuestSkipped())
            {
                if (this.requirement.DisqSkippedQuestJump != 0)
                {
                    dialogInitialization.dialogIndex = this.requirement.DisqSkippedQuestJump - 1;
                }
                else
                {
                    dialogInitialization.startingText = String.Empty;
                }
            }
        }
        else if (this.requirement.RequiredFinishedQuest != QuestId.None)
        {
            if (!this.requirement.IsFinishedRequiredQuestFinsihed())
            {
                if (this.requirement.RequiredFinishedJump != 0)
                {
                    dialogInitialization.dialogIndex = this.requirement.RequiredFinishedJump - 1;
                }
                else
                {
                    dialogInitialization.startingText = String.Empty;
                }
            }
        }

        // The world information and world event checks below are independent ifs run after the
        // quest chain, so when several fail, the last one decides the index or blanks the text.
        if (this.requirement.DisqWorldInformation != 0)
        {
            if (this.requirement.IsDisqWorldInformationAquired())
            {
                if (this.requirement.disqWorldInformationJump != 0)
                {
                    dialogInitialization.dialogIndex = this.requirement.disqWorldInformationJump - 1;
                }
                else
                {
                    dialogInitialization.startingText = String.Empty;
                }
            }
        }

        if (this.requirement.DisqWorldEventIdQuest != WorldEventId.None)
        {
            if (this.requirement.IsDisqWorldEventAquired())
            {
                if (this.requirement.disqWorldEventRequiredJump != 0)
                {
                    dialogInitialization.dialogIndex = this.requirement.disqWorldEventRequiredJump - 1;
                }
                else
                {
                    dialogInitialization.startingText = String.Empty;
                }
            }
        }

        if (this.requirement.ReqWorldEventIdQuest != WorldEventId.None)
        {
            // Unlike the disqualifying checks above, this one redirects when the required event is
            // not present, or lacks the required status if one is set.
            if (!this.requirement.IsReqWorldEventAquired())
            {
                if (this.requirement.reqWorldEventRequiredJump != 0)
                {
                    dialogInitialization.dialogIndex = this.requirement.reqWorldEventRequiredJump - 1;
                }
                else
                {
                    dialogInitialization.startingText = String.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Builds a new list and leaves the serialized answers untouched. An answer is dropped if any
    /// single check fails. Each requirement helper returns the passing value when its field is
    /// unset, so an answer with an empty requirement is always kept unless it is a RequireItem
    /// answer.
    /// </summary>
    internal List<DialogAnswer> GetValidAnswers()
    {
        List<DialogAnswer> returnList = new List<DialogAnswer>();
        foreach (DialogAnswer item in answers)
        {
            bool valid = true;
            // RequireItem answers are only offered when the inventory already holds the item type
            // given by data and data2; the matching action later removes it.
            if (item.type == DialogType.RequireItem)
            {
                if (!Singleton<CharacterInventory>.Instance.HasItemType(item.data, item.data2))
                {
                    valid = false;
                }
            }
            if (!item.requirement.IsActiveRequiredQuestActive())
            { 
                valid = false;
            }
            if (item.requirement.IsActiveDisqualifiedQuestActive())
            {
                valid = false;
            }
            if (item.requirement.IsActiveOrFinishedDisqualifiedQuestActiveOrFinished())
            {
                valid = false;
            }
            if (item.requirement.IsDisqWorldInformationAquired())
            {
                valid = false;
            }
            if (!item.requirement.IsReqWorldInformationAquired())
            {
                valid = false;
            }
            if (!item.requirement.IsFinishedRequiredQuestFinsihed())
            {
                valid = false;
            }
            if (!item.requirement.IsReqWorldEventAquired())
            {
                valid = false;
            }

            if (valid)
            {
                returnList.Add(item);
            }
        }
        return returnList;
    }
}
