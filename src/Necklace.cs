/*
 * A necklace item whose bonus modifier is fixed at 4.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Necklace : Item {

    public Necklace() {
        PrimaryType = PrimaryType.Necklace;
    }
    
    public override ObscuredFloat GetItemBonusModifier() {
        return 4f;
    }
}
