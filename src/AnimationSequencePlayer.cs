/*
 * Plays the list of animation steps in order as one coroutine. It hides the HUD buttons and resets
 * each step's done flag, then runs each step with a wait before and after it. A SequenceJumper is
 * shared by all steps in the run, so a step can make the loop skip ahead. Each frame it calls
 * DoUpdate on every step, and in the editor it draws their gizmos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AnimationSequencePlayer : MonoBehaviour
{

    public List<AnimationSequence> Sequences = new List<AnimationSequence>();
    /// <summary>
    /// Static, so all players share one flag. StartFightSequence clears it during a run, which
    /// stops the cleanup at the end of the run.
    /// </summary>
    public static bool IsPlayingAnimation = false;

    public void ClearAll()
    {
        Sequences.Clear();
    }

    public List<AnimationSequence> GetSequences()
    {
        return Sequences;
    }

    public void AddSequence(AnimationSequence sequence)
    {
        Sequences.Add(sequence);
    }

    public void DeleteAtIndex(int i)
    {
        Sequences.RemoveAt(i);
    }

    public void PlaySequence()
    {
        StartCoroutine("PlaySequences");
    }

    IEnumerator PlaySequences()
    {
        var seqJumper = new SequenceJumper();
        MonoSingleton<Hud>.Instance.ToogleButtons(false);
        foreach (var seq in Sequences)
        {
            seq.sequenceDone = false;
        }

        AnimationSequencePlayer.IsPlayingAnimation = true;

        foreach (var seq in Sequences)
        {
            // indexToJumpTo is compared with the step's 1-based position. With 3, the steps at
            // index 0 and 1 are skipped and index 2 plays. With 0, nothing is skipped. A foreach
            // loop only moves forward, so it can never jump back.
            if (seqJumper.indexToJumpTo > (this.Sequences.IndexOf(seq) + 1))
            {
                continue;
            }
            yield return new WaitForSeconds(seq.preWait);
            // An async step runs in its own coroutine and the loop moves on to its postWait at
            // once. Otherwise the loop waits until the step's enumerator completes.
            if (seq.IsAsync)
            {
                StartCoroutine(seq.PlaySequence(seqJumper));
            }
            else
            {
                yield return seq.PlaySequence(seqJumper);
            }

            seqJumper.AddSequencePlayed(Sequences.IndexOf(seq));

            yield return new WaitForSeconds(seq.postWait);
        }

        // Skipped when a step has already cleared the flag, so the HUD, the dialog view and the
        // done message are left to that step.
        if (AnimationSequencePlayer.IsPlayingAnimation)
        {
            AnimationSequencePlayer.IsPlayingAnimation = false;

            MonoSingleton<Hud>.Instance.blockToogeling = false;
            MonoSingleton<Hud>.Instance.ToogleButtons(true);
            DialogView view = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Dialog) as DialogView;
            view.ResetPosition();
            MessageHub.Publish(new TinyAnimationDoneSequence());
        }
    }

    void Update()
    {
        for (int x = 0; x < Sequences.Count; x++)
        {
            Sequences[x].DoUpdate();
        }
    }

    void OnDrawGizmosSelected()
    {
        for (int x = 0; x < Sequences.Count; x++)
        {
            Sequences[x].DrawGizmo();
        }
    }
}
