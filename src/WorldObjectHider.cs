/*
 * Shows or hides a target object, or this object when no target is assigned, based on one required
 * or disqualifying world event and on the quest conditions in a DialogRequirement. On Start it
 * subscribes to world-event and quest messages and applies the current state once. Later messages
 * go through the ActionEnqueuer, so changes wait until a running animation is done. Each
 * applicable quest check calls SetGameObject in turn, so when several conditions are set, the last
 * one evaluated decides visibility. Once the object has been hidden, a requirement with more than
 * one condition accepts no further changes.
 */
using UnityEngine;

public class WorldObjectHider : MonoBehaviour
{

    public GameObject gameObjectToSet;
    public WorldEventId reqWorldEventId;
    public WorldEventId disWorldEventId;
    public DialogRequirement requirment;

    /// <summary>
    /// These tokens are kept so OnDestroy can unsubscribe both handlers from the message hub.
    /// </summary>
    TinyMessenger.TinyMessageSubscriptionToken worldEventToken, newQuestToken;

    /// <summary>
    /// Set when SetGameObject hides an object that was visible in the hierarchy, and never cleared
    /// afterwards.
    /// </summary>
    bool isAlreadyRemoved = false;

    public void Start()
    {
        worldEventToken = MessageHub.Subscribe<TinyNewWorldEventMessage>(OnNewWorldEvent);
        newQuestToken = MessageHub.Subscribe<TinyNewQuestEventMessage>(OnNewQuestEvent);
        // The required event takes priority: when both events are set, only the required one is
        // applied at start.
        if (reqWorldEventId != WorldEventId.None)
        {
            SetFromEventId(reqWorldEventId);
        }
        else if (disWorldEventId != WorldEventId.None)
        {
            SetFromEventId(disWorldEventId);
        }

        if (requirment.RequiredFinishedQuest != QuestId.None)
        {
            SetFromQuest(requirment.RequiredFinishedQuest);
        }
        if (requirment.RequiredActiveQuest != QuestId.None)
        {
            SetFromQuest(requirment.RequiredActiveQuest);
        }
        if (requirment.RequiredFinishedQuest != QuestId.None)
        {
            SetFromQuest(requirment.RequiredFinishedQuest);
        }
        if (requirment.DisqFinishedQuest != QuestId.None)
        {
            SetFromQuest(requirment.DisqFinishedQuest);
        }
        if (requirment.DisquActiveOrFinishedeQuest != QuestId.None)
        {
            SetFromQuest(requirment.DisquActiveOrFinishedeQuest);
        }
    }


    public void OnDestroy()
    {
        MessageHub.Unsubscribe<TinyNewWorldEventMessage>(worldEventToken);
        MessageHub.Unsubscribe<TinyNewQuestEventMessage>(newQuestToken);
    }

    public void OnNewWorldEvent(TinyNewWorldEventMessage newEvent)
    {
        // The numeric id from the message is cast to WorldEventId, and SetFromEventId ignores any
        // id that matches neither configured event.
        MonoSingleton<ActionEnqueuer>.Instance.RunOrWaitForAnimationDone(() => SetFromEventId((WorldEventId)(int)newEvent.WorldEvent.Id));
    }

    public void OnNewQuestEvent(TinyNewQuestEventMessage newEvent)
    {
        // The quest id is passed along, but SetFromQuest re-evaluates every configured quest
        // condition no matter which quest changed.
        MonoSingleton<ActionEnqueuer>.Instance.RunOrWaitForAnimationDone(() => SetFromQuest(newEvent.QuestId));
    }

    private void SetFromEventId(WorldEventId eventId)
    {
        // Example: with reqWorldEventId set, the object is shown if the character has that event
        // and hidden if not.
        if (reqWorldEventId != WorldEventId.None && eventId == reqWorldEventId)
        {
            bool isEventActive = Character.Instance.HasWorldEvent(reqWorldEventId);
            SetGameObject(isEventActive);
        }
        else if (disWorldEventId != WorldEventId.None && eventId == disWorldEventId)
        {
            // This test is inverted, so the object stays visible until the disqualifying event is
            // present.
            bool isEventActive = !Character.Instance.HasWorldEvent(disWorldEventId);
            SetGameObject(isEventActive);
        }
    }

    private void SetFromQuest(QuestId questId)
    {
        // The checks run in a fixed order: required active, required finished, disqualifying
        // finished, then disqualifying active-or-finished. Later checks override earlier ones.
        // Example: the required active quest is active (show) but the disqualifying finished quest
        // is finished (hide), so the object ends hidden.
        if (requirment.RequiredActiveQuest != QuestId.None)
        {
            if (requirment.IsActiveRequiredQuestActive())
            {
                SetGameObject(true);
            }
            else
            {
                SetGameObject(false);
            }
        }

        if (requirment.RequiredFinishedQuest != QuestId.None)
        {
            if (requirment.IsFinishedRequiredQuestFinsihed())
            {
                SetGameObject(true);
            }
            else
            {
                SetGameObject(false);
            }
        }
        if (requirment.DisqFinishedQuest != QuestId.None)
        {
            if (requirment.IsDisqFinishedQuestFinshed())
            {
                SetGameObject(false);
            }
            else
            {
                SetGameObject(true);
            }
        }
        if (requirment.DisquActiveOrFinishedeQuest != QuestId.None)
        {
            if (requirment.IsActiveOrFinishedDisqualifiedQuestActiveOrFinished())
            {
                SetGameObject(false);
            }
            else
            {
                SetGameObject(true);
            }
        }
    }


    public void SetGameObject(bool IsActive)
    {
        //dont do anything if this object was disabled once already, we dont support reactivation
        if (isAlreadyRemoved && requirment.RequirmentCount > 1)
        {
            return;
        }

        if (gameObjectToSet != null)
        {
            // Only a change from visible to hidden sets the flag; hiding an object that is already
            // inactive in the hierarchy does not.
            if (!IsActive && gameObjectToSet.activeInHierarchy)
            {
                isAlreadyRemoved = true;
            }

            gameObjectToSet.SetActive(IsActive);
        }
        else if (gameObject != null)
        {
            if (!IsActive && gameObject.activeInHierarchy)
            {
                isAlreadyRemoved = true;
            }

            gameObject.SetActive(IsActive);
        }

    }

}
