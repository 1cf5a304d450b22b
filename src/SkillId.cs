/// <summary>
/// Skill identifiers, explicit and without gaps from 1 to 29, so each name keeps its number even if
/// lines are reordered.
/// </summary>
public enum SkillId
{
    None = 0,
    LesserHealth = 1,
    MinorHealth = 2,
    MajorHealth = 3,
    GreaterHelath = 4,
    RefreshingCombo = 5,
    HealthyCombo = 6,
    ExtraCombo = 7,
    /// <summary>
    /// MaxFocus and FocusRegen here are skill ids, separate from the ItemBonusType members with the
    /// same names.
    /// </summary>
    MaxFocus = 8,
    FocusRegen = 9,
    FocusedMind = 10,
    VampiricTouch = 11,
    HardHitter = 12,
    PreciseHitter = 13,
    HardPreciseHitter = 14,
    StunningStrike = 15,
    HarderHitter = 16,
    BluntExpert = 17,
    SlashExpert = 18,
    PiercingExpert = 19,
    Berserker = 20,
    LesserDodge = 21,
    RefreshingDodge = 22,
    GreaterDodge = 23,
    DodgingDeath = 24,
    GoldFever = 25,
    ExperienceFever = 26,
    StrongBack = 27,
    ExtraPocket = 28,
    Backpacker = 29
}
