using System;
using System.Collections.Generic;
using TinyMessenger;
using UnityEngine;

/// <summary>
/// Defers actions until an animation sequence ends.
/// </summary>
public class ActionEnqueuer : MonoSingleton<ActionEnqueuer> 
{
	TinyMessageSubscriptionToken animationToken;
    List<Action> EnquedActions = new List<Action>();

    // Use this for initialization
    public void Start () 
	{
		// Subscribes only on the first load. Otherwise queued actions are never run.
		if(GameInitilizer.Instance.IsFirstTimeGameIsLoaded) {
			animationToken = MessageHub.Subscribe<TinyAnimationDoneSequence>(OnAnimationSequenceDone);
		}	 
	}

	public void RunOrWaitForAnimationDone(Action action)
	{
		if (AnimationSequencePlayer.IsPlayingAnimation) {
			EnquedActions.Add(action);
		}
		else {
			action();
		}
	}

	void OnAnimationSequenceDone(TinyAnimationDoneSequence newEvent) 
	{
		// Runs in enqueue order. An action enqueuing during this loop would modify the list being
		// enumerated.
		foreach (var enquedAction in EnquedActions) {
			enquedAction();
		}

		EnquedActions.Clear();
	}

}
