/*
 * Chest armor. After Item.wear, wear loads the item's prefab and passes its ItemPrefab left, right
 * and main textures, with white, to H.changeMaterialSoft for the left arm, right arm and torso
 * cloth meshes.
 */
using UnityEngine;

public class ChestArmor : Item
{
	public ChestArmor()
	{
		PrimaryType = PrimaryType.ChestArmor; 
	} 

	public string ArmLeftPicture { get; set; }
	public string ArmRightPicture { get; set; }

	public override void LoadFromJson(JSONObject data)
	{
		base.LoadFromJson(data);
	}

	public override void wear(CharacterAppearanceController cac)
	{
		base.wear(cac);

		var itemPrefab = GetPrefab().GetComponent<ItemPrefab>();
		var white = Color.white;
		H.changeMaterialSoft(cac.leftArmClothMesh, white, itemPrefab.leftTexture, true);
		H.changeMaterialSoft(cac.rightArmClothMesh, white, itemPrefab.rightTexture, true);
		H.changeMaterialSoft(cac.torsoClothMesh, white, itemPrefab.mainTexture, true);
	}
}
