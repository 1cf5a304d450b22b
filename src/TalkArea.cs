/*
 * An area that opens a conversation with a talker. It picks a starting dialog by repeatedly
 * applying each dialog's requirements, falls back to a random default line when none qualifies,
 * and can inject a post-fight dialog. It also decides whether the interaction button shows and
 * which overlay type is used. For talkers offering a quest it keeps a question mark overhead,
 * faded while the quest is active and hidden once it is finished. A static list of faded areas
 * lets CheckAlphaQuestionMarks refresh them together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Object = UnityEngine.Object;

public class TalkArea : AreaInteractable
{
    public string talkerName;
    public bool isMonologue;
    public bool ShowQuestionMarkIfStartDialogIsPresent;
    public List<Dialog> dialogs = new List<Dialog>();
    public TalkSpeedType talkSpeed;
    public List<string> defaultDialog;
    private Transform questMark;

    public Dialog postFightDialog = new Dialog();
    /// <summary>
    /// Static, so it applies to whichever talker is interacted with next; OnInteract clears it
    /// after use.
    /// </summary>
    public static bool IsAfterFightTalk;
    public GameObject questionMark;
    public bool showOverLayAsFightArea;
    public float overrideIconOffset;

    public bool showHealMark;

    protected override void OnAwake()
    {
        if (showHealMark)
        {
            SetUpIcon(FloatingIconType.Heal);
        }
    }

    void Start()
    {
        if (this.ShowQuestionMarkIfStartDialogIsPresent)
        {
            // The mark is set after any running animation. The null check uses Unity's overloaded
            // equality, which also catches an area destroyed while waiting.
            MonoSingleton<ActionEnqueuer>.Instance.RunOrWaitForAnimationDone(delegate
            {
                if (this == null)
                {
                    return;
                }
                this.SetQuestMark();
            });
        }
    }

    public override string GetOverlayName()
    {
        if (this.isMonologue)
        {
            return string.Empty;
        }
        return string.IsNullOrEmpty(this.talkerName) ? base.name : this.talkerName;
    }

    public override OverlayType GetOverlayType()
    {
        if (this.showOverLayAsFightArea)
        {
            return OverlayType.Fight;
        }
        // Only a mark above 0.75 alpha shows as Quest; a faded mark at 70/255, about 0.27, falls
        // through to Talk.
        if (this.questionMark != null && this.questionMark.activeInHierarchy &&
            this.questionMark.GetComponent<SpriteRenderer>().color.a > 0.75f)
        {
            return OverlayType.Quest;
        }
        return OverlayType.Talk;
    }

    /// <summary>
    /// Any default line makes the button show. Otherwise only the first dialog and the dialogs
    /// reachable through RequiredQuestJump are considered.
    /// </summary>
    public override bool ShowInteractionButton()
    {
        if (this.defaultDialog.Count == 0)
        {
            if (this.dialogs.Count == 0)
            {
                return false;
            }

            Dialog workingDialog = dialogs[0];
            if (workingDialog == null)
                return false;

            bool start = workingDialog.requirement.IsActiveRequiredQuestActive();

            if (start && workingDialog.requirement.IsDisqWorldInformationAquired())
                return false;

            if (start)
                return true;

            // Follows the 1-based jump chain: a jump of 2 checks dialogs[1], then that dialog's
            // own jump, until one dialog's required quest is active or a jump of 0 ends the chain.
            int jumpIndex = workingDialog.requirement.RequiredQuestJump;

            while (jumpIndex != 0)
            {
                Dialog nextDia = this.dialogs[jumpIndex-1];
                if (nextDia.requirement.IsActiveRequiredQuestActive())
                {
                    return true;
                }
                jumpIndex = nextDia.requirement.RequiredQuestJump;
            }
            return false;
        }
        return true;
    }

    public override void OnInteract(Action OnInteractionFinished = null)
    {
        DialogView dialogView = MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Dialog, null, null) as DialogView;

        DialogInitialization dialogInitialization = new DialogInitialization();
        Dialog workingDialog = null;
        List<Dialog> usedDialogs = null;

        if (this.dialogs.Count > 0)
        {
            workingDialog = this.dialogs[0];
            dialogInitialization.dialogIndex = 0;
            dialogInitialization.startingText = workingDialog.text;
        }

        if (workingDialog != null)
        {
            // Repeats until a pass leaves the index unchanged. Example: dialogs[0] needs an
            // inactive quest and has RequiredQuestJump 3, so the index becomes 2 and dialogs[2]
            // and its text are taken. The next pass applies dialogs[2]'s own requirements and, if
            // they set nothing new, stops there.
            int oldIndex = 0;
            do
            {
                oldIndex = dialogInitialization.dialogIndex;
                workingDialog.SetDialogInitialization(dialogInitialization);
                if (dialogInitialization.dialogIndex != 0)
                {
                    // An empty text means the node was suppressed rather than redirected, so the
                    // working dialog is not switched.
                    if (!String.IsNullOrEmpty(dialogInitialization.startingText))
                    {
                        workingDialog = this.dialogs[dialogInitialization.dialogIndex];
                        dialogInitialization.startingText = workingDialog.text;
                    }
                }
            } while (oldIndex != dialogInitialization.dialogIndex);

        }

        // No dialog text survived, so a random default line is shown and the view receives a null
        // dialog list.
        if (String.IsNullOrEmpty(dialogInitialization.startingText))
        {
            dialogInitialization.startingText = this.defaultDialog.GetRandomFromList<string>();
        }
        else
        {
            usedDialogs = this.dialogs;
        }
        if (this.isMonologue)
        {
            // The monologue overwrites talkerName on the component itself, so the field keeps the
            // character's name afterwards.
            this.talkerName = Singleton<Character>.Instance.Name;
        }
        if (String.IsNullOrEmpty(this.talkerName))
        {
            this.talkerName = base.name;
        }
        if (IsAfterFightTalk)
        {
            // Appended to a copy of the talker's own list when one is used, so that list stays as
            // it is.
            if (usedDialogs == null)
                usedDialogs = new List<Dialog>();
            else
                usedDialogs = new List<Dialog>(usedDialogs);

            usedDialogs.Add(postFightDialog);
            dialogInitialization.startingText = postFightDialog.text;
            // The post-fight dialog is the last entry, so its index equals the list's former
            // count.
            dialogInitialization.dialogIndex = usedDialogs.IndexOf(postFightDialog);
            IsAfterFightTalk = false;
        }

        if (usedDialogs != null)
        {
            // Clears the per-conversation flag on every dialog passed, including the post-fight
            // one.
            usedDialogs.ForEach(x => x.haveUsedFirst = false);
        }
        dialogView.SetText(dialogInitialization.startingText, usedDialogs, dialogInitialization.dialogIndex, this.talkerName, false, true, talkSpeed, delegate (DialogAnswer answer)
        {
            if (OnInteractionFinished != null)
                OnInteractionFinished.Invoke();
            SetQuestMark();

            // id is the area's world object id; two specific talkers trigger tutorials when the
            // conversation's callback runs.
            if (id == WorldObjectId.FirstSava)
            {
                MonoSingleton<TutorialManager>.Instance.DoPotionTutorial();
            }
            else if (id == WorldObjectId.TsisanaThePotionMaker)
            {
                if (Singleton<QuestManager>.Instance.GetQuest(QuestId.Thirst).GetActiveQuestSegment().parts.First().Id == 132)
                {
                    MonoSingleton<TutorialManager>.Instance.DoBetaTutorial();
                }
            }
        });
    }

    public static List<TalkArea> areasWithAlphaQuestionMarks = new List<TalkArea>();

    public static void CheckAlphaQuestionMarks()
    {
        foreach (TalkArea area in areasWithAlphaQuestionMarks)
        { 
            if(area != null)
                area.SetQuestMark();
        }
    }

    /// <summary>
    /// Uses the first StartQuest answer found across all dialogs; without one, or when the feature
    /// is off, nothing changes.
    /// </summary>
    public void SetQuestMark()
    {
        QuestId id = QuestId.None;
        if (!this.ShowQuestionMarkIfStartDialogIsPresent)
        {
            return;
        }
        foreach (Dialog diag in this.dialogs)
        {

            foreach (DialogAnswer answer in diag.answers)
            {
                if (answer.type == DialogType.StartQuest)
                {
                    id = answer.questId;
                    break;
                }
            }
            if (id != QuestId.None)
                break;
        }
        if (id == QuestId.None)
        {
            return;
        }

        Quest questToPlay = Singleton<QuestManager>.Instance.GetQuest(id);
        if (questToPlay.IsFinished())
        {
            if (this.questionMark != null)
            {
                this.questionMark.SetActive(false);
            }
            return;
        }
        // An existing child named queststartermark is reused, so repeated calls only update its
        // alpha instead of creating another mark.
        foreach (Transform child in base.transform)
        {
            if (child.name == "queststartermark")
            {
                SetAlphaQuestMark(questToPlay);
                return;
            }
        }
        // Created from the Resources asset of the same name, parented to the talker and placed at
        // its position before the optional vertical offset is applied.
        this.questionMark = Instantiate( Resources.Load<GameObject>("queststartermark"));
        this.questionMark.name = "queststartermark";
        this.questionMark.transform.localScale = new Vector3(0.52f, 0.52f, 0.52f);
        this.questionMark.transform.parent = base.transform;
        this.questionMark.transform.position = base.transform.position;
        SetAlphaQuestMark(questToPlay);
        if (this.overrideIconOffset != 0f)
        {
            this.questionMark.transform.localPosition += Vector3.up * this.overrideIconOffset;
        }
    }

    private void SetAlphaQuestMark(Quest quest)
    {
        // Only an active quest fades the mark to alpha 70/255 and registers the area for
        // CheckAlphaQuestionMarks; a quest not yet started keeps the mark's current colour.
        if (quest.IsActive())
        {
            if (this.questionMark != null)
            {
                if(!areasWithAlphaQuestionMarks.Contains(this))
                    areasWithAlphaQuestionMarks.Add(this);

                this.questionMark.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 70);
            }
        }
    }
}
