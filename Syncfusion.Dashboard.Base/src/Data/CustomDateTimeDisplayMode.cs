/*
 * Display modes taken by AdvancedCustomDateTimeFormat.ModeType; Year is member 0, so an unset mode
 * reads as Year.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum CustomDateTimeDisplayMode
    {
        Year,
        Quarter,
        Month,
        Day,
        Time,
        Hour,
        Minute,
        Second,
        WeekNumber,
        DayOfWeek,
        QuarterYear,
        MonthYear,
        WeekYear,
        DateHour,
        WeekOfYear,
        MonthDayYear,
        DayMonthYear,
        DateTime,
        Date,
        Custom
    }
}
