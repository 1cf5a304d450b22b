/// <summary>
/// Names of calls to trigger, with None meaning no call at all.
/// </summary>
public enum CallMethodTypes
{
  None,
  BiteAnimation,
  ChangeHudVampireLabel
}
