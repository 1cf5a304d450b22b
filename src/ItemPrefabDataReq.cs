/*
 * Describes which sprites one armour type needs and turns a four-digit number into a female and a
 * male ItemPrefabData. Assets are loaded from "Gear/<type>/", each from prefix + number + suffix
 * of an entry in reqs. Entries are chosen by fixed index for each type, so the order of reqs
 * decides which file fills which slot.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so the manager's dataReqs array can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class ItemPrefabDataReq
{

    [System.Serializable]
    public class SearchReq
    {
        /// <summary>
        /// The prefix and suffix surround the number: prefix "a_", number "0007" and suffix "_b"
        /// give "a_0007_b".
        /// </summary>
        public string prefix;
        public string suffix;
    }

    public PrimaryType type;

    public SearchReq[] reqs;

    public string getSpritesPath() {
        // ChestArmor gives "Gear/ChestArmor/", the folder the manager scans and the base of every
        // load below.
        return "Gear/" + type.ToString() + "/";
    }

    /// <summary>
    /// Expects the number in its zero-padded form and returns the female entry first, then the male
    /// one. Any type not listed returns an empty list. reqs must hold at least 6 entries for
    /// ChestArmor, 4 for FeetArmor, 2 for LegArmor and 8 for GloveArmor, or indexing throws
    /// IndexOutOfRangeException.
    /// </summary>
    public List<ItemPrefabData> getPrefabData(string number) {
        List<ItemPrefabData> datas = new List<ItemPrefabData>();
        ItemPrefabData ipd = null;
        switch (type)
        {
            // Even indices are female and odd ones male: 0, 2 and 4 give the female main, left and
            // right textures, and 1, 3 and 5 the male ones.
            case PrimaryType.ChestArmor:
                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Female;
                // Resources.Load returns null when no asset matches, so a missing file leaves that
                // texture null instead of failing.
                ipd.mainTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[0].prefix + number + reqs[0].suffix);
                ipd.leftTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[2].prefix + number + reqs[2].suffix);
                ipd.rightTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[4].prefix + number + reqs[4].suffix);
                // Builds names in the form type_number_gendersuffix, the same pattern the manager
                // searches to detect existing entries.
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                datas.Add(ipd);

                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Male;
                ipd.mainTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[1].prefix + number + reqs[1].suffix);
                ipd.leftTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[3].prefix + number + reqs[3].suffix);
                ipd.rightTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[5].prefix + number + reqs[5].suffix);
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                datas.Add(ipd);
                break;
            // Feet use only left and right textures: indices 0 and 2 for female, 1 and 3 for male.
            case PrimaryType.FeetArmor:
                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Female;
                ipd.leftTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[0].prefix + number + reqs[0].suffix);
                ipd.rightTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[2].prefix + number + reqs[2].suffix);
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                datas.Add(ipd);

                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Male;
                ipd.leftTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[1].prefix + number + reqs[1].suffix);
                ipd.rightTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[3].prefix + number + reqs[3].suffix);
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                datas.Add(ipd);
                break;
            // Legs use only a main texture: index 0 for female, 1 for male.
            case PrimaryType.LegArmor:
                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Female;
                ipd.mainTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[0].prefix + number + reqs[0].suffix);
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                datas.Add(ipd);

                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Male;
                ipd.mainTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[1].prefix + number + reqs[1].suffix);
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                datas.Add(ipd);
                break;
            // Gloves load textures from indices 0 and 4 for female, 1 and 5 for male, and sprites
            // from 2 and 6 for female, 3 and 7 for male.
            case PrimaryType.GloveArmor:
                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Female;
                ipd.leftTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[0].prefix + number + reqs[0].suffix);
                ipd.rightTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[4].prefix + number + reqs[4].suffix);
                ipd.leftSprite = Resources.Load<Sprite>(getSpritesPath() + reqs[2].prefix + number + reqs[2].suffix);
                ipd.rightSprite = Resources.Load<Sprite>(getSpritesPath() + reqs[6].prefix + number + reqs[6].suffix);
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                datas.Add(ipd);

                ipd = new ItemPrefabData();
                ipd.type = type;
                ipd.gender = ItemPrefabData.Gender.Male;
                ipd.leftTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[1].prefix + number + reqs[1].suffix);
                ipd.rightTexture = Resources.Load<Texture2D>(getSpritesPath() + reqs[5].prefix + number + reqs[5].suffix);
                ipd.leftSprite = Resources.Load<Sprite>(getSpritesPath() + reqs[3].prefix + number + reqs[3].suffix);
                ipd.rightSprite = Resources.Load<Sprite>(getSpritesPath() + reqs[7].prefix + number + reqs[7].suffix);
                ipd.name = ipd.type.ToString() + "_" + number + "_" + ipd.getGenderSuffix();
                datas.Add(ipd);
                break;
        }
        return datas;
    }
}
