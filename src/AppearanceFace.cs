/*
 * Tints a chosen face child with the character's skin colour, and that child's first child with
 * the eye colour.
 */
using UnityEngine;

public class AppearanceFace : AppearanceCustomization {

	public override void doSpecificCustomizations(GameObject gameObject)
	{
		base.doSpecificCustomizations (gameObject);
		gameObject.GetComponent<SpriteRenderer> ().color = Singleton<Character>.Instance.GetSkinColor ();
		gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().color = Singleton<Character>.Instance.GetEyeColor ();
	}
}
