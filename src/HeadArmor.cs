/*
 * Head armor; its wear adds nothing to Item.wear.
 */
using UnityEngine;

public class HeadArmor : Item
{
	public HeadArmor()
	{
		PrimaryType = PrimaryType.HeadArmor; 
	}

	public override void wear(CharacterAppearanceController cac)
	{
		base.wear(cac);
	}
}
