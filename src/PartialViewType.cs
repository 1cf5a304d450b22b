/// <summary>
/// Panels a view can show: inventory, character, quests, skills, abilities.
/// </summary>
public enum PartialViewType
{
    InventoryPartView,
    CharacterPartView,
    QuestPartView,
    SkillPartView,
    AbilityPartView
}
