/*
 * Gender values for GameAnalytics; Undefined comes first, so it is the default.
 */
namespace GameAnalyticsSDK
{
    public enum GAGender
    {
        Undefined, male, female
    }
}
