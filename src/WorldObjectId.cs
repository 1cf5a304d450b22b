/// <summary>
/// Identifies people, shops and objects in the world by explicit ids with gaps, grouped in
/// clusters: low numbers, 100 to 281 and 300 to 303, with the pillars far above the rest.
/// </summary>
public enum WorldObjectId
{
    /// <summary>
    /// Zero is NoneImportant, the default value of any WorldObjectId.
    /// </summary>
    NoneImportant = 0,
    CaptainAngmar = 1,
    TownElderWalter = 2,
    CaptainAngmarStore = 3,
    FirstSava = 4,
    PackageGuard = 5,
    DeputyMaria = 6,
    OldManGorvenal = 7,
    OldManGorvenalBoozeStash = 8,
	/// <summary>
	/// Numbering jumps here and again at 15, 100 and 200, so a value can't be worked out from its
	/// position.
	/// </summary>
	BecomeVampireWell = 10,
	FirstBloodBody = 11,
    VampireStoreOwner = 15,
    AvanFightScene = 100,
    AvanHealingShop = 200,
    AvanWeaponShop = 201,
    SecondInCommandArchil = 203,
    AvanFireNorth = 204,
    AvanFireWest = 205,
    AvanFireEast = 206,
    AvanFireSouth = 207,
    AvanLostWagon = 208,
    Vaso = 209,
    HunterNeedingLunch = 210,
    HolyFredrichofTheSun = 211,
    AbramsSister = 212,
    AbramsBestFriend = 213,
    AbramsNeighbour = 214,
    Abram = 215,
    MasterOfHunts = 216,
    DeadHunterInForestWife = 217,
    TsisanaThePotionMaker = 218,
    HoodedBrotherHoodAvan1 = 219,
    HoodedBrotherHoodAvan2 = 220,
    HoodedBrotherHoodAvan3 = 221,
    Kristof = 222,
    /// <summary>
    /// Vaso2 is 224, which leaves 223 unused.
    /// </summary>
    Vaso2 = 224,
    Jessa = 225,
    MaximTheCommander = 226,
    JuniorHunter = 227,
    ProfessorOzin = 230,
    CouncilGuard = 231,
    OldmanJakov = 232,
    Barzel = 233,
    Sibila = 234,
    Adrijana = 235,
    CouncilMemberTina = 236,
    CouncilMemberGordan = 237,
    CouncilMemberDanijel = 238,
    CouncilMemberTamara = 239,
    CouncilMemberMarko = 240,
    WestwoodFarmWagonAttacker = 250,
    WestWoodCursedStone = 251,
    WestWoodEllen = 252,
    WestWoodMaxShineyStore = 253,
    HunterKiller = 254,
    ArjaMedallions = 260,
    MedallionsBuyer = 261,
    SigurdSigurdson = 262,
    MarkTheFarmer = 263,
    Ignisius = 270,
    MissingLumberJack = 280,
    LumberJackWife = 281,
    ShadySam = 282,
    EyeLessPetyr = 283,
    WorldCornerStone1 = 300,
    WorldCornerStone2 = 301,
    WorldCornerStone3 = 302,
    WorldCornerStone4 = 303,
    /// <summary>
    /// The pillar ids are large and irregular, far above all the others, so they never collide with
    /// the clusters; look them up by name, not by arithmetic.
    /// </summary>
    Pillar1 = 100000,
    Pillar2 = 111645,
    Pillar3 = 123213,
    Pillar4 = 142421,
    Pillar5 = 178326,
    Pillar6 = 189271
}
