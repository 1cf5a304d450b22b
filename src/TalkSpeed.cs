/// <summary>
/// Lookup tables turning a talk speed setting into a text rate in characters per second and a pause
/// value.
/// </summary>
public class TalkSpeed
    {
    /// <summary>
    /// Unlisted values fall back to Normal's 16 characters per second, at which a 48-character line
    /// takes 3 seconds.
    /// </summary>
    public static int GetCharPerSecondsFromTalkSpeed(TalkSpeedType type)
    {
        switch (type)
        {
            case TalkSpeedType.VerySlow:
                return 5;
            case TalkSpeedType.Slow:
                return 7;
            case TalkSpeedType.Normal:
                return 16;
            case TalkSpeedType.Fast:
                return 21;
            case TalkSpeedType.VeryFast:
                return 25;
            default:
                return 16;
        }
    }

        /// <summary>
        /// Pauses shrink as speed rises, from 0.4 for VerySlow to 0.02 for VeryFast.
        /// </summary>
        public static float GetPeriodPause(TalkSpeedType type)
        {
            switch (type)
            {
                case TalkSpeedType.VerySlow:
                    return 0.4f;
                case TalkSpeedType.Slow:
                    return 0.3f;
                case TalkSpeedType.Normal:
                    return 0.1f;
                case TalkSpeedType.Fast:
                return 0.05f;
                    case TalkSpeedType.VeryFast:
                return 0.02f;
                    default:
                    return 16;
            }
        }
    }
