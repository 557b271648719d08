using System;

namespace Syncfusion.Dashboard.Base.Data
{
    public enum DateTimeFormat
    {
        /// <summary>
        /// Default is 2, not 0, so an unset field reads None. WeekOfYear (15) and WeekofYear (24)
        /// are separate values.
        /// </summary>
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
        WeekofYear,
        TimeSpan,
        TimeSpanHours,
        TimeSpanMinutes,
        TimeSpanDays,
        TimeSpanWeeks,
        TimeSpanMonths,
        TimeSpanYears,
        Custom,
        WeekofMonth
    }
}
