/*
 * Starts animation sequence players that sit as direct children of this singleton, matched by
 * child name. In the editor, Awake checks that no AnimationSequence is used by more than one
 * player. The static names are the child names other code can request.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AnimationSequenceHandler : MonoSingleton<AnimationSequenceHandler> 
{
	// Use this for initialization
	public void Awake () 
    {	
        // The check runs only in the editor. Every direct child must carry an
        // AnimationSequencePlayer, or the lookup below fails.
        if (Application.isEditor)
        {
            var sequences = new List<AnimationSequence>();
            foreach (Transform child in transform)
            {
                var childSequences = child.GetComponent<AnimationSequencePlayer>().GetSequences();
                foreach (var sequence in childSequences)
                {
                    // Contains compares references, so the same asset used in two players, or
                    // twice in one, throws.
                    if (sequences.Contains(sequence))
                        throw new Exception("Warning duplicate sequences!");

                    sequences.Add(sequence);
                }
            }
        }
	}

    public void StartAnimationSequence(string animationObjectName)
	{
		// Only the first direct child with a matching name plays, and an unknown name throws.
		foreach (Transform child in transform)
		{
            if (child.name == animationObjectName)
			{
				child.GetComponent<AnimationSequencePlayer>().PlaySequence();
				return;
			}
		}

		throw new Exception("Could not find animationSequence");
	}

    internal static string IntroAnimation = "Intro";

    internal static string WakeUpVampireAnimation = "WakeUpVampire";
    internal static string WakeUpVampireSeeBlood = "WakeUpVampireSeeBlood";

    internal static string SavaIntro = "SavaIntro";
}
