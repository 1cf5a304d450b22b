/// <summary>
/// What an achievement is earned for.
/// </summary>
public enum AchivementType
{
	WorldInformation
}
