/// <summary>
/// Areas of the world with explicit ids 1 to 19; 16 is skipped, so a loop from 1 to 19 reaches one
/// value that has no name.
/// </summary>
public enum WorldPartId
{
    None = 0,
    InTheWild = 1,
    Vampire = 2,
    Avan = 3,
    WestwoodFarm = 4,
    PaddockVillageRuins = 5,
    WoodLandMarket = 6,
    NorthKaarja = 7,
    NorthKaarjaBattleGrounds = 8,
    Yorkshire = 9,
    NorthWoodlandBattlegrounds = 10,
    EastWoodlandBattlegrounds = 11,
    LonelyMansTavern = 12,
    CahlsCreekTavern = 13,
    WaysFarm = 14,
    MeathersCabin = 15,
    GreenWoodCementary = 17,
    SecretMeadow = 18,
    MerchantCity = 19
}
