/*
 * Static setup for a new character. SetCharacter writes the name, level 1, 25 gold, the gender and
 * the last valid death place onto the shared Character singleton. SetStartingItems takes three
 * leather pieces from the item repository and equips them.
 */
using UnityEngine;

public class CharacterStartSettings : MonoBehaviour {

  public static void SetCharacter (string name, bool isFemale) {            
    Singleton<Character>.Instance.SetName(name);
    Singleton<Character>.Instance.SetLevel(1);
    Singleton<Character>.Instance.AddGold(25);
    Singleton<Character>.Instance.IsFemale = isFemale;
    Singleton<Character>.Instance.lastValidDeathPlace = WorldPartId.Vampire;
  }

  public static void SetStartingItems(){
    Item leatherArmor =  Singleton<ItemRepository>.Instance.GetItem(ItemID.LeatherArmor);
    Item leatherLegs =  Singleton<ItemRepository>.Instance.GetItem(ItemID.LeatherLegs);
    Item leatherBoots  = Singleton<ItemRepository>.Instance.GetItem(ItemID.LeatherBoots);
    
    // Each item goes into the inventory first, and EquipItem below then places it in its body,
    // legs or feet slot; the result of TryAddItem is not used.
    Singleton<CharacterInventory>.Instance.TryAddItem(leatherArmor);
    Singleton<CharacterInventory>.Instance.TryAddItem(leatherLegs);
    Singleton<CharacterInventory>.Instance.TryAddItem(leatherBoots);    

    Singleton<CharacterEquipment>.Instance.EquipItem(leatherArmor , ItemSlotType.Body);
    Singleton<CharacterEquipment>.Instance.EquipItem(leatherLegs , ItemSlotType.Legs);
    Singleton<CharacterEquipment>.Instance.EquipItem(leatherBoots , ItemSlotType.Feet);
  }
}
