// ReSharper disable InconsistentNaming
public enum ItemRarity
{
    Common,
    Rare,
    Unique,
    Legendary,
    Set,
	Mythic,
    /// <summary>
    /// None is 10, so the default value 0 of an ItemRarity is Common.
    /// </summary>
    None = 10
}

/// <summary>
/// Values are set explicitly, so reordering these lines leaves each value unchanged.
/// </summary>
public enum ItemSlotType
{
    None = 0,
    Neck = 1,
    Body = 2,
    Legs = 3,
    Feet = 4,
    HandLeft = 5,
    HandRight = 6,
    FingerLeft = 7,
    FingerRight = 8,
    Back = 9,
    Head = 10,
    Delete = 11,
    Glove = 12,
    UsableItem1 = 13,
    UsableItem2 = 14,
    UsableItem3 = 15,
    UsableItem4 = 16,
    UsableItem5 = 17
}
