/*
 * Relative date positions numbered 0 to 19 in order; Previous is the default value 0. Members
 * after Custom (9) keep counting upward, so YearToDate is 19.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    public enum DateInstance
    {
        Previous,
        Current,
        Succeeding,
        Last,
        Past,
        Next,
        Upcoming,
        ToDate,
        TillNow,
        Custom,
        DateRange,
        First,
        LastEnded,
        LastStarted,
        MonthToDate,
        NextEnded,
        NextStarted,
        QuarterToDate,
        WeekToDate,
        YearToDate
    }
}
