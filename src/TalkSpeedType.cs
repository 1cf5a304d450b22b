/// <summary>
/// Talk speeds; Normal comes first as the default 0, so the values don't rank speed.
/// </summary>
public enum TalkSpeedType
{
    Normal,
    VerySlow,
    Slow,
    Fast,
    VeryFast
}
