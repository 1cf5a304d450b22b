/// <summary>
/// Weapon kinds, including shields and totems; None is the default 0.
/// </summary>
public enum WeaponType
{
    None,
    Sword,
    Katana,
    Dagger,
    Mace,
    Hammer,
    Club,
    Spear,
    Axe,
    Greatsword,
    Greatclub,
    Greathammer,
    Crossbow,
    Bow,
    Shield,
    Totem
}
