/*
 * Refresh choices covering fixed spans, interval kinds, a cron expression and repeat options.
 * Never is 0, and the minute spans come after OneMonth, so the numbers do not follow span length.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum RefreshInterval
    {
        Never,
        OneHours,
        SixHours,
        TwelveHours,
        TwentyFourHours,
        OneWeek,
        OneMonth,
        FiveMinutes,
        FifteenMinutes,
        ThirtyMinutes,
        SecondsInterval,
        MinutesInterval,
        HourlyInterval,
        DailyInterval,
        WeeklyInterval,
        MonthlyInterval,
        YearlyInterval,
        CronExpression,
        RepeatFrequency,
        RepeatFrequencyMonthly
    }
}
