/*
 * Runs one fixed HUD method, chosen by an enum, and marks the step done at once. PlaySequence is
 * not an iterator, so the call happens as soon as the player calls PlaySequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CallMethodSequence : AnimationSequence
{ 
    public CallMethodTypes methodToCall;

    public override IEnumerator PlaySequence(SequenceJumper sequenceJumper)
    {
        // Any enum value without a case calls nothing, but the step is still marked done.
        switch (methodToCall)
        {
            case CallMethodTypes.BiteAnimation:
                MonoSingleton<Hud>.Instance.UnlockBiteAnimtaion();
                break;
            case CallMethodTypes.ChangeHudVampireLabel:
                MonoSingleton<Hud>.Instance.SetVampireLabel();
                break;
        }
        sequenceDone = true;
        return WaitForAnimationToFinish(sequenceJumper);
    }
}
