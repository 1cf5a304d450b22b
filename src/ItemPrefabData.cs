/*
 * A serializable description of an item prefab: a name, a type, a gender, and the same texture and
 * sprite slots that ItemPrefab.loadFromItemPrefabData copies.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemPrefabData
{

    public string name;
    public PrimaryType type;
    public Gender gender;
    public Texture2D mainTexture;
    public Texture2D leftTexture;
    public Texture2D rightTexture;
    public Sprite leftSprite;
    public Sprite rightSprite;
    public enum Gender { None, Male, Female };

    public ItemPrefabData()
    {
    }

    public virtual void popuplateItemPrefab(ItemPrefab itemPrefab)
    {

    }

    /// <summary>
    /// For example, ChestArmor with Female gives "Blueprint_ChestArmor_f". With gender None the
    /// suffix is empty, so the name ends in a bare underscore: "Blueprint_ChestArmor_".
    /// </summary>
    public string getBlueprintName()
    {
        return "Blueprint_" + type.ToString() + "_" + getGenderSuffix();
    }

    public string getGenderSuffix()
    {
        if (gender == ItemPrefabData.Gender.Female)
        {
            return "f";
        }
        else if (gender == ItemPrefabData.Gender.Male)
        {
            return "m";
        }
        else
        {
            return string.Empty;
        }
    }
}
