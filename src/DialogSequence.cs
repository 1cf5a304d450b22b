/*
 * Shows one dialog line in the dialog view, with up to four answers. It can also add a talk
 * overlay over the talker's area. When the view reports a choice, the chosen answer's jump index
 * goes into the shared SequenceJumper, which makes the player skip ahead. A positive autoCloseTime
 * closes all views after that many seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DialogSequence : AnimationSequence
{

    public string Text;
    public string talkerName;
    public GameObject talker;
    public float autoCloseTime;
    public bool isMonologue;
    public TalkSpeedType talkSpeedType;

    public WorldObjectId talkerId;

    public DialogAnswer answer1 = new DialogAnswer();
    public DialogAnswer answer2 = new DialogAnswer();
    public DialogAnswer answer3 = new DialogAnswer();
    public DialogAnswer answer4 = new DialogAnswer();
    public override IEnumerator PlaySequence(SequenceJumper sequenceJumper)
    {
        DialogView view = MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Dialog) as DialogView;
        // Only a positive time asks the view to close itself.
        var AutoClose = autoCloseTime > 0;
        List<Dialog> dialogs = new List<Dialog>();
        // The overlay is added only for a named talker and only outside a monologue. The id must
        // also be registered in AreaManager as a TalkArea. In every other case the overlay is left
        // out.
        if (talkerId != WorldObjectId.NoneImportant && !isMonologue)
        {
            if (MonoSingleton<AreaManager>.Instance.areas.ContainsKey(talkerId))
            {
                var area = MonoSingleton<AreaManager>.Instance.areas[talkerId];
                if (area is TalkArea)
                {
                    var talker = area as TalkArea;
                    MonoSingleton<Hud>.Instance.AddTextOverlayInteraction(talkerName, talker.transform, OverlayType.Talk);
                }
            }
        }
        dialogs.Add(new Dialog()
        {
            text = Text,
            answers = GetAnswers()
        });
        // The callback gets the chosen answer or null. An answer stores its aniSeqJump, which the
        // player reads as a 1-based position to skip to. Null stores 0, so nothing is skipped.
        // Both paths remove the overlay and mark the step done.
        view.SetText(Text, dialogs, 0, talkerName , AutoClose, true, talkSpeedType, (answer) =>
        {
            if (answer != null)
            {
                sequenceJumper.indexToJumpTo = answer.aniSeqJump;
                sequenceDone = true;
            }
            else
            {
                sequenceJumper.indexToJumpTo = 0;
            }

            MonoSingleton<Hud>.Instance.RemoveTextOverlayInteraction();
            sequenceDone = true;
        });
        if (autoCloseTime != 0)
        {
            yield return new WaitForSeconds(autoCloseTime);
            // Runs after the wait whether or not the dialog callback has fired. It hides every
            // view and turns the HUD buttons back on.
            CloseView();
        }
        yield return WaitForAnimationToFinish(sequenceJumper);
    }

    public void CloseView()
    {
        MonoSingleton<ViewManager>.Instance.HideAllViews();
        MonoSingleton<Hud>.Instance.ToogleButtons(true);
        MonoSingleton<Hud>.Instance.RemoveTextOverlayInteraction();
    }

    /// <summary>
    /// Keeps answers in slot order and drops null slots and NoAnswer slots. For example, if only
    /// slots 1 and 3 are set, the list has two entries and answer3 is at index 1.
    /// </summary>
    public List<DialogAnswer> GetAnswers()
    {
        List<DialogAnswer> answers = new List<DialogAnswer>();
        if (answer1 != null && answer1.type != DialogType.NoAnswer)
        {
            answers.Add(answer1);
        }
        if (answer2 != null && answer2.type != DialogType.NoAnswer)
        {
            answers.Add(answer2);
        }
        if (answer3 != null && answer3.type != DialogType.NoAnswer)
        {
            answers.Add(answer3);
        }
        if (answer4 != null && answer4.type != DialogType.NoAnswer)
        {
            answers.Add(answer4);
        }
        return answers;
    }
}
