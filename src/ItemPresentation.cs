/*
 * Turns an item into label text with NGUI colour tags, where [RRGGBB] opens and [-] closes a
 * colour. Weapon summaries compare against an optional second item.
 */
using UnityEngine;

public class ItemPresentation {
    private Item item;
    private Item itemCompare;

    public ItemPresentation(Item itemToPresent, Item compareItem = null) {
        item = itemToPresent;
        itemCompare = compareItem;
    }

    public string GetName() {
        return item.NameColorTagged;
    }

    public Texture GetTexture() {
        return item.GetIconTexture();
    }

    public string GetItemPresentationAndName() {
        string presentation = item.NameColorTagged + "\n";
        presentation += GetItemPresentation();
        return presentation;
    }

    public string GetWeightString() {
        string presentation = string.Empty;
        // One decimal and a trailing space, e.g. weight 3 gives "3.0 kg ".
        presentation += item.GetWeightRounded().ToString("0.0") + " kg ";
        return presentation;
    }

    /// <summary>
    /// Text order: armor line, then for HandHeld items the attack summary (after an extra blank
    /// line if it is also armor) and a Bonus header, then resistances, then one line per bonus.
    /// </summary>
    public string GetItemPresentation() {
        string presentation = string.Empty;
        if (item.Armor > 0) {
            presentation += GetArmorString() + "\n";
        }
        if (item.PrimaryType == PrimaryType.HandHeld) {
            if (item.IsArmor()) {
                presentation += "\n";
            }
            presentation += GetWeaponString() + "\n\n";
            if (item.Bonuses.Count > 0) {
                presentation += "[838b8b]Bonus:[-]";
            }
        }

        if (item.Bonuses.Count > 0) {
            presentation += "\n";
        }

        if (item.HasAnyResistanceValues()) {
            presentation += GetResistanceString();
        }

        foreach (ItemBonus bonus in item.Bonuses) {
            presentation += bonus.Display() + "\n";
        }
        return presentation;
    }

    private string GetArmorString() {
        return "Armor: " + item.Armor;
    }

    private string GetWeaponString() {
        // Only reached from the HandHeld branch; a null compare item casts to null and is handed
        // on as is.
        HandHeld mainHandHeld = (HandHeld)item;
        HandHeld compareHandHeld = (HandHeld)itemCompare;
        return mainHandHeld.getAttacksSummary(compareHandHeld);
    }

    public string getDefaultDmg() {
        if (item is HandHeld) {
            HandHeld mainHandHeld = (HandHeld)item;
            HandHeld compareHandHeld = (HandHeld)itemCompare;
            // Range from the default action, e.g. "Dmg: 3-7" for minimum 3 and maximum 7.
            return "Dmg: " + mainHandHeld.defaultAction.GetMinDamage(mainHandHeld) + "-" + mainHandHeld.defaultAction.GetMaxDamage(mainHandHeld);
        }
        return string.Empty;
    }

    private string GetResistanceString() {
        string presentation = string.Empty;
        foreach (Resistance resistance in item.Resistances) {
            presentation += resistance.DamageType + " Resistance: +" + resistance.GetResistance + "\n";
        }
        return presentation;
    }

    /// <summary>
    /// Signed difference, main minus compare, to at most one decimal: 5 vs 3.5 gives "
    /// [00FF00]+1.5[-]", and equal values give two spaces. invertValues swaps green and red.
    /// </summary>
    public static string GetDiffString(float mainValue, float compareValue, bool invertValues = false) {

        float difference = mainValue - compareValue;
        if (difference > 0) {
            return "  " + GetPosColor(invertValues) + "+" + difference.ToString("0.#") + "[-]";
        }
        if (difference < 0) {
            return "  " + GetNegColor(invertValues) + difference.ToString("0.#") + "[-]";
        }
        return "  ";
    }

    /// <summary>
    /// Each colour getter defers to the other with false, so inversion takes one hop and cannot
    /// loop.
    /// </summary>
    private static string GetNegColor(bool invertValues) {
        if (invertValues) {
            return GetPosColor(false);
        }
        return "[" + "FF0000" + "]";
    }

    private static string GetPosColor(bool invertValues) {
        if (invertValues) {
            return GetNegColor(false);
        }
        return "[" + "00FF00" + "]";
    }

    /// <summary>
    /// Joins the action damage types with "/" between them and none after the last, e.g. three
    /// actions give "A/B/C".
    /// </summary>
    private string GetHandHeldActionString(HandHeld w) {
        int actionCount = 0;
        string actionString = string.Empty;
        foreach (HandHeldAction action in w.actions) {
            actionString += action.DamageType.ToString();
            actionCount++;
            if (actionCount == w.actions.Count) {
            }
            else {
                actionString += "/";
            }
        }
        return actionString;
    }
}
