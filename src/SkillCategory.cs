/// <summary>
/// The three skill trees, valued 1 to 3, with None at 0.
/// </summary>
public enum SkillCategory
{
    None = 0,
    Anger = 1,
    Vitality = 2,
    Deceit = 3
}
