/*
 * Date and time granularities for filters, numbered 0 to 21 in order; DateTime is the default
 * value 0. Values do not follow granularity size: Week is 18 while Year is 2.
 */
using System;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    public enum DateTimeFormatForFilter
    {
        DateTime,
        Date,
        Year,
        Quarter,
        Month,
        QuarterYear,
        MonthYear,
        WeekYear,
        DayOfWeek,
        WeekOfYear,
        Day,
        Hour,
        Minute,
        Second,
        Time,
        AbsoluteDate,
        HalfYearsWithOrdering,
        MonthsYearsAbbr,
        Week,
        WeekOfMonth,
        WeekOfYearWithOrdering,
        YearsFull
    }
}
