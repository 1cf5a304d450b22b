/*
 * Moves this transform between two stored local positions. The set methods record the current
 * local position as the male or female pose, so each pose is captured by placing the object and
 * then calling the matching method.
 */
using UnityEngine;

public class GenderJoint : GenderSwitch {

	public Vector3 localMalePosition;
	public Vector3 localFemalePosition;
	
	public override void applyMaleSpecific ()
	{
		this.transform.localPosition = localMalePosition;
	}
	
	public override void applyFemaleSpecific ()
	{
		this.transform.localPosition = localFemalePosition;
	}

	public override void setMaleSpecific ()
	{
		localMalePosition = transform.localPosition;	
	}

	public override void setFemaleSpecific ()
	{
		localFemalePosition = transform.localPosition;
	}
}
