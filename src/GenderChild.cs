/*
 * Enables exactly one of two child objects when a gender is applied: the male child or the female
 * child.
 */
using UnityEngine;

public class GenderChild : GenderSwitch {

	public GameObject maleChild;
	public GameObject femaleChild;

	public override void applyMaleSpecific ()
	{
		maleChild.SetActive (true);
		femaleChild.SetActive (false);
	}
	
	public override void applyFemaleSpecific ()
	{
		maleChild.SetActive (false);
		femaleChild.SetActive (true);
	}
}
