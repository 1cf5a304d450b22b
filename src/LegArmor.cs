/*
 * When worn, after the base wear logic runs, applies the prefab's main texture with a white tint
 * to the character's leg cloth mesh.
 */
using UnityEngine;

public class LegArmor : Item {

    public LegArmor() {
        PrimaryType = PrimaryType.LegArmor;
    }

    public override void wear(CharacterAppearanceController cac) {
        base.wear(cac);
        // GetPrefab must return an object that carries an ItemPrefab component; otherwise prefab
        // is null on the next line.
        ItemPrefab prefab = GetPrefab().GetComponent<ItemPrefab>();
        Color color = Color.white;
        H.changeMaterialSoft(cac.legsClothMesh, color, prefab.mainTexture, false);
    }
}
