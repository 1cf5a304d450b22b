/// <summary>
/// Categories of world knowledge; None at 0 is the default.
/// </summary>
public enum WorldInformationCategory
{
	None,
	CollectBloodInAvanQuest,
	SokriatiesInformation,
	Medallion,
	CollectWood,
	ShowWay,
	AskedPetyrAboutEyeLess,
	KilledSpiritBrothers,
	FourSealsDone,
	HunterKiller,
	KamengradRuins
}
