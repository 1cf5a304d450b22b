/// <summary>
/// Serializable shop stock rule: item count, tier range, rarity, primary type and weapon type.
/// </summary>
[System.Serializable]
    public struct ShopItemsAmountAndType
    {
        public int Amount;
        public int TierMin;
        public int TierMax;
        public ItemRarity Rarity;
        public PrimaryType PrimaryType;
        public WeaponType WeaponType;
    }
