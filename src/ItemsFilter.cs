/// <summary>
/// Holds a name, a primary item type and a hand setting for filtering items; fields not given to a
/// constructor keep their default values.
/// </summary>
public class ItemsFilter
{
    public string Name { get; set; }
    public PrimaryType ItemType { get; set; }
    public HeldInHand InHand { get; set; }

    public ItemsFilter()
    {
    }

    public ItemsFilter(PrimaryType primaryType)
    {
        ItemType = primaryType;
    }

    public ItemsFilter(PrimaryType primaryType, HeldInHand inHand)
    {
        ItemType = primaryType;
        InHand = inHand;
    }
}
