/*
 * Tints every SpriteRenderer on a chosen hair child, itself and its descendants, with the
 * character's hair colour.
 */
using UnityEngine;

public class AppearanceHair : AppearanceCustomization {

	public override void doSpecificCustomizations(GameObject gameObject)
	{
		base.doSpecificCustomizations (gameObject);
		SpriteRenderer[] Hairs = gameObject.transform.GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer Hair in Hairs){
			Hair.color = Singleton<Character>.Instance.GetHairColor ();
		}
	}
}
