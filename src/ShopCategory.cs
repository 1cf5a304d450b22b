/// <summary>
/// Lowercase shop categories; member order sets their values 0 to 3.
/// </summary>
public enum ShopCategory
{
	weapon, //0
	armor, //1
	potion, //2
	jewlery, //3
}
