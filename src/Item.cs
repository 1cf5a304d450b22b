/*
 * The base for each item class here. It holds identity, armor, weight, rarity, bonuses and
 * resistances, fills them from a JSON object, and derives a price from them. Virtual hooks let
 * subclasses change loading, pricing and wear; HandHeld, for example, overrides LoadFromJson and
 * ItemSpecificValue. Asset lookups build Resources paths from PrimaryType and Prefab, adding a
 * gender suffix from the Character singleton for most body armor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Item : ICloneable
{
    /// <summary>
    /// Scratch value for the Cost getter, which rebuilds it from zero on each read.
    /// </summary>
    ObscuredFloat tempCost;
    public List<Resistance> Resistances = new List<Resistance>();
    public List<ItemBonus> Bonuses = new List<ItemBonus>();

		public Item()
		{
		}

		public ObscuredInt ID { get; set; }
        public string Name { get; set; }
        public string NameColorTagged { get { return GetColorTag() + Name + "[-]"; } }
        public string Prefab { get; set; }
        public PrimaryType PrimaryType { get; set; }
        public SecondaryItemType SecondaryItemType { get; set; }
        public ObscuredInt Armor;
        /// <summary>
        /// Price is recomputed from the current fields on every read. It sums Armor^1.92, bonus
        /// count × ItemLevel × GetItemBonusModifier, 1.5 × total resistance and ItemSpecificValue,
        /// then multiplies by WeightModifier. For example, Armor 10, two bonuses at level 5,
        /// resistances summing to 4 and weight 5 give (83.2 + 20 + 6) × 1.1 ≈ 120.1, and 108 after
        /// the discount below.
        /// </summary>
        public virtual ObscuredInt Cost 
        { 
            get 
            {
                tempCost = 0;
                tempCost += (float) Math.Pow(Armor, 1.92f);
                tempCost += (Bonuses.Count * (int)ItemLevel * (float)GetItemBonusModifier());
                tempCost += (Resistances.Sum(x => x.Amount) * 1.5f);
                tempCost += ItemSpecificValue();
                tempCost *= WeightModifier();

                // The flat discount of 12 is applied after the weight factor and skips necklaces,
                // rings and usable items; necklaces and rings are instead scaled by 2.2.
                if (PrimaryType != PrimaryType.Necklace && PrimaryType != PrimaryType.Ring && PrimaryType != PrimaryType.UsableItem)
                {
                    tempCost -= 12.0f;
                }

                if (PrimaryType == PrimaryType.Necklace || PrimaryType == PrimaryType.Ring)
                {
                    tempCost *= 2.2f;
                }

                // Floor at 1, so a body armor piece with no stats (0 − 12) still costs 1.
                if (((float)tempCost) < 1f)
                {
                    tempCost = 1.0f;
                }

                // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                // neighbour, rather than truncating.
                return Convert.ToInt32((float)tempCost);
            } 
            set
            {
                tempCost = (int)value;
            }
        }
        public ObscuredInt InventorySlotPlace { get; set; }
        public ObscuredFloat Weight { get; set; }

       	public ObscuredInt ItemLevel { get; set;}
	  	public ItemRarity Rarity { get; set; }
		public ObscuredInt ItemSetID { get; set; }

		string GetColorTag() {
			 return Rarity.GetColorString();
		}
		
		/// <summary>
		/// Lighter items price higher. The factor is 1.2 at weight 0, 1.1 at weight 5 and 1.0 at
		/// weight 10, falling 0.02 per unit. It is clamped to 0 from weight 60 up and to 1.2 for
		/// negative weights.
		/// </summary>
		public float WeightModifier()
		{
			var defaultShift = 1.2f;
			var res = defaultShift - (((float)Weight) * (defaultShift - 1.0f) / 10.0f);
			return Mathf.Clamp(res, 0.0f, defaultShift);
		}

		public virtual ObscuredFloat ItemSpecificValue()
        {
            return 0f;
        }

        public virtual ObscuredFloat GetItemBonusModifier()
        {
            return 2f;
        }

        /// <summary>
        /// Usable items sell for 10 % of Cost, truncated, so one costing under 10 sells for 0.
        /// Other items sell for 35 % truncated, with a minimum of 1; Cost 108 gives 37.
        /// </summary>
        public virtual int GetSellValue()
        {
            if (PrimaryType == PrimaryType.UsableItem)
            {
                return (int)(Cost * 0.1f);
            }

            var divided = (int)(Cost * 0.35f);

            if (divided < 1)
            {
                return 1;
            }

            return (int)(Cost * 0.35f);
        }

        public float GetWeightRounded()
        {
            return (float)Math.Round((float)Weight, 1);
        }

        /// <summary>
        /// Hand-held items count as armor only when they carry a positive Armor value.
        /// </summary>
        public bool IsArmor()
        {
            return PrimaryType == PrimaryType.BackArmor ||
            PrimaryType == PrimaryType.ChestArmor ||
            PrimaryType == PrimaryType.FeetArmor ||
            PrimaryType == PrimaryType.HeadArmor ||
            PrimaryType == PrimaryType.GloveArmor ||
            PrimaryType == PrimaryType.LegArmor ||
            (PrimaryType == PrimaryType.HandHeld && Armor > 0);
        }

        public bool HasAnyResistanceValues()
        {
            // Any resistance with a positive amount counts.
            return (Resistances != null && Resistances.Count > 0 && Resistances.Any(x => x.Amount > 0f));
        }

        /// <summary>
        /// Back armor is left out, so its icon and prefab paths get no gender suffix.
        /// </summary>
        public bool IsGenderDependant()
        {
            return PrimaryType == PrimaryType.ChestArmor ||
            PrimaryType == PrimaryType.FeetArmor ||
            PrimaryType == PrimaryType.HeadArmor ||
            PrimaryType == PrimaryType.GloveArmor ||
            PrimaryType == PrimaryType.LegArmor;
        }

        public virtual GameObject GetPrefab()
        {
            var prefabPath = GetPrefabPath();
            return Resources.Load(prefabPath, typeof(GameObject)) as GameObject;
        }

        public virtual Texture2D GetIconTexture()
        {
            return Resources.Load<Texture2D>(GetIconPath());
        }

        protected string GetIconPath()
        {
            var iconPath = "ItemIcons/" + PrimaryType + "/" + this.Prefab;
            if (IsGenderDependant())
            {
                iconPath += GetGenderString();
            }
            return iconPath;
        }

        /// <summary>
        /// For example, a female character with ChestArmor and Prefab "leather" gives
        /// "ItemPrefabs/ChestArmor/leather_f". GetIconPath follows the same pattern under
        /// "ItemIcons". GetPrefab yields null when Resources.Load finds no GameObject at the path.
        /// </summary>
        protected string GetPrefabPath()
        {
            var prefabPath = "ItemPrefabs/" + PrimaryType + "/" + this.Prefab;
            if (IsGenderDependant())
            {
                prefabPath += GetGenderString();
            }
            return prefabPath;
        }

        public void RenderItemInGui(Transform picObject)
        {
            var texture = GetIconTexture();

            picObject.GetComponent<UITexture>().mainTexture = texture;
        }
        /// <summary>
        /// MemberwiseClone is shallow: the copy shares its Bonuses and Resistances lists (and, for
        /// HandHeld, actions and defaultAction) with the source. Adding to a clone's list therefore
        /// changes the original too.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Reads the common fields with the shown defaults; only "ItemType" is read without a
        /// fallback. Bonus and resistance entries are appended to the existing lists, so loading
        /// into one object twice duplicates them.
        /// </summary>
        public virtual void LoadFromJson(JSONObject data)
        {
            this.ID = H.GetJsonInt(data, "id", 0);
            this.Name = H.GetJsonString(data, "name", "Name missing");
            this.Cost = H.GetJsonInt(data, "cost", 0);
            this.Prefab = H.GetJsonString(data, "prefab", "default");
            this.PrimaryType = H.ParseEnum<PrimaryType>(data["ItemType"].str);
            this.Armor = H.GetJsonInt(data, "armor", 0);
            this.Weight = H.GetJsonFloat(data, "weight", 0);
            this.ItemLevel = H.GetJsonInt(data, "itemLevel", 0);
			this.Rarity = H.ParseEnum<ItemRarity>(H.GetJsonString(data, "rarity", "0"));
            if (data.keys.Contains("bonuses"))
            {
                foreach (var element in data["bonuses"].list)
                {
                    // ItemLevel must already be set before this loop because each bonus is built
                    // with it; bonus values are truncated to int.
                    var type = H.ParseEnum<ItemBonusType>(element["bonustype"].str);
                    var value = (int)element["bonusvalue"].f;
                    Bonuses.Add(ItemBonus.GetTypeFromBonusType(type, ((int)ItemLevel), value));
                }
            }

            if (data.keys.Contains("resistances"))
            {
                foreach (var element in data["resistances"].list)
                {
                    var damageType = H.ParseEnum<DamageType>(element["damagetype"].str);
                    // Resistance values are read from the entry's integer field, then stored as
                    // float.
                    float damageValue = (int)element["resistancevalue"].i;
                    Resistances.Add(new Resistance(damageType, damageValue));
                }
            }
        }

		public virtual void wear(CharacterAppearanceController cac)
		{
		}

		protected string GetGenderString()
		{
				return Singleton<Character>.Instance.IsFemale ? "_f" : "_m";
		}
}

/// <summary>
/// GetColorString returns a color markup tag, and GetColor returns the same hex values as a
/// Color32. GetRarityName wraps the enum name in that tag and a closing [-]. Rarities not listed
/// fall back to the Common color.
/// </summary>
public static class ItemRarityExtension
{
    public static string GetColorString(this ItemRarity itemRarity)
    {
        var tag = "[E5E5E5]";
        switch (itemRarity)
        {
            case ItemRarity.Common:
                tag = "[E5E5E5]";
                break;
            case ItemRarity.Rare:
                tag = "[356A4C]";
                break;
            case ItemRarity.Unique:
                tag = "[A22E3C]";
                break;
            case ItemRarity.Legendary:
                tag = "[3B6592]";
                break;
            case ItemRarity.Mythic:
                tag = "[E9811F]";
                break;
            case ItemRarity.Set:
                tag = "[0c0c0c]";
                break;
        }
        return tag;
    }
    public static Color GetColor(this ItemRarity itemRarity)
    {
		var color = new Color32(229, 229, 229, 255);
		switch (itemRarity)
        {
            case ItemRarity.Common:
                color = new Color32(229, 229, 229, 255);
				break;
            case ItemRarity.Rare:
                color = new Color32(53, 106, 76, 255);
                break;
            case ItemRarity.Unique:
				color = new Color32(162, 46, 60, 255);
                break;
            case ItemRarity.Legendary:
				color = new Color32(59, 101, 146, 255);
                break;
            case ItemRarity.Mythic:
				color = new Color32(233, 129, 31, 255);
                break;
            case ItemRarity.Set:
				color = new Color32(12, 12, 12, 255);
                break;
        }
        return color;
    }

    public static string GetRarityName(this ItemRarity itemRarity)
    {
        var tag = GetColorString(itemRarity);
        return tag + itemRarity.ToString() + "[-]";
    }
}
