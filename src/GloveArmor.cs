/*
 * Glove armor. After Item.wear, wear passes the prefab's left and right textures to
 * H.changeMaterialSoft for each hand mesh, then shows each hand's front sprite using the prefab's
 * sprite tinted white.
 */
using UnityEngine;

public class GloveArmor : Item
{
	public GloveArmor()
	{
		PrimaryType = PrimaryType.GloveArmor; 
	}

	public string LeftHandFrontPicture { get; set; }
	public string LeftHandBackPicture { get; set; }
	public string RightHandFrontPicture { get; set; }
	public string RightHandBackPicture { get; set; }

	public override void wear(CharacterAppearanceController cac)
	{
		base.wear(cac);
		
		// GetPrefab adds a gender suffix for gloves, so a prefab must exist for the current
		// character's gender; otherwise GetComponent is called on null.
		var itemPrefab = GetPrefab().GetComponent<ItemPrefab>();
		var white = Color.white;
		H.changeMaterialSoft(cac.leftHandClothMesh, white, itemPrefab.leftTexture, false);
		H.changeMaterialSoft(cac.rightHandClothMesh, white, itemPrefab.rightTexture, false);

		cac.leftHandClothFrontSprite.gameObject.SetActive(true);
		cac.rightHandClothFrontSprite.gameObject.SetActive(true);

		cac.leftHandClothFrontSprite.sprite = itemPrefab.leftSprite;
		cac.rightHandClothFrontSprite.sprite = itemPrefab.rightSprite;

		cac.leftHandClothFrontSprite.color = white;
		cac.rightHandClothFrontSprite.color = white;
	}
}
