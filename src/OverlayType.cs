/// <summary>
/// Overlay kinds for talking, fighting or quests; Talk is the default 0.
/// </summary>
public enum OverlayType
{
    Talk,
    Fight,
    Quest
}
