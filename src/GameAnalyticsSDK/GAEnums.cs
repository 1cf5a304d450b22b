/*
 * GameAnalytics severity, progression and resource flow values, each with Undefined at 0; severity
 * rises from Debug 1 to Critical 5.
 */
namespace GameAnalyticsSDK
{
    public enum GAErrorSeverity : int
    {
        Undefined = 0, Debug = 1, Info = 2, Warning = 3, Error = 4, Critical = 5
    }

    public enum GAProgressionStatus : int
    {
        Undefined = 0,
        Start,
        Complete,
        Fail
    }

    public enum GAResourceFlowType
    {
        Undefined = 0,
        Source,
        Sink
    }
}
