/*
 * A usable item whose Prefab takes the value Name has at construction time. Its specific value is
 * twice its item level, so level 3 gives 6.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class UsableItem : Item
{
    public UsableItem()
    {
        PrimaryType = PrimaryType.UsableItem;
        Prefab = Name;
    }

    public override ObscuredFloat ItemSpecificValue()
    {
        return (float)(ItemLevel * 2);
    }
}
