/// <summary>
/// World events with explicit ids 1 to 11; None at 0 is the default.
/// </summary>
public enum WorldEventId
{
    None = 0,
    ShowPillar1 = 1,
    ShowPillar2 = 2,
    ShowPillar3 = 3,
    ShowPillar4 = 4,
    ShowPillar5 = 5,
    ShowPillar6 = 6,
    BiteSavaWillingly = 7, 
    TurnedIntoVampire = 8, 
    TellLumberJackToGoHome = 9, 
    BuryMedallion = 10,
    WalkedSoilWalk1 = 11
}
