/*
 * A map marker that hides itself when its required quest is not active. Otherwise it shows itself
 * and switches between its "notvisited" and "visited" children, depending on whether Character has
 * visited its world part. MapView calls Setup on every child of its locations object each time the
 * map opens.
 */
using UnityEngine;

public class Location : MonoBehaviour {
    public WorldPartId worldPartId;

    // The requirement object which uses the active quest requirement
    public DialogRequirement requirement;

    public void Setup()
    {
        // Default behaviour
        if (requirement.RequiredActiveQuest != QuestId.None && !requirement.IsActiveRequiredQuestActive())
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        // Area already visited before
        if (Character.Instance.HaveVisitedPlace(this.worldPartId))
        {
            // A visited place shows only its "visited" child.
            ToogleGameObjects(false, true);
        }
        else
        {
            ToogleGameObjects(true, false);
        }
    }

    public void ToogleGameObjects(bool notVisited, bool visited)
    {
        // Children are found by exact name; a missing child is simply left alone.
        Transform notVisitedTransform = this.transform.Find("notvisited");
        Transform visitedTransform = this.transform.Find("visited");

        if (notVisitedTransform != null)
        {
            notVisitedTransform.gameObject.SetActive(notVisited);
        }
        if (visitedTransform != null)
        {
            visitedTransform.gameObject.SetActive(visited);
        }
    }
    void OnPress(bool isDown)
    {
        if (isDown)
        {
        }
    }
    
}
