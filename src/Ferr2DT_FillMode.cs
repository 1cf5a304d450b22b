/// <summary>
/// Ways a Ferr2D terrain fills its interior, or skips the fill.
/// </summary>
public enum Ferr2DT_FillMode{
	Closed,
	Skirt,
	None,
	InvertedClosed,
	FillOnlyClosed,
	FillOnlySkirt
}
