using UnityEngine;

/// <summary>
/// The button of a quest row in the quest log; a tap shows that quest's current step.
/// </summary>
public class QuestButton : MonoBehaviour
{
	public Quest q;

	void OnClick()
	{
		FindObjectOfType<QuestPartView>().SetActiveQuest(q, GetComponent<UIButton>());
	}
}
