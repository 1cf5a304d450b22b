/*
 * Keeps the registry of named world zones and tracks two current zones. One is the static zone the
 * player can interact with, and the other is a dynamic zone that can start random fights while the
 * player walks. At startup it waits for the main scene and the nearest world part to load, then
 * publishes TinyAreaManagerInitializedMessage. Interactions hide the HUD buttons and restore them
 * through the callback passed to the zone's OnInteract.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AreaManager : MonoSingleton<AreaManager>
{
    [SerializeField]
    AreaInteractable activeInteractable;
    [SerializeField] //used when not null
    AreaInteractable activeDynamicInteractable;

    public Dictionary<WorldObjectId, AreaInteractable> areas = new Dictionary<WorldObjectId, AreaInteractable>();
    void Awake()
    {
        BasicUI.Instance.showBlack();
    }

    void FixedUpdate()
    {
        // OnMoveOn runs on every physics step while the character moves and has taken more steps
        // than the threshold since the last dynamic fight. For a DynamicFightArea, this means one
        // random roll per step.
        if (CharacterMovement.Instance.IsMoving 
            && CharacterMovement.Instance.StepsSinceDynamicFight > GameConstants.StepsNeededBeforeDynamicFightCanStartThreshold
            && activeDynamicInteractable != null)
        {
            activeDynamicInteractable.OnMoveOn();
        }
    }

    #region public methods

    public void RegisterArea(AreaInteractable area)
    {
        // A duplicate id is logged and ignored, so the first zone registered under an id keeps it.
        if (areas.ContainsKey(area.id))
        {
            Debug.LogWarning("This area is already registred " + area.id + " " + area.name);
            return;
        }
        areas.Add(area.id, area);
    }

    internal void UnRegisterArea(AreaInteractable area)
    {
        if (areas.ContainsKey(area.id))
        {
            areas.Remove(area.id);
        }
    }

    internal void SetActiveDynamicInteractable(AreaInteractable areaInteractable)
    {
        // Non-dynamic zones are ignored here and the previous dynamic zone stays in place.
        if(areaInteractable.IsDynamic)
        { 
            this.activeDynamicInteractable = areaInteractable;
        }        
    }

    public AreaInteractable GetActiveInteractable()
    {
        return activeInteractable;
    }

    public void Start()
    {
        StopCoroutine(WaitForFirstWorldPartsToLoad());
        StartCoroutine(WaitForFirstWorldPartsToLoad());
    }
    private IEnumerator WaitForFirstWorldPartsToLoad()
    {
        Scene scene = SceneManager.GetSceneByName("mainscene");
        // The nearest world part is looked up once now and again in the loop until it is found.
        Scene closestScene = SceneManager.GetSceneByName(WorldSceneLoader.GetClosestWorldPartAtLoad());
        float totalWait = 0;
        bool failSafeLongLoading = false;
        while (true)
        {
            // Polls every 0.15 s until the main scene has loaded.
            while (!scene.isLoaded)
            {
                yield return new WaitForSeconds(0.15f);
            }
            // A build index of -1 is treated as the scene not being found yet, so the lookup by
            // name is repeated.
            if (closestScene.buildIndex == -1)
            {
                closestScene = SceneManager.GetSceneByName(WorldSceneLoader.GetClosestWorldPartAtLoad());
            }
            // && binds tighter than ||, so the message is published either when the found scene is
            // loaded or when the fail-safe is set.
            if (closestScene.buildIndex != -1 && closestScene.isLoaded || failSafeLongLoading)
            {
                MessageHub.Publish(new TinyAreaManagerInitializedMessage());
                
                break;
            }
            yield return new WaitForSeconds(0.3f);
            totalWait += 0.3f;
            // Each wait adds 0.3, so after about 67 waits the total passes 20 and the next pass
            // publishes the message regardless of loading.
            if(totalWait > 20f)
            {
                failSafeLongLoading = true;
            }
        }
    }

    public bool IsDynamicInteractable(AreaInteractable area)
    {
        if (area == null || activeDynamicInteractable == null)
        {
            return false;
        }
        return area == activeDynamicInteractable;
    }

    /// <summary>
    /// Fetchs the area based on the enum WorldObjectId
    /// </summary>
    /// <returns>The area.</returns>
    /// <param name="id">Identifier.</param>
    public AreaInteractable FetchArea(WorldObjectId id)
    {

        // NoneImportant zones are never registered, so null is returned without a lookup.
        if (id == WorldObjectId.NoneImportant)
        {
            return null;
        }

        if (!areas.ContainsKey(id))
        {
            if (areas != null)
            {
                foreach (var entry in areas)
                {
                    H.print(entry.Key + " : " + entry.Value.name);
                }
            }
            else
            {
                H.print("Areas is null!");
            }
            // For a missing id, the registry is printed and the editor is paused. The indexer then
            // throws KeyNotFoundException.
            Debug.Break();
        }
        return areas[id];
    }

    /// <summary>
    /// Determines whether this instance hasActive interactable.
    /// </summary>
    /// <returns><c>true</c> if this instance has active interactable; otherwise, <c>false</c>.</returns>
    public bool HasActiveInteractable()
    {
        return activeInteractable != null;
    }

    /// <summary>
    /// Determines whether this instance has an interact button enabled for the 
    /// Active interactable.
    /// </summary>
    public bool ShowInterActbuttonForActiveInteractable()
    {
        return activeInteractable != null && activeInteractable.ShowInteractionButton();
    }

    /// <summary>
    /// Sets the active interactable.
    /// </summary>
    /// <param name="ai">Ai.</param>
    public void SetActiveInteractable(AreaInteractable ai)
    {
        // Dynamic zones never become the active interactable; they are handled by
        // SetActiveDynamicInteractable. A static zone becomes active even when its button is
        // hidden, but the HUD overlay and button appear only when ShowInteractionButton allows
        // them.
        if (!ai.IsDynamic)
        { 
            activeInteractable = ai;
            if (ShowInterActbuttonForActiveInteractable())
            {
                OverlayType type = activeInteractable.GetOverlayType();
                Hud.Instance.AddTextOverlayInteraction(ai.GetOverlayName(), ai.transform, type);
                Hud.Instance.SetInteractButton(true, "Interact");        
            }
        }
    }

    public void ResetActiveInteractable(AreaInteractable ai)
    {
        // The field is cleared only if the leaving zone is the current one, so leaving an older
        // zone does not clear a newer one.
        if (activeInteractable == ai)
        {
            activeInteractable = null;
            Hud.Instance.RemoveTextOverlayInteraction();
            Hud.Instance.SetInteractButton(false, string.Empty);
        }
    }

    internal void ResetActiveDynamicInteractable(WorldObjectId id)
    {
        if(activeDynamicInteractable != null && activeDynamicInteractable.id == id )
        { 
            activeDynamicInteractable = null;
        }
    }

    public void InteractWithActiveInteractable()
    {
		// No interaction is allowed while the Victory view is active.
		if (ViewManager.Instance.IsActive(ViewType.Victory))
		{
			return;
		}

        if (activeInteractable == null)
        {
            return;
        }
        InteractWithInteractable(activeInteractable);
    }

    #endregion

    /// <summary>
    /// Interacts with interactable.
    /// </summary>
    /// <param name="interactable">Interactable.</param>
    public void InteractWithInteractable(AreaInteractable interactable)
    {
        // HUD buttons are hidden for the interaction, and talks also block toggling. The callback
        // lifts the block, restores the buttons and removes the overlay and button if the active
        // zone no longer offers them.
        Hud.Instance.ToogleButtons(false);
        if(interactable is TalkArea)
        { 
            Hud.Instance.blockToogeling = true;
        }
        interactable.OnInteract(() =>
        {
            Hud.Instance.blockToogeling = false;
            Hud.Instance.ToogleButtons(true);
            
            if (!ShowInterActbuttonForActiveInteractable())
            {
                Hud.Instance.RemoveTextOverlayInteraction();
                Hud.Instance.SetInteractButton(false, string.Empty);
            }
        });
    }
}
