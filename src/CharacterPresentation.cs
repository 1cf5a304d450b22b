/// <summary>
/// Builds text for the character screen. It joins the right-hand and left-hand attack summaries
/// from CharacterEquipment and the resistances string, with blank lines between them, and it also
/// formats an equip-load line from Character's weight figures.
/// </summary>
public class CharacterPresentation
{
	public CharacterPresentation()
	{

	}

	public string FullPresentation
	{
		get
		{
			return GetDamageRangeStringRight() + "\n\n" + GetDamageRangeStringLeft() + "\n\n" + GetResistancesString();
		}
	}

	public string GetDamageRangeStringRight()
	{
		return Singleton<CharacterEquipment>.Instance.GetRightHandHeldActionsInfo();
	}

	public string GetDamageRangeStringLeft()
	{
		return Singleton<CharacterEquipment>.Instance.GetLeftHandHeldActionsInfo();
	}

	private string GetResistancesString()
	{
		return "TODO Morgan";
	}

	private string GetEquipLoadString()
	{
		return "Equip Load: " + Singleton<Character>.Instance.EquipLoad + " (" + Singleton<Character>.Instance.CurrentEquipmentWeight.ToString("0.0") + "/" + Singleton<Character>.Instance.MaxEquipmentWeight.ToString("0.0") + ", " + Singleton<Character>.Instance.GetEquipLoadFraction().ToString("0.0") + "%)";
	}
}
