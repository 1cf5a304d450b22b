/// <summary>
/// Ways to color terrain vertices, plus the sides of a terrain edge.
/// </summary>
public enum Ferr2DT_ColorType{
	SolidColor,
	Gradient,
	DistanceGradient,
	PreserveVertColor
}

public enum Ferr2DT_TerrainDirection
{
	Top,//Y+
	Left,//X-
	Right,
	Bottom,
	None = 100
}
