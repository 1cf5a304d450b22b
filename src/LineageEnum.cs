/// <summary>
/// The four lineages, with values set explicitly from 0 to 3.
/// </summary>
public enum LineageEnum
{
	Nosferatu = 0,
	Magistrav = 1,
	Ranjeni = 2,
	Equides = 3
}
