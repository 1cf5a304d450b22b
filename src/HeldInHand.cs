/// <summary>
/// Which hand holds an item; Both is the default value 0.
/// </summary>
public enum HeldInHand
{
	Both,
	Left,
	Right
}
