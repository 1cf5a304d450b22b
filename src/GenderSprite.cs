/*
 * Swaps the SpriteRenderer's sprite between a male and a female sprite. The set methods record
 * whichever sprite is currently shown into the matching slot.
 */
using UnityEngine;

public class GenderSprite : GenderSwitch {

	public Sprite maleSprite;
	public Sprite femaleSprite;

	public override void applyMaleSpecific ()
	{
		applySprite (maleSprite);
	}
	
	public override void applyFemaleSpecific ()
	{
		applySprite (femaleSprite);
	}

	public override void setMaleSpecific ()
	{
		maleSprite = GetComponent<SpriteRenderer>().sprite;
	}
	
	public override void setFemaleSpecific ()
	{
		femaleSprite = GetComponent<SpriteRenderer>().sprite;
	}

	private void applySprite(Sprite sp)
	{
		var spr = GetComponent<SpriteRenderer>();
		spr.sprite = sp;
	}
}
