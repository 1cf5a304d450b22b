/// <summary>
/// Quest identifiers with explicit values in bands (1-3, 10, 20-34, 40-44), so ids aren't
/// contiguous and a count of quests can't stand for the highest id.
/// </summary>
public enum QuestId
{
    None = 0,
    PackageForGrandma = 1,
    KillingSolidersOutsideVampireVillage = 2,
    FindTheBooze = 3,
    Thirst = 10,
    HuntersLunch = 20,
    AbramsSoul = 21,
    MasterTheHunt = 22,
    DeadHunterInForest = 23,
    FindLostSonAvanSideQuest = 24,
    FindBlueRat = 25,
    SergentTents = 26,
    CollectWood = 27,
    CurseOfWestwoodFarm = 28,
    FindingTheMedallions = 29,
    SujinMurder = 30,
    KillTheLieutenants = 31,
    WorldCornerStones = 32,
    FightingFarmers = 33,
    FindTheBrotherOfTheBrotherHood = 34,
    SokriatiesBuddy = 40,
    TheMissingLumberJack = 41,
    WalkerOfSoil1 = 42,
    PetyrEyelessInfo= 43,
    Chat = 44
}
