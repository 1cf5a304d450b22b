/// <summary>
/// Kinds of attack move, with poison and bleed variants of thrust and swing.
/// </summary>
public enum BattleActClass
{
  Swing,
  Thrust,
  Slam,
  Punch,
  ThrustPoison,
  SwingBleed,
  Throw
}
