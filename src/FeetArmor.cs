/*
 * Feet armor. After Item.wear, wear passes the prefab's left and right textures, with white, to
 * H.changeMaterialSoft for each foot cloth mesh, with false where ChestArmor passes true.
 */
using UnityEngine;

public class FeetArmor : Item
{
	public FeetArmor()
	{ 
		PrimaryType = PrimaryType.FeetArmor; 
	}
	
	public string FeetLeftPicture { get; set; }
	public string FeetRightPicture { get; set; }

	public override void wear(CharacterAppearanceController cac)
	{
		base.wear(cac);

        var itemPrefab = GetPrefab().GetComponent<ItemPrefab>();
        var white = Color.white;
		H.changeMaterialSoft(cac.leftFootClothMesh, white, itemPrefab.leftTexture, false);
		H.changeMaterialSoft(cac.rightFootClothMesh, white, itemPrefab.rightTexture, false);

	}
}
