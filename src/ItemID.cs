/// <summary>
/// Ids in the item catalogue of the items the code asks for by name.
/// </summary>
public static class ItemID
{
	public const int LeatherArmor = 1;
	public const int LeatherLegs = 2;
	public const int LeatherBoots = 3;
}
