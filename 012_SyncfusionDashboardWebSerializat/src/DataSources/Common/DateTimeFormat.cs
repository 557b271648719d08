using System;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    /// <summary>
    /// Implicit values run from None at 0 to DateTime at 26; reordering shifts them.
    /// </summary>
    public enum DateTimeFormat
    {
        None,
        Year,
        Default,
        Month,
        Day,
        Quarter,
        MonthYear,
        QuarterYear,
        DayMonthYear,
        DateHour,
        DayOfYear,
        DayOfWeek,
        Hour,
        Minute,
        Second,
        WeekOfYear,
        WeekOfMonth,
        RangeDate,
        RelativeDate,
        DefaultTime,
        WeekYear,
        MonthDayYear,
        Time,
        Date,
        /// <summary>
        /// WeekofYear and WeekofMonth are distinct members from WeekOfYear and WeekOfMonth,
        /// differing only in case.
        /// </summary>
        WeekofYear,
        WeekofMonth,
        DateTime,
        AbsoluteDate,
        DayOfMonth,
        DayOfWeekNameTypeWithOrder,
        DayOfYearNameTypeWithOrder,
        FullDateTime,
        HalfYearNameTypeWithOrder,
        HalfYears,
        Hour12,
        Hour24,
        HourWithAMPM,
        MMMyy,
        MYStandard,
        Milliseconds,
        MonthAndYear,
        MonthsFull,
        MonthsShort,
        StandardDate,
        StandardTime,
        Week,
        WeekOfMonthNameTypeWithOrder,
        WeekOfYearNameTypeWithOrder,
        YearDecade,
        YearDecadeSecond,
        YearMonth,
        YearQuater,
        YearWeek,
        YearsFull,
        YearsShort
    }
}
