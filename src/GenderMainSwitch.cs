/*
 * Sends a male or female apply call to every GenderSwitch under this object except itself, so one
 * call switches a whole character rig.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class GenderMainSwitch : GenderSwitch {

	public override void applyMaleSpecific ()
	{
		List<GenderSwitch> genderSwitches = transform.GetComponentsInChildren<GenderSwitch> ().ToList ();
		// The search includes this object's own GenderSwitch, which is listed first; removing
		// index 0 stops this method from calling itself again and again.
		genderSwitches.RemoveAt (0);
		
		foreach (var item in genderSwitches) {
			item.applyMaleSpecific();
		}
	}

	public override void applyFemaleSpecific ()
	{
				List<GenderSwitch> genderSwitches = transform.GetComponentsInChildren<GenderSwitch> ().ToList ();
		genderSwitches.RemoveAt (0);
		foreach (var item in genderSwitches) {
			item.applyFemaleSpecific();
		}
	}
}
