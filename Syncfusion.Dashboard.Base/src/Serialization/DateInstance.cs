/*
 * Date instance choices; Current is 0, the unset value, and Upcoming and Upcome are separate
 * members.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum DateInstance
    {
        Current,
        Previous,
        Succeeding,
        TillNow,
        Last,
        Next,
        Past,
        Upcoming,
        Upcome,
        Custom,
        DateRange,
        First,
        MonthToDate,
        QuarterToDate,
        WeekToDate,
        YearToDate
    }
}
