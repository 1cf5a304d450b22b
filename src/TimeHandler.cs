/*
 * Extension methods that format a time or a seconds count as a short clock string.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;
using UnityEngine.UI;

public static class TimeHandler
{
    public static string ToTimeString(this DateTime time)
    {
        if (time.Ticks >= TimeSpan.TicksPerDay)
        {
            return time.Ticks / TimeSpan.TicksPerHour + time.ToString(":mm");
        }
        if (time.Hour > 0)
        {
            return time.ToString("HH:mm");
        }
        return time.ToString("mm:ss");
    }

    public static string ToTimeString(this ObscuredInt seconds)
    {
        // Seconds become a DateTime counted from zero, so 90 gives "01:30" and 3725 gives "01:02"
        // as hours:minutes; a day or more counts all its hours, 90000 giving "25:00".
        var timeSpan = TimeSpan.FromSeconds(seconds);
        var time = new DateTime(timeSpan.Ticks);
        return time.ToTimeString();
    }
}
