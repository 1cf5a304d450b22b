/// <summary>
/// A world event's answer, No, Yes or Maybe; None is 0.
/// </summary>
public enum WorldEventStatus
{
    None = 0,
    No = 1,
    Yes = 2,
    Maybe = 3
}
