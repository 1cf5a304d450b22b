/*
 * Quest tab inside a parent view. It lists either active or finished quests as rows in a grid and
 * shows the text of one selected quest. Init calls PressActivate, which swaps the two tab buttons,
 * clears the labels and rebuilds the grid from QuestManager's active quests; PressDone does the
 * same with finished quests. Each row is made from questPrefab and kept in questGameObjects, so
 * RemoveQuests can destroy it before the next rebuild. SetActiveQuest highlights one row's button,
 * remembers it in activeQuestButton and writes the quest's first active segment into
 * descriptionLabel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class QuestPartView : PartialView
{
    public UIGrid questGrid;
    public GameObject questPrefab;
    public UILabel descriptionLabel;
    public UILabel headerLabel;
    public UIButton activeButton;
    public UIButton doneButton;

    public UIButton activeQuestButton;
    public List<string> WorldParts = new List<string>();
    /// <summary>
    /// Holds every row SetQuestPrefab creates, so the next rebuild can find and remove it.
    /// </summary>
    public List<GameObject> questGameObjects = new List<GameObject>();


    public override void Init() {
        PressActivate();

    }

    public override void Activate() {
    }

    private void InitQuestGUI() {
        List<Quest> activeQuests =
            Singleton<QuestManager>.Instance.GetActiveQuests().Where(x => !x.HideInQuestMenu).ToList();
		// Quests flagged HideInQuestMenu are already left out. OrderByDescending on a bool puts
		// true first, so an active Chat quest leads the list; the sort is stable, so the rest keep
		// QuestManager's order.
		activeQuests = activeQuests.OrderByDescending (x => x.Id == QuestId.Chat).ToList();
        SetQuests(activeQuests);
		VampireView vampireView = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Vampire) as VampireView;
        
		// In the tutorial, the Thirst quest is selected at once, using the button inside the
		// grid's first child as its row.
		if (vampireView.IsTutorial) {
			var q = Singleton<QuestManager>.Instance.GetQuest(QuestId.Thirst);
            SetActiveQuest(q, questGrid.GetChild(0).GetComponentInChildren<UIButton>());
        }
    }

    private void SetQuests(List<Quest> quests) {

        // Old rows go before new ones are added, so the grid never mixes the two lists.
        RemoveQuests();
        foreach (var quest in quests) {
            SetQuestPrefab(quest);
        }

        questGrid.Reposition();
        descriptionLabel.text = string.Empty;
    }

    public void PressActivate() {
        ResetLabels();
        // The button for the list now shown is disabled and the other enabled, so the pair works
        // as a two-way tab switch.
        activeButton.isEnabled = false;
        doneButton.isEnabled = true;
        InitQuestGUI();
    }

    public void PressDone() {
        ResetLabels();
        activeButton.isEnabled = true;
        doneButton.isEnabled = false;
        // Unlike the active list, finished quests are shown unfiltered and in QuestManager's
        // order.
        var finishedQuests = Singleton<QuestManager>.Instance.GetFinishedQuests();

        SetQuests(finishedQuests);
    }

    /// <summary>
    /// Destroys the rows and empties the list holding them.
    /// </summary>
    private void RemoveQuests() {
        foreach (var go in questGameObjects) {
            NGUITools.Destroy(go);
        }
        questGameObjects.Clear();
    }

    public void Close() {
        RemoveQuests();
        questGameObjects.Clear();
    }

    public void SetActiveQuest(Quest q, UIButton button) {
        // On the first selection there is no previous button; otherwise the old row gets the
        // inactive sprite and its Things child hidden.
        if (activeQuestButton != null) {
            activeQuestButton.normalSprite = "quest inactive";
            activeQuestButton.transform.parent.Find("Things").gameObject.SetActive(false);
        }

        // The button's parent is the row; the label that is its first child is made fully opaque.
        button.transform.parent.GetChild(0).GetComponent<UILabel>().alpha = 1f;
        activeQuestButton = button;
        activeQuestButton.normalSprite = "quest selected";
        activeQuestButton.transform.parent.Find("Things").gameObject.SetActive(true);
        int nextPartIndex = 0;
        string questText = string.Empty;
        QuestSegment firstSegment = q.GetFirstActiveQuestSegment();
        // A quest with no active segment keeps the new highlight but leaves the header and
        // description labels unchanged.
        if (firstSegment == null) {
            return;
        }

        List<QuestPart> parts = firstSegment.parts;
        // Example: a quest named Hunt gives the header "=Hunt=".
        headerLabel.text = "=" + q.Name + "=";

        if (!(string.IsNullOrEmpty(firstSegment.QuestTextTop))) {
            questText += firstSegment.QuestTextTop + "\n";
        }

        foreach (QuestPart part in parts) {

            // Raised first, so parts[nextPartIndex] below is the part after the
            // current one.
            nextPartIndex++;

            // Finished parts are struck through with [s] tags even when their description is
            // empty; unfinished parts with no description are skipped, and the rest get their
            // progress string appended.
            if (part.Status == QuestStatus.Finished) {
                questText += "-[s]" + part.Description + "[/s]\n";
            } else if (!(string.IsNullOrEmpty(part.Description))) {
                questText += "-" + part.Description + part.GetProgressString() + "\n";
            }

            // When the segment allows only one part, an OR line follows a part if a next part
            // exists and has a description. Example: parts A, B, C give -A, OR, -B, OR, -C; after
            // C, nextPartIndex is 3, not below the count 3, so no OR follows.
            if (part.Segment.CanOnlyDoOnePart && nextPartIndex < q.GetFirstActiveQuestSegment().parts.Count &&
                !(string.IsNullOrEmpty(parts[nextPartIndex].Description))) {
                questText += ("      --OR--\n");
            }
        }

        descriptionLabel.text = questText;
    }

    private void ResetLabels() {
        descriptionLabel.text = string.Empty;
        headerLabel.text = string.Empty;
    }


    private void SetQuestPrefab(Quest quest) {
        GameObject go = Instantiate(questPrefab);
        go.transform.parent = questGrid.transform;
        // Setting the parent keeps world scale, so local scale is reset to 1 to keep the row at
        // its prefab size under the grid.
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        go.transform.Find("Title").GetComponent<UILabel>().text = quest.Name;


        // The row's Button child carries the quest in its QuestButton component.
        go.transform.Find("Button").GetComponent<QuestButton>().q = quest;
        questGameObjects.Add(go);
    }
}
