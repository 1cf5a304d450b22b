/*
 * Tags a slot button with its index into CraftingManager's presentation array.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CraftButton : MonoBehaviour {
    public ObscuredInt craftButtonId;

}
