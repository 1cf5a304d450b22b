/*
 * A ring item whose bonus modifier is fixed at 4.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Ring : Item {

    public Ring() {
        PrimaryType = PrimaryType.Ring;
    }

    public override ObscuredFloat GetItemBonusModifier() {
        return 4f;
    }
}
