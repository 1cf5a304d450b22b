/// <summary>
/// A bonus that applies itself by changing the given PlayerData.
/// </summary>
public interface ItemBonusInterface
{
	void ApplyBonus(PlayerData playerData);
}
