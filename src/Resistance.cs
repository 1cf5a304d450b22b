/// <summary>
/// Resistance to one damage type, in percent. Amount is the base (an item's value, or a creature's
/// from its setter); Offset is what effects add or take away for the time being.
/// </summary>
public class Resistance
{
	public DamageType DamageType { get; private set; }
	public float Amount { get; set; }
	public float Offset { get; set; }

	public Resistance(DamageType damageType, float amount)
	{
		DamageType = damageType;
		Amount = amount;
	}

	public float GetResistance
	{
		get { return Amount + Offset; }
	}

	/// <summary>
	/// Default is 10, which grades a hit as Neutral; Weak ones take more damage, Strong ones less,
	/// and Immune ones next to none.
	/// </summary>
	public static Resistance GetDefaultResistance(DamageType damageType, ResitanceSetter setter)
	{
		switch (setter)
		{
			case ResitanceSetter.VeryWeak:
				return new Resistance(damageType, -50);
			case ResitanceSetter.Weak:
				return new Resistance(damageType, -25);
			case ResitanceSetter.Strong:
				return new Resistance(damageType, 50);
			case ResitanceSetter.VeryStrong:
				return new Resistance(damageType, 100);
			case ResitanceSetter.Immune:
				return new Resistance(damageType, 10000);
			default:
				return new Resistance(damageType, 10);
		}
	}
}
