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
		// Runs in enqueue order. An action may start a new animation, so actions enqueued during
		// this loop go to a fresh list and wait for that animation's end.
		var actions = EnquedActions;
		EnquedActions = new List<Action>();
		foreach (var enquedAction in actions) {
			enquedAction();
		}

		actions.Clear();
	}

}
