/*
 * Base asset for one step of a scripted animation. Subclasses override PlaySequence, DoUpdate and
 * DrawGizmo, while preWait, postWait, IsAsync and jumpToSequence are data for the code that runs
 * the steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AnimationSequence : ScriptableObject
{
    public float preWait;
    public float postWait;
    public int jumpToSequence;
    public bool sequenceDone;
    public bool IsAsync = false;

    public virtual void DoUpdate()
    {
        ;
    }

    public virtual IEnumerator PlaySequence(SequenceJumper sequenceJumper)
    {
        yield return new WaitForEndOfFrame();
    }

    public virtual void DrawGizmo()
    {
    }

    public IEnumerator WaitForAnimationToFinish(SequenceJumper sequenceJumper)
    {
        // Sets the jump target on the shared jumper before waiting, then checks every 0.05 seconds
        // until sequenceDone becomes true.
        sequenceJumper.indexToJumpTo = jumpToSequence;

        while (!sequenceDone)
        {
            yield return new WaitForSeconds(0.05f);
        }
    }
}
