/*
 * Starts a fight in place of the rest of the animation. It first clears the shared playing flag
 * and publishes the done message itself, so the player's end-of-run cleanup is skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StartFightSequence : AnimationSequence
{

    public EnemyEnum monsterId;
    public GameObject fightBackground;
    public override IEnumerator PlaySequence(SequenceJumper sequenceJumper)
    {
        sequenceDone = true;
        // Steps after this one in the list are still run by the player.
        AnimationSequencePlayer.IsPlayingAnimation = false;
        MessageHub.Publish(new TinyAnimationDoneSequence());
        FightInitializer.StartFight(monsterId, fightBackground, WorldObjectId.NoneImportant);
        return WaitForAnimationToFinish(sequenceJumper);
    }
}
