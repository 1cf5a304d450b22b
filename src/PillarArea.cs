/*
 * The interactable part of a revealed pillar, a child of a HiddenPillarArea. It offers the
 * interact button only while the parent pillar's Might ability has no points, and interacting
 * starts the parent's pillar fight.
 */
using UnityEngine;
using System;

public class PillarArea : AreaInteractable
{
    public override bool ShowInteractionButton()
    {
		if(AbilityManager.Instance.GetMightFromPillarId(transform.parent.GetComponent<HiddenPillarArea>().id).Points > 0)
        {
            return false;
        }
	    
        return true;
    }

    public override void OnInteract(Action OnInteractionFinished = null)
    {		
        this.transform.parent.GetComponent<HiddenPillarArea>().StartPillarFight();
    }
}
