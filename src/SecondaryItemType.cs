/// <summary>
/// Extra item kind, wings or cape; None is the default 0.
/// </summary>
public enum SecondaryItemType
{
	None,
	Wings,
	Cape
}
