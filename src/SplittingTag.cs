/// <summary>
/// Place and scenery tags; values follow declaration order from 0 to 11.
/// </summary>
public enum SplittingTag
{
    Swamp,
    LeafTrees1,
    BareTrees,
    HuntingVillage,
    DestroyedVillage,
    VampireVillage,
    Ruins,
    StrawShedVillage,
    Church,
    LeafTrees2,
    SpecialHuntingVillage,
    Yorkshire
}
