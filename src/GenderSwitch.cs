/*
 * Base for gender-specific swaps. All four hooks do nothing unless a subclass overrides them, so
 * any of them can be called on any switch.
 */
using UnityEngine;

public class GenderSwitch : MonoBehaviour {

	public virtual void applyMaleSpecific ()
	{

	}
	
	public virtual void applyFemaleSpecific ()
	{

	}

	public virtual void setMaleSpecific ()
	{
		
	}
	
	public virtual void setFemaleSpecific ()
	{
		
	}
}
