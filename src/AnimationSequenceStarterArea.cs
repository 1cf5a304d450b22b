/*
 * Marks a trigger zone that starts a named animation sequence when the player enters. Its
 * requirement can block the sequence, and it never offers an interaction button.
 */
using UnityEngine;

public class AnimationSequenceStarterArea : AreaInteractable
{

    public string animationName = string.Empty;

    public override void OnEnter()
    {
        // A zero quest or world-information id means that check is skipped. Otherwise the sequence
        // plays only while the required quest is active and before the disqualifying information
        // is acquired.
        if(requirment.RequiredActiveQuest != 0 && !requirment.IsActiveRequiredQuestActive())
        {
            return;
        }
        if (requirment.DisqWorldInformation != 0 && requirment.IsDisqWorldInformationAquired())
        {
            return;
        }
        AnimationSequenceHandler.Instance.StartAnimationSequence(animationName);
    }

    public override bool ShowInteractionButton()
    {
        return false;
    }
}
