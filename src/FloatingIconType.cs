/// <summary>
/// Picks which kind of icon floats up: weapon, potion or heal.
/// </summary>
public enum FloatingIconType
{
    Weapon,
    Potion,
    Heal
}
