/*
 * Static helpers that send progression and design events to GameAnalytics. Level events carry the
 * level number as a string. Durations are first bucketed by RoundOff: level results round to 10
 * and the robot and plane timers round to 20, so close times group together. The other methods
 * send fixed event names or pass the caller's string through unchanged.
 */
using UnityEngine;
using GameAnalyticsSDK;

public static class LanletraAnalyticsManager
{

    public static void reportLevelComplete(int levelNo, int timeTaken)
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, levelNo.ToString(), RoundOff(timeTaken, 10).ToString());
    }

    public static void reportLevelFail(int levelNo, int timeTaken)
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, levelNo.ToString(), RoundOff(timeTaken,10).ToString());
    }

    public static void reportLevelStart(int levelNo)
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, levelNo.ToString());
    }

    public static void reportTimeAsRobot(float time)
    {
        // The float is cut to an int before rounding, so 29.9 becomes 29, and 29 / 20 = 1.45
        // rounds to 1, giving 20.
        time = RoundOff((int)time,20);
        GameAnalytics.NewDesignEvent("Time As Robot", time);
    }

    public static void reportTimeAsPlane(float time)
    {
        time = RoundOff((int)time, 20);
        GameAnalytics.NewDesignEvent("Time As Car", time);
    }

    public static void hudButtonPressed(string buttonName)
    {
        Debug.Log(buttonName + "Press Reported");
        GameAnalytics.NewDesignEvent(buttonName);

    }

    public static void ratePopUpShown()
    {
        GameAnalytics.NewDesignEvent("Rate Pop Shown");

    }

    public static void ratePopLaterClicked()
    {
        GameAnalytics.NewDesignEvent("Rate Later Clicked");
    }

    public static void ratePopRateUsClicked()
    {
        GameAnalytics.NewDesignEvent("Rate Now Clicked");
    }

    public static void healthFinishedReviveShown()
    {
        GameAnalytics.NewDesignEvent("Revive Pop Shown");
    }

    public static void reviveUsedFromPop()
    {
        GameAnalytics.NewDesignEvent("Revive Pop Revive Clicked");

    }

    public static void reviveUsedFromFail()
    {
        GameAnalytics.NewDesignEvent("Level Fail Revive Clicked");
    }

    public static void reportGeneralEvent(string generalEventString)
    {
        GameAnalytics.NewDesignEvent(generalEventString);

    }

    /// <summary>
    /// Rounds to the nearest multiple of roundTo using float division. For example, 47 with 10
    /// gives 4.7, which rounds to 5 and returns 50. Mathf.Round sends exact halves to the even
    /// number, so 25 returns 20.
    /// </summary>
    public static int RoundOff(int i, int roundTo = 10)
    {
        return (((int)Mathf.Round(((float)i / roundTo))) * roundTo);
    }
}
