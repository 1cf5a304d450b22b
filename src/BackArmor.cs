/*
 * Back armor that only allows the Cape or Wings secondary type. The constructor enforces this, and
 * SetIsWings switches between the two: true gives Wings and false gives Cape.
 */
using UnityEngine; 

public class BackArmor : Item
{
	public BackArmor(SecondaryItemType secondaryItemType)
	{
		// Any other secondary type throws a UnityException before any field is assigned.
		if (secondaryItemType != SecondaryItemType.Cape 
			&& secondaryItemType != SecondaryItemType.Wings)
		{ 
            throw new UnityException("Wrong itemtype for BackArmor"); 
        }
		SecondaryItemType = secondaryItemType;
		PrimaryType = PrimaryType.BackArmor;
	}
    public bool GetIsWings()
    {
        if (SecondaryItemType == SecondaryItemType.Wings)
        {
            return true;
        }
        return false;
    }

        public void SetIsWings(bool isWings)
        {
            if (isWings)
            {
                SecondaryItemType = SecondaryItemType.Wings;
            }
            else
            {
                SecondaryItemType = SecondaryItemType.Cape;
            }
        }
    public override void wear(CharacterAppearanceController cac)
    {
        base.wear(cac);
    }
}
