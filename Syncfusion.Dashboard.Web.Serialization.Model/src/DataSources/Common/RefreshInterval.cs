/*
 * Refresh schedules whose numbers do not follow their length: Never is 0 and the default, OneMonth
 * is 6, yet FiveMinutes is 7, so comparing values numerically does not order them by duration.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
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
