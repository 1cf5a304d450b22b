/*
 * A usable item holding a number of healing points set when it is built.
 */
using UnityEngine;

public class HealingPotion : UsableItem
{
    public HealingPotion(int healingPoints)
    {
        this.HealingPoints = healingPoints;
    }

    public int HealingPoints { get; set; }

}
