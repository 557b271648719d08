/*
 * Turns a relative date filter (current, previous, next, last N and others, by year, quarter,
 * month, week, day or hour) into a start and end moment. The static query builders append an
 * inclusive range on the filter's column to a DataView row filter. FilterRelativeDate chains them
 * with AND for every filter of one unit and returns the rows that pass as a new table. The
 * DateRange methods instead return both bounds as text in a provider's format, with the end
 * trimmed per provider, and GetRelativeFilterRange picks one by the filter's unit. Each method
 * counts from a parsed AnchorDate when UseAnchorDate is set, else from the clock or BaseDateTime.
 */
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Data;
using DateRange = Syncfusion.Dashboard.Core.DataSources.DateRange;

namespace Syncfusion.Dashboard.Base.Filter
{
    /// <summary>
    /// Filter the source with relative date filter
    /// </summary>
    public class RelativeDateFiltration
    {
        /// <summary>
        /// Date time with format Constant
        /// </summary>
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// SQL date time format constant
        /// </summary>
        public const string SsasDateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Gets or sets BaseDateTime.
        /// </summary>
        /// <value>Instance of date time.</value>
        public DateTime BaseDateTime { get; set; }
        
        /// <summary>
        /// Filter relative date with the given relative format and input
        /// </summary>
        /// <param name="source"> Given source to filter</param>
        /// <param name="filters"> Given filter values</param>
        /// <param name="format">Given relative date format</param>
        /// <returns>Returns the filtered result</returns>
        public static DataTable FilterRelativeDate(DataTable source, List<RelativeDateFilter> filters, RelativeDateFormat format)
        {
            // A null list means there is no relative filter to apply, so the caller gets the same
            // table instance back, not a copy, and its default view is left as it was.
            if (filters == null)
            {
                return source;
            }

            // Only filters of the requested unit take part. Filters of other units in the same
            // list are ignored here, so applying every unit takes one call per RelativeDateFormat
            // value.
            var filterColumns = filters.Where(i => i.RelativeDateFormatType == format).ToList();

            // With no filter of this unit the source also comes back as is, without copying it or
            // touching its view.
            if (filterColumns.Count == 0)
            {
                return source;
            }

            // Starts empty so that GenerateExpression uses the first range alone and joins each
            // later one with AND.
            string filterExpression = string.Empty;

            // The lambda reassigns the captured filterExpression, so each builder receives the
            // text built so far and returns it extended. Ranges are joined in list order, and two
            // filters on one column leave only the overlap of their ranges.
            filterColumns.ForEach((item) =>
                {
                    // The switch is on format, not on the item's own unit, but the Where above
                    // makes the two agree. A format outside these six cases leaves the expression
                    // empty.
                    switch (format)
                    {
                        case RelativeDateFormat.Year:
                            filterExpression = GetRelativeDateByYearQuery(item, filterExpression);
                            break;
                        case RelativeDateFormat.Quarter:
                            filterExpression = GetRelativeDateByQuarterQuery(item, filterExpression);
                            break;
                        case RelativeDateFormat.Month:
                            filterExpression = GetRelativeDateByMonthQuery(item, filterExpression);
                            break;
                        case RelativeDateFormat.Week:
                            filterExpression = GetRelativeDateByWeekQuery(item, filterExpression);
                            break;
                        case RelativeDateFormat.Day:
                            filterExpression = GetRelativeDateByDayQuery(item, filterExpression);
                            break;
                        case RelativeDateFormat.Hour:
                            filterExpression = GetRelativeDateByHourQuery(item, filterExpression);
                            break;
                    }
                });

            // This changes the source's own DefaultView, which keeps filtering after this method
            // returns. An empty expression shows all rows. A column name that the table lacks
            // makes the assignment throw.
            source.DefaultView.RowFilter = filterExpression;

            // ToTable copies the rows the view shows, with all columns, into a new DataTable, so
            // the caller gets a separate table while the source keeps all its rows.
            DataTable dt = source.DefaultView.ToTable();

            return dt;
        }

        /// <summary>
        /// Gets the filter expression for relative date
        /// </summary>
        /// <param name="filter">Filter object</param>
        /// <param name="filterExpression">Existing filter query</param>
        /// <returns>Returns the relative date filter query</returns>
        public static string GetRelativeDateByDayQuery(RelativeDateFilter filter, string filterExpression)
        {
            DateTime currentDateTime;

            // An anchor is used only when the flag is on and the text is non-empty. DateTime.Parse
            // reads it with the invariant culture and throws FormatException on text it cannot
            // read.
            if (filter.UseAnchorDate && !string.IsNullOrEmpty(filter.AnchorDate))
            {
                currentDateTime = DateTime.Parse(filter.AnchorDate, CultureInfo.InvariantCulture);
            }
            else
            {
                // Today is midnight of the current day, so day ranges count whole days from the
                // clock's date.
                currentDateTime = DateTime.Today;
            }

            // These bounds remain only for an instance not listed below, such as TillNow, Past or
            // Upcoming, and then the range spans every date.
            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;

            switch (filter.Instance)
            {
                case DateInstance.Current:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0, 0);
                    // Current day runs from midnight to 2 ms before the next midnight. On day 10
                    // that is day 10 00:00:00.000 to day 10 23:59:59.998.
                    endDate = startDate.AddDays(1).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.Previous:
                    // Previous day is the same one-day width, one day back. AddDays crosses month
                    // and year ends, so on the first of a month it lands on the last day of the
                    // month before.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0, 0).AddDays(-1);
                    endDate = startDate.AddDays(1).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.Succeeding:
                    // Succeeding day runs from the next midnight to 2 ms before the midnight after
                    // it.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0, 0).AddDays(1);
                    endDate = startDate.AddDays(1).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.Last:
                    // Last Range days stops before today. On day 10 with Range 3 it runs from day
                    // 7 00:00 to day 9 23:59:59.998. A Range of 0 puts the end 2 ms before the
                    // start, so no row matches.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0).AddDays(-filter.Range);
                    endDate = startDate.AddDays(filter.Range).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.Next:
                    // Next Range days starts tomorrow. On day 10 with Range 3 it spans days 11
                    // through 13 and ends 2 ms before day 14.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0).AddDays(1);
                    endDate = startDate.AddDays(filter.Range).Date.AddMilliseconds(-2);
                    break;
            }

            // The round-trip 'o' pattern gives the same text for every culture, so the culture
            // passed here does not change the bounds written into the expression.
            filterExpression = GenerateExpression(filterExpression, filter.UniqueColumnName, startDate.ToString("o", CultureInfo.CurrentCulture), endDate.ToString("o", CultureInfo.CurrentCulture));
            return filterExpression;
        }

        /// <summary>
        /// Gets the filter expression for relative date
        /// </summary>
        /// <param name="filter">Filter object</param>
        /// <param name="filterExpression">Existing filter query</param>
        /// <returns>Returns the relative date filter query</returns>
        public static string GetRelativeDateByHourQuery(RelativeDateFilter filter, string filterExpression)
        {
            DateTime currentDateTime;

            // This uses the same anchor rule as the day builder. The fallback here is
            // DateTime.Now, because hour ranges need the time of day.
            if (filter.UseAnchorDate && !string.IsNullOrEmpty(filter.AnchorDate))
            {
                currentDateTime = DateTime.Parse(filter.AnchorDate, CultureInfo.InvariantCulture);
            }
            else
            {
                currentDateTime = DateTime.Now;
            }

            // Past and Upcoming are not handled by this builder, so those instances keep these
            // extremes and match every date.
            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;

            switch (filter.Instance)
            {
                case DateInstance.Current:
                    // Current hour runs from the start of the hour to 2 ms before the next one. At
                    // 10:20 that is 10:00:00.000 to 10:59:59.998.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, 0, 0, 0);
                    endDate = startDate.AddHours(1).AddMilliseconds(-2);
                    break;
                case DateInstance.Previous:
                    // Previous hour at 10:20 gives 09:00 to 09:59:59.998. At 00:20, AddHours(-1)
                    // moves back into the prior day.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, 0, 0, 0).AddHours(-1);
                    endDate = startDate.AddHours(1).AddMilliseconds(-2);
                    break;
                case DateInstance.Succeeding:
                    // Succeeding hour at 10:20 gives 11:00 to 11:59:59.998.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, 0, 0, 0).AddHours(1);
                    endDate = startDate.AddHours(1).AddMilliseconds(-2);
                    break;
                case DateInstance.TillNow:
                    // TillNow runs from the start of the current hour to the exact current moment,
                    // with no 2 ms trim. At 10:20:15 the end is 10:20:15.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, 0, 0, 0);
                    endDate = currentDateTime;
                    break;
                case DateInstance.Next:
                    // The start is the next hour, and the end is Range hours after that. At 10:20
                    // with Range 3, the range is 11:00 to 13:59:59.998.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, 0, 0).AddHours(1);
                    endDate = startDate.AddHours(filter.Range).AddMilliseconds(-2);
                    break;
                case DateInstance.Last:
                    // Last Range hours ends 2 ms before the current hour starts. At 10:20 with
                    // Range 3 it is 07:00 to 09:59:59.998.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, 0, 0).AddHours(-filter.Range);
                    endDate = startDate.AddHours(filter.Range).AddMilliseconds(-2);
                    break;
            }

            filterExpression = GenerateExpression(filterExpression, filter.UniqueColumnName, startDate.ToString("o", CultureInfo.CurrentCulture), endDate.ToString("o", CultureInfo.CurrentCulture));
            return filterExpression;
        }

        /// <summary>
        /// Gets the filter expression for relative date
        /// </summary>
        /// <param name="filter">Filter object</param>
        /// <param name="filterExpression">Existing filter query</param>
        /// <returns>Returns the relative date filter query</returns>
        public static string GetRelativeDateByMonthQuery(RelativeDateFilter filter, string filterExpression)
        {
            DateTime currentDateTime;

            if (filter.UseAnchorDate && !string.IsNullOrEmpty(filter.AnchorDate))
            {
                currentDateTime = DateTime.Parse(filter.AnchorDate, CultureInfo.InvariantCulture);
            }
            else
            {
                // Month ranges read only the year and month of this moment, except TillNow, which
                // uses the moment itself as its end.
                currentDateTime = DateTime.Now;
            }

            // Past and Upcoming are not handled here either, so they leave these bounds spanning
            // all dates.
            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;

            switch (filter.Instance)
            {
                case DateInstance.Current:
                    // Current month runs from day 1 at midnight to 2 ms before day 1 of the next
                    // month, so AddMonths takes care of month length. In a 30-day month the end is
                    // day 30 23:59:59.998.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, 1, 0, 0, 0, 0);
                    endDate = startDate.AddMonths(1).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.Previous:
                    // Previous month is AddMonths(-1) from day 1. In month 1 this moves into month
                    // 12 of the prior year.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, 1, 0, 0, 0, 0).AddMonths(-1);
                    endDate = startDate.AddMonths(1).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.Succeeding:
                    // Succeeding month is the month after the current one. From month 12 it rolls
                    // into month 1 of the next year.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, 1, 0, 0, 0, 0).AddMonths(1);
                    endDate = startDate.AddMonths(1).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.TillNow:
                    // TillNow runs from day 1 of the current month to the exact current moment,
                    // with no trim.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, 1, 0, 0, 0, 0);
                    endDate = currentDateTime;
                    break;
                case DateInstance.Last:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, 1, 0, 0, 0, 0).AddMonths(-filter.Range);
                    // Last N months ends just before the current month starts. With the current
                    // month being 5 and Range 2, it covers months 3 and 4.
                    endDate = startDate.AddMonths(filter.Range).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.Next:
                    // Next Range months starts at day 1 of the following month. With the current
                    // month being 5 and Range 2, it covers months 6 and 7 and ends 2 ms before
                    // month 8.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, 1, 0, 0, 0, 0).AddMonths(1);
                    endDate = startDate.AddMonths(filter.Range).Date.AddMilliseconds(-2);
                    break;
            }

            filterExpression = GenerateExpression(filterExpression, filter.UniqueColumnName, startDate.ToString("o", CultureInfo.CurrentCulture), endDate.ToString("o", CultureInfo.CurrentCulture));
            return filterExpression;
        }

        /// <summary>
        /// Gets the filter expression for relative date
        /// </summary>
        /// <param name="filter">Filter object</param>
        /// <param name="filterExpression">Existing filter query</param>
        /// <returns>Returns the relative date filter query</returns>
        public static string GetRelativeDateByQuarterQuery(RelativeDateFilter filter, string filterExpression)
        {
            DateTime currentDateTime;

            if (filter.UseAnchorDate && !string.IsNullOrEmpty(filter.AnchorDate))
            {
                currentDateTime = DateTime.Parse(filter.AnchorDate, CultureInfo.InvariantCulture);
            }
            else
            {
                currentDateTime = DateTime.Now;
            }

            // Gives the quarter number, 1 to 4, from the month. Integer division drops the
            // remainder: month 5 gives 4 / 3 + 1 = 2, and month 12 gives 11 / 3 + 1 = 4.
            int currentQuarter = (currentDateTime.Month - 1) / 3 + 1;

            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;

            // Only the six instances below are handled. Any other instance keeps the MinValue and
            // MaxValue bounds set above.
            switch (filter.Instance)
            {
                case DateInstance.Current:
                    // A quarter starts in month (quarter - 1) * 3 + 1, so quarter 2 starts in
                    // month 4. The end is 2 ms before three months later, which is the last moment
                    // of month 6.
                    startDate = new DateTime(currentDateTime.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0, 0);
                    endDate = startDate.AddMonths(3).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.Previous:
                    // Previous quarter starts three months before the current quarter start. From
                    // quarter 1 it reaches month 10 of the prior year.
                    startDate = new DateTime(currentDateTime.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0, 0).AddMonths(-3);
                    endDate = startDate.AddMonths(3).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.Succeeding:
                    // Succeeding quarter starts three months after the current quarter start. From
                    // quarter 4 it reaches month 1 of the next year.
                    startDate = new DateTime(currentDateTime.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0, 0).AddMonths(3);
                    endDate = startDate.AddMonths(3).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.TillNow:
                    // TillNow starts at the quarter's first day, and its end is fixed late on the
                    // current day rather than at the current moment.
                    startDate = new DateTime(currentDateTime.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0, 0);
                    endDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 23, 59, 59, 99);
                    break;
                case DateInstance.Next:
                    startDate = new DateTime(currentDateTime.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0).AddMonths(3);
                    // Next starts with the following quarter and spans Range quarters from there.
                    endDate = startDate.AddMonths(3 * filter.Range).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.Last:
                    // Last Range quarters ends 2 ms before the current quarter starts. In quarter
                    // 2 with Range 2 it covers months 10 to 12 of the prior year and months 1 to
                    // 3.
                    startDate = new DateTime(currentDateTime.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0).AddMonths(-(3 * filter.Range));
                    endDate = startDate.AddMonths(3 * filter.Range).Date.AddMilliseconds(-2);
                    break;
            }

            filterExpression = GenerateExpression(filterExpression, filter.UniqueColumnName, startDate.ToString("o", CultureInfo.CurrentCulture), endDate.ToString("o", CultureInfo.CurrentCulture));
            return filterExpression;
        }

        /// <summary>
        /// Gets the filter expression for relative date
        /// </summary>
        /// <param name="filter">Filter object</param>
        /// <param name="filterExpression">Existing filter query</param>
        /// <returns>Returns the relative date filter query</returns>
        public static string GetRelativeDateByWeekQuery(RelativeDateFilter filter, string filterExpression)
        {
            DateTime currentDateTime;

            if (filter.UseAnchorDate && !string.IsNullOrEmpty(filter.AnchorDate))
            {
                currentDateTime = DateTime.Parse(filter.AnchorDate, CultureInfo.InvariantCulture);
            }
            else
            {
                // Today is midnight, so without an anchor each week bound below falls on a
                // midnight.
                currentDateTime = DateTime.Today;
            }

            // With no current format info, the expression comes back unchanged, so this filter
            // adds no condition at all.
            if (DateTimeFormatInfo.CurrentInfo == null)
            {
                return filterExpression;
            }

            // This offset moves the date back to the culture's first day of the week. With a Monday
            // start on a Thursday, the offset is -3, which lands on Monday; on a Sunday it is -6.
            int curDay = -((((int)currentDateTime.DayOfWeek - (int)DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek) + 7) % 7);

            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;

            // Past and Upcoming are not listed, so they keep the MinValue and MaxValue bounds.
            switch (filter.Instance)
            {
                case DateInstance.Current:
                    // With a Sunday start on a Wednesday, curDay is -3. Counting from Today, the
                    // week then runs from Sunday 00:00 to Saturday 23:59:59.998.
                    startDate = currentDateTime.AddDays(curDay);
                    // The end is the start of the next week minus 2 ms, so the seventh day is
                    // covered whole.
                    endDate = startDate.AddDays(7).AddMilliseconds(-2);
                    break;
                case DateInstance.Previous:
                    // Previous week covers the seven days before the current week start.
                    startDate = currentDateTime.AddDays(curDay).AddDays(-7);
                    endDate = startDate.AddDays(7).AddMilliseconds(-2);
                    break;
                case DateInstance.Succeeding:
                    // Succeeding week covers the seven days from the next week start.
                    startDate = currentDateTime.AddDays(curDay).AddDays(7);
                    endDate = startDate.AddDays(7).AddMilliseconds(-2);
                    break;
                case DateInstance.TillNow:
                    startDate = currentDateTime.AddDays(curDay);
                    // TillNow runs to the end of the current day: the days since the week start and
                    // one more, less 2 ms.
                    endDate = startDate.AddDays(-curDay + 1).AddMilliseconds(-2);
                    break;
                case DateInstance.Next:
                    // Range counts weeks, so it is turned into days here: Range 2 gives 14 days.
                    // The same variable is reused by the Last case.
                    int diff = filter.Range * 7;
                    startDate = currentDateTime.AddDays(curDay).AddDays(7);
                    // Next starts with the following week and ends 2 ms before diff days later.
                    endDate = startDate.AddDays(diff).AddMilliseconds(-2);
                    break;
                case DateInstance.Last:
                    diff = filter.Range * 7;
                    // Last starts Range weeks before the current week start and ends 2 ms before
                    // the current week starts.
                    startDate = currentDateTime.AddDays(curDay).AddDays(-diff);
                    endDate = startDate.AddDays(diff).AddMilliseconds(-2);
                    break;
            }

            filterExpression = GenerateExpression(filterExpression, filter.UniqueColumnName, startDate.ToString("o", CultureInfo.CurrentCulture), endDate.ToString("o", CultureInfo.CurrentCulture));
            return filterExpression;
        }

        /// <summary>
        /// Gets the filter expression for relative date
        /// </summary>
        /// <param name="filter">Filter object</param>
        /// <param name="filterExpression">Existing filter query</param>
        /// <returns>Returns the relative date filter query</returns>
        public static string GetRelativeDateByYearQuery(RelativeDateFilter filter, string filterExpression)
        {
            DateTime currentDateTime;

            if (filter.UseAnchorDate && !string.IsNullOrEmpty(filter.AnchorDate))
            {
                currentDateTime = DateTime.Parse(filter.AnchorDate, CultureInfo.InvariantCulture);
            }
            else
            {
                currentDateTime = DateTime.Now;
            }
            
            // Only the year of this moment is read, except by TillNow, which also reads the month
            // and day.
            int year = currentDateTime.Year;

            DateTime startDate = DateTime.MinValue;
            // Unlike the other builders, the end starts at the current moment. An instance not
            // listed below therefore covers every date up to now.
            DateTime endDate = currentDateTime;

            switch (filter.Instance)
            {
                case DateInstance.Current:
                    // Current year runs from January 1 at midnight to 2 ms before January 1 of the
                    // next year, which is December 31 at 23:59:59.998.
                    startDate = new DateTime(year, 1, 1, 0, 0, 0, 0);
                    endDate = startDate.AddYears(1).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.Previous:
                    // year is decremented before use, so Previous covers the whole prior calendar
                    // year.
                    year--;
                    startDate = new DateTime(year, 1, 1, 0, 0, 0, 0);
                    endDate = startDate.AddYears(1).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.Succeeding:
                    // year is incremented first, so Succeeding covers the whole next calendar
                    // year.
                    year++;
                    startDate = new DateTime(year, 1, 1, 0, 0, 0);
                    endDate = startDate.AddYears(1).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.TillNow:
                    startDate = new DateTime(year, 1, 1, 0, 0, 0, 0);
                    // TillNow ends 2 ms before the midnight after the current day, so the whole
                    // current day is included, not only the time up to now.
                    endDate = new DateTime(year, currentDateTime.Month, currentDateTime.Day).AddDays(1).Date.AddMilliseconds(-2);
                    break;
                case DateInstance.Last:
                    // year is changed in place, and the end is measured from the new start. In
                    // year Y with Range 2, this runs from January 1 of Y - 2 to 2 ms before
                    // January 1 of Y.
                    year -= filter.Range;
                    startDate = new DateTime(year, 1, 1, 0, 0, 0);
                    endDate = startDate.AddYears(filter.Range).AddMilliseconds(-2);
                    break;
                case DateInstance.Next:
                    // Next Range years starts at January 1 of the following year. In year Y with
                    // Range 2, it ends 2 ms before January 1 of Y + 3.
                    startDate = new DateTime(year, 1, 1, 0, 0, 0).AddYears(1);
                    endDate = startDate.AddYears(filter.Range).AddMilliseconds(-2);
                    break;
            }

            filterExpression = GenerateExpression(filterExpression, filter.UniqueColumnName, startDate.ToString("o", CultureInfo.CurrentCulture), endDate.ToString("o", CultureInfo.CurrentCulture));
            return filterExpression;
        }

        /// <summary>
        /// Filters the relative date by hour.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="type">The type.</param>
        /// <returns>Return the filter relative date by hour.</returns>
        public static DateRange FilterRelativeDateByHour(RelativeDateFilter filter, ConnectionProviderType type)
        {
            // A null filter, or one whose unit is not Hour, gives null instead of a range, so the
            // caller gets no bounds.
            if (filter == null || filter.RelativeDateFormatType != RelativeDateFormat.Hour)
            {
                return null;
            }

            DateTime currentDateTime;

            if (filter.UseAnchorDate && !string.IsNullOrEmpty(filter.AnchorDate))
            {
                currentDateTime = DateTime.Parse(filter.AnchorDate, CultureInfo.InvariantCulture);
            }
            else
            {
                // This method is static and reads no BaseDateTime. Without an anchor it always
                // counts from the clock.
                currentDateTime = DateTime.Now;
            }

            // Any instance not listed below keeps these extremes, which are then written out as
            // text like any other bound.
            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;

            // SSAS uses the pattern without milliseconds, and every other provider the one with
            // them. For SSAS, an end trimmed to 10:59:59.999 prints as 10:59:59.
            var format = type == ConnectionProviderType.Ssas ? SsasDateFormat : DateFormat;

            switch (filter.Instance)
            {
                case DateInstance.Current:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, 0, 0, 0);
                    // Current hour passes the next hour's start to the trim helper. At 10:20 the
                    // end is 10:59:59.998 for SQL Server, 11:00:00.000 for SQLite and 10:59:59.999
                    // for any other provider.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddHours(1), type);
                    break;
                case DateInstance.Previous:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, 0, 0, 0).AddHours(-1);
                    // Previous hour gives the full hour before the current one, with its end
                    // trimmed the same way.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddHours(1), type);
                    break;
                case DateInstance.Succeeding:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, 0, 0, 0).AddHours(1);
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddHours(1), type);
                    break;
                case DateInstance.TillNow:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, 0, 0, 0);
                    // TillNow ends at the exact current moment and skips the provider trim.
                    endDate = currentDateTime;
                    break;
                case DateInstance.Next:
                    // As in the query builder, Next starts at the next hour. At 10:20 with Range 2,
                    // the boundary passed in is 13:00.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, 0, 0).AddHours(1);
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddHours(filter.Range), type);
                    break;
                case DateInstance.Last:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, 0, 0).AddHours(-filter.Range);
                    // Last Range hours at 10:20 with Range 3 starts at 07:00. The boundary given
                    // to the trim helper is 10:00.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddHours(filter.Range), type);
                    break;
                case DateInstance.Past:
                    // Past counts back from the moment itself, not from the hour start. At
                    // 10:20:30.500 with Range 2, the start is 08:20:30.500 and the end is the
                    // current moment, trimmed. Rebuilding the value from its parts keeps only
                    // whole milliseconds.
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, currentDateTime.Minute, currentDateTime.Second, currentDateTime.Millisecond).AddHours(-filter.Range);
                    endDate = UpdateEndDateBasedOnConnType(currentDateTime, type);
                    break;
                case DateInstance.Upcoming:
                    // Upcoming starts at the current moment, untrimmed, and ends Range hours later
                    // with the trim. At 10:20 with Range 2 the boundary is 12:20.
                    startDate = currentDateTime;
                    endDate = UpdateEndDateBasedOnConnType(new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, currentDateTime.Hour, currentDateTime.Minute, currentDateTime.Second, currentDateTime.Millisecond).AddHours(filter.Range), type);
                    break;
            }

            // The custom format is applied with the invariant culture, so each ':' stays a colon.
            return new DateRange() { StartDate = startDate.ToString(format, CultureInfo.InvariantCulture), EndDate = endDate.ToString(format, CultureInfo.InvariantCulture) };
        }

        /// <summary>
        /// Filters the relative date by day.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="type">The type.</param>
        /// <returns>Return the filtered relative date by day.</returns>
        public DateRange FilterRelativeDateByDay(RelativeDateFilter filter, ConnectionProviderType type)
        {
            // A null filter, or one of another unit, gives null rather than a range.
            if (filter == null || filter.RelativeDateFormatType != RelativeDateFormat.Day)
            {
                return null;
            }

            DateTime currentDateTime;

            if (filter.UseAnchorDate && !string.IsNullOrEmpty(filter.AnchorDate))
            {
                currentDateTime = DateTime.Parse(filter.AnchorDate, CultureInfo.InvariantCulture);
            }
            else
            {
                // BaseDateTime replaces the clock whenever it holds a value other than MinValue.
                // MinValue is also the default of an unset property, so an unset instance falls
                // back to DateTime.Now.
                currentDateTime = BaseDateTime == DateTime.MinValue ? DateTime.Now : BaseDateTime;
            }

            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;

            var format = type == ConnectionProviderType.Ssas ? SsasDateFormat : DateFormat;

            // TillNow is not listed for days, so it keeps the MinValue and MaxValue bounds.
            switch (filter.Instance)
            {
                case DateInstance.Current:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0, 0);
                    // Current day passes the next midnight to the trim helper. With SQL Server the
                    // end is 23:59:59.998 of the same day, and with SQLite it is the next midnight
                    // itself.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddDays(1).Date, type);
                    break;
                case DateInstance.Previous:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0, 0).AddDays(-1);
                    // Previous day covers yesterday from midnight to the trimmed midnight of
                    // today.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddDays(1).Date, type);
                    break;
                case DateInstance.Succeeding:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0, 0).AddDays(1);
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddDays(1).Date, type);
                    break;
                case DateInstance.Last:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0).AddDays(-filter.Range);
                    // Last Range days uses today's midnight as its boundary. On day 10 with Range
                    // 3 it starts at day 7 00:00 and ends just before day 10 00:00, per provider.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddDays(filter.Range).Date, type);
                    break;
                case DateInstance.Next:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0).AddDays(1);
                    // Next Range days starts tomorrow. On day 10 with Range 3 the boundary is day
                    // 14 00:00 before the trim.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddDays(filter.Range).Date, type);
                    break;
                case DateInstance.Past:
                    // Past keeps the time of day. At day 10 14:00 with Range 3, the start is day 7
                    // 14:00 and the end is the current moment, trimmed.
                    startDate = currentDateTime.AddDays(-filter.Range);
                    endDate = UpdateEndDateBasedOnConnType(currentDateTime, type);
                    break;
                case DateInstance.Upcoming:
                    // Upcoming runs from the current moment to Range days later, and only the end
                    // is trimmed.
                    startDate = currentDateTime;
                    endDate = UpdateEndDateBasedOnConnType(currentDateTime.AddDays(filter.Range), type);
                    break;
            }

            return new DateRange() { StartDate = startDate.ToString(format, CultureInfo.InvariantCulture), EndDate = endDate.ToString(format, CultureInfo.InvariantCulture) };
        }

        /// <summary>
        /// Filters the relative date by month.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="type">The type.</param>
        /// <returns>Returns the filtered relative date by month.</returns>
        public DateRange FilterRelativeDateByMonth(RelativeDateFilter filter, ConnectionProviderType type)
        {
            if (filter == null || filter.RelativeDateFormatType != RelativeDateFormat.Month)
            {
                return null;
            }

            DateTime currentDateTime;

            if (filter.UseAnchorDate && !string.IsNullOrEmpty(filter.AnchorDate))
            {
                currentDateTime = DateTime.Parse(filter.AnchorDate, CultureInfo.InvariantCulture);
            }
            else
            {
                currentDateTime = BaseDateTime == DateTime.MinValue ? DateTime.Now : BaseDateTime;
            }

            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;

            var format = type == ConnectionProviderType.Ssas ? SsasDateFormat : DateFormat;

            switch (filter.Instance)
            {
                case DateInstance.Current:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, 1, 0, 0, 0, 0);
                    // Current month uses day 1 of the next month as its boundary, so the provider
                    // trim decides the last moment of the current month.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddMonths(1).Date, type);
                    break;
                case DateInstance.Previous:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, 1, 0, 0, 0, 0).AddMonths(-1);
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddMonths(1).Date, type);
                    break;
                case DateInstance.Succeeding:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, 1, 0, 0, 0, 0).AddMonths(1);
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddMonths(1).Date, type);
                    break;
                case DateInstance.TillNow:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, 1, 0, 0, 0, 0);
                    // TillNow ends at the exact current moment, without the provider trim.
                    endDate = currentDateTime;
                    break;
                case DateInstance.Last:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, 1, 0, 0, 0, 0).AddMonths(-filter.Range);
                    // Here Last ends at the start of the current month minus the provider trim.
                    // With the current month being 5 and Range 2, it covers months 3 and 4.
                    endDate = UpdateEndDateBasedOnConnType(new DateTime(currentDateTime.Year, currentDateTime.Month, 1, 0, 0, 0, 0).Date, type);
                    break;
                case DateInstance.Next:
                    startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, 1, 0, 0, 0, 0).AddMonths(1);
                    // Next Range months starts at day 1 of the following month. With the current
                    // month being 5 and Range 2, the boundary is day 1 of month 8.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddMonths(filter.Range).Date, type);
                    break;
                case DateInstance.Past:
                    // AddMonths clamps the day to the shorter month's last day. On day 31 of month
                    // 3 with Range 1, the start is the last day of month 2, at the same time of
                    // day.
                    startDate = currentDateTime.AddMonths(-filter.Range);
                    endDate = UpdateEndDateBasedOnConnType(currentDateTime, type);
                    break;
                case DateInstance.Upcoming:
                    startDate = currentDateTime;
                    // Upcoming runs from the current moment to Range months later, with the same
                    // day clamping.
                    endDate = UpdateEndDateBasedOnConnType(currentDateTime.AddMonths(filter.Range), type);
                    break;
            }

            return new DateRange() { StartDate = startDate.ToString(format, CultureInfo.InvariantCulture), EndDate = endDate.ToString(format, CultureInfo.InvariantCulture) };
        }

        /// <summary>
        /// Filters the relative date by quarter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="type">The type.</param>
        /// <returns>Returns the filtered relative date by quarter.</returns>
        public DateRange FilterRelativeDateByQuarter(RelativeDateFilter filter, ConnectionProviderType type)
        {
            if (filter == null || filter.RelativeDateFormatType != RelativeDateFormat.Quarter)
            {
                return null;
            }

            DateTime currentDateTime;

            if (filter.UseAnchorDate && !string.IsNullOrEmpty(filter.AnchorDate))
            {
                currentDateTime = DateTime.Parse(filter.AnchorDate, CultureInfo.InvariantCulture);
            }
            else
            {
                currentDateTime = BaseDateTime == DateTime.MinValue ? DateTime.Now : BaseDateTime;
            }

            int currentQuarter = (currentDateTime.Month - 1) / 3 + 1;

            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;

            var format = type == ConnectionProviderType.Ssas ? SsasDateFormat : DateFormat;

            switch (filter.Instance)
            {
                case DateInstance.Current:
                    startDate = new DateTime(currentDateTime.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0, 0);
                    // Current quarter uses the first day of the next quarter as its boundary. In
                    // quarter 2 that is day 1 of month 7, before the provider trim.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddMonths(3).Date, type);
                    break;
                case DateInstance.Previous:
                    startDate = new DateTime(currentDateTime.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0, 0).AddMonths(-3);
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddMonths(3).Date, type);
                    break;
                case DateInstance.Succeeding:
                    startDate = new DateTime(currentDateTime.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0, 0).AddMonths(3);
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddMonths(3).Date, type);
                    break;
                case DateInstance.TillNow:
                    // TillNow sets its end directly, so no provider trim is applied to it.
                    startDate = new DateTime(currentDateTime.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0, 0);
                    endDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 23, 59, 59, 99);
                    break;
                case DateInstance.Next:
                    startDate = new DateTime(currentDateTime.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0).AddMonths(3);
                    // Next Range quarters starts at the following quarter. In quarter 2 with Range
                    // 2, it covers months 7 to 12.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddMonths(3 * filter.Range).Date, type);
                    break;
                case DateInstance.Last:
                    startDate = new DateTime(currentDateTime.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0).AddMonths(-(3 * filter.Range));
                    // Last Range quarters ends at the trimmed start of the current quarter.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddMonths(3 * filter.Range).Date, type);
                    break;
                case DateInstance.Past:
                    // Past goes back three months per quarter from the moment itself, so Range 2
                    // means 6 months, with AddMonths day clamping.
                    startDate = currentDateTime.AddMonths(-(3 * filter.Range));
                    endDate = UpdateEndDateBasedOnConnType(currentDateTime, type);
                    break;
                case DateInstance.Upcoming:
                    startDate = currentDateTime;
                    // Upcoming runs 3 * Range months ahead of the current moment, and only the end
                    // is trimmed.
                    endDate = UpdateEndDateBasedOnConnType(currentDateTime.AddMonths(3 * filter.Range), type);
                    break;
            }

            return new DateRange() { StartDate = startDate.ToString(format, CultureInfo.InvariantCulture), EndDate = endDate.ToString(format, CultureInfo.InvariantCulture) };
        }

        /// <summary>
        /// Filters the relative date by week.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="type">The type.</param>
        /// <returns>Returns the filtered relative date by week.</returns>
        public DateRange FilterRelativeDateByWeek(RelativeDateFilter filter, ConnectionProviderType type)
        {
            if (filter == null || filter.RelativeDateFormatType != RelativeDateFormat.Week)
            {
                return null;
            }

            DateTime currentDateTime;

            if (filter.UseAnchorDate && !string.IsNullOrEmpty(filter.AnchorDate))
            {
                currentDateTime = DateTime.Parse(filter.AnchorDate, CultureInfo.InvariantCulture);
            }
            else
            {
                currentDateTime = BaseDateTime == DateTime.MinValue ? DateTime.Now : BaseDateTime;
            }

            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;

            var format = type == ConnectionProviderType.Ssas ? SsasDateFormat : DateFormat;

            // With no current format info the switch is skipped, and the range stays MinValue to
            // MaxValue. The query builder instead adds no condition.
            if (DateTimeFormatInfo.CurrentInfo != null)
            {
                // This is the same offset as in the query builder. With a Sunday start on a
                // Saturday it is -6.
                int curDay = -((((int)currentDateTime.DayOfWeek - (int)DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek) + 7) % 7);

                switch (filter.Instance)
                {
                    case DateInstance.Current:
                        // The base is rebuilt at midnight from its date, so a time of day in the
                        // clock or in BaseDateTime does not shift the week start.
                        startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0).AddDays(curDay);
                        // Current week uses the next week's start as its boundary, which is then
                        // trimmed per provider.
                        endDate = UpdateEndDateBasedOnConnType(startDate.AddDays(7), type);
                        break;
                    case DateInstance.Previous:
                        startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0).AddDays(curDay).AddDays(-7);
                        endDate = UpdateEndDateBasedOnConnType(startDate.AddDays(7), type);
                        break;
                    case DateInstance.Succeeding:
                        startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0).AddDays(curDay).AddDays(7);
                        endDate = UpdateEndDateBasedOnConnType(startDate.AddDays(7), type);
                        break;
                    case DateInstance.TillNow:
                        startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0).AddDays(curDay);
                        // TillNow adds the days since the week start and the current time of day to
                        // the week start, with no provider trim.
                        endDate = startDate.AddDays(-curDay).AddHours(currentDateTime.Hour).AddMinutes(currentDateTime.Minute).AddSeconds(currentDateTime.Second).AddMilliseconds(currentDateTime.Millisecond);
                        break;
                    case DateInstance.Next:
                        int diff = filter.Range * 7;
                        startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0).AddDays(curDay).AddDays(7);
                        // Next Range weeks starts at the following week. With Range 2, the
                        // boundary is 21 days after the current week start.
                        endDate = UpdateEndDateBasedOnConnType(startDate.AddDays(diff), type);
                        break;
                    case DateInstance.Last:
                        diff = filter.Range * 7;
                        startDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, 0, 0, 0).AddDays(curDay).AddDays(-diff);
                        // Last Range weeks ends at the trimmed start of the current week.
                        endDate = UpdateEndDateBasedOnConnType(startDate.AddDays(diff), type);
                        break;
                    case DateInstance.Past:
                        int past = filter.Range * 7;
                        // Past goes back Range * 7 days from the moment itself and keeps its time
                        // of day.
                        startDate = currentDateTime.AddDays(-past);
                        endDate = UpdateEndDateBasedOnConnType(currentDateTime, type);
                        break;
                    case DateInstance.Upcoming:
                        int up = filter.Range * 7;
                        startDate = currentDateTime;
                        // Upcoming runs Range * 7 days ahead of the current moment, and only the
                        // end is trimmed.
                        endDate = UpdateEndDateBasedOnConnType(startDate.AddDays(up), type);
                        break;
                }
            }

            return new DateRange() { StartDate = startDate.ToString(format, CultureInfo.InvariantCulture), EndDate = endDate.ToString(format, CultureInfo.InvariantCulture) };
        }

        /// <summary>
        /// Filters the relative date by year.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="type">The type.</param>
        /// <returns>Returns the filtered relative date by year.</returns>
        public DateRange FilterRelativeDateByYear(RelativeDateFilter filter, ConnectionProviderType type)
        {
            if (filter == null || filter.RelativeDateFormatType != RelativeDateFormat.Year)
            {
                return null;
            }

            DateTime currentDateTime;

            if (filter.UseAnchorDate && !string.IsNullOrEmpty(filter.AnchorDate))
            {
                currentDateTime = DateTime.Parse(filter.AnchorDate, CultureInfo.InvariantCulture);
            }
            else
            {
                currentDateTime = BaseDateTime == DateTime.MinValue ? DateTime.Now : BaseDateTime;
            }

            int year = currentDateTime.Year;

            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;

            var format = type == ConnectionProviderType.Ssas ? SsasDateFormat : DateFormat;

            switch (filter.Instance)
            {
                case DateInstance.Current:
                    startDate = new DateTime(year, 1, 1, 0, 0, 0, 0);
                    // Current year uses January 1 of the next year as its boundary, which the
                    // provider trim turns into the last moment of December 31.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddYears(1).Date, type);
                    break;
                case DateInstance.Previous:
                    year--;
                    startDate = new DateTime(year, 1, 1, 0, 0, 0, 0);
                    // Previous year covers the whole prior calendar year, with the trim applied to
                    // January 1 of the current year.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddYears(1).Date, type);
                    break;
                case DateInstance.Succeeding:
                    year++;
                    startDate = new DateTime(year, 1, 1, 0, 0, 0);
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddYears(1).Date, type);
                    break;
                case DateInstance.TillNow:
                    startDate = new DateTime(year, 1, 1, 0, 0, 0, 0);
                    // TillNow uses the midnight after the current day as its boundary, so the
                    // whole current day is included once trimmed.
                    endDate = UpdateEndDateBasedOnConnType(new DateTime(year, currentDateTime.Month, currentDateTime.Day).AddDays(1).Date, type);
                    break;
                case DateInstance.Last:
                    year -= filter.Range;
                    startDate = new DateTime(year, 1, 1, 0, 0, 0);
                    // Last Range years ends at the trimmed January 1 of the current year. In year
                    // Y with Range 2, it starts at January 1 of Y - 2.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddYears(filter.Range), type);
                    break;
                case DateInstance.Next:
                    startDate = new DateTime(year, 1, 1, 0, 0, 0).AddYears(1);
                    // Next Range years starts at January 1 of the following year. With Range 2 in
                    // year Y, the boundary is January 1 of Y + 3.
                    endDate = UpdateEndDateBasedOnConnType(startDate.AddYears(filter.Range), type);
                    break;
                case DateInstance.Past:
                    // Past keeps the month, day and time. From day 29 of month 2 with Range 1,
                    // AddYears lands on day 28 of month 2 in the prior year.
                    startDate = currentDateTime.AddYears(-filter.Range);
                    endDate = UpdateEndDateBasedOnConnType(currentDateTime, type);
                    break;
                case DateInstance.Upcoming:
                    startDate = currentDateTime;
                    // Upcoming runs Range years ahead of the current moment, and only the end is
                    // trimmed.
                    endDate = UpdateEndDateBasedOnConnType(currentDateTime.AddYears(filter.Range), type);
                    break;
            }

            return new DateRange() { StartDate = startDate.ToString(format, CultureInfo.InvariantCulture), EndDate = endDate.ToString(format, CultureInfo.InvariantCulture) };
        }

        /// <summary>
        /// Gets the relative filter range.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="type">The type.</param>
        /// <returns>Returns the relative filter range.</returns>
        public DateRange GetRelativeFilterRange(RelativeDateFilter filter, ConnectionProviderType type)
        {
            // Stays null for a unit not listed below, and that null is what the caller receives.
            DateRange dateRange = null;
            // The filter is read before any null check, so a null filter throws here.
            switch (filter.RelativeDateFormatType)
            {
                case RelativeDateFormat.Year:
                    dateRange = this.FilterRelativeDateByYear(filter, type);
                    break;
                case RelativeDateFormat.Quarter:
                    dateRange = this.FilterRelativeDateByQuarter(filter, type);
                    break;
                case RelativeDateFormat.Month:
                    dateRange = this.FilterRelativeDateByMonth(filter, type);
                    break;
                case RelativeDateFormat.Week:
                    dateRange = this.FilterRelativeDateByWeek(filter, type);
                    break;
                case RelativeDateFormat.Day:
                    dateRange = this.FilterRelativeDateByDay(filter, type);
                    break;
                case RelativeDateFormat.Hour:
                    // The hour method is static, so it takes no BaseDateTime from this instance
                    // and counts from the anchor or the clock.
                    dateRange = FilterRelativeDateByHour(filter, type);
                    break;
            }

            return dateRange;
        }

        /// <summary>
        /// Generates query expression
        /// </summary>
        /// <param name="expression">Existing filter expression</param>
        /// <param name="column">Column to filter</param>
        /// <param name="start">given start range value</param>
        /// <param name="end">given end range value</param>
        /// <returns>Returns the existing expression joined by AND with the range of the column</returns>
        private static string GenerateExpression(string expression, string column, string start, string end)
        {
            // The column goes in brackets, with ']' and '\' escaped as DataColumn expressions
            // require; the dates go between '#', which the expression parser reads with the
            // invariant culture.
            string escapedColumn = column.Replace("\\", "\\\\").Replace("]", "\\]");
            // Both bounds are inclusive. For a column named a]b, the text is [a\]b] >= #start# AND
            // [a\]b] <= #end#. A null column name fails at the Replace above.
            string rangeExpression = "[" + escapedColumn + "] >= #" + start + "# AND [" + escapedColumn + "] <= #" + end + "#";

            // An empty or null existing expression is replaced rather than prefixed, so no leading
            // AND appears. Otherwise the new range is appended after " AND ", and no parentheses
            // are added.
            return string.IsNullOrEmpty(expression) ? rangeExpression : expression + " AND " + rangeExpression;
        }

        /// <summary>
        /// Updates the end date based on connType
        /// </summary>
        /// <param name="date">The end date</param>
        /// <param name="type">The connection type</param>
        /// <returns>Returns the end date</returns>
        private static DateTime UpdateEndDateBasedOnConnType(DateTime date, ConnectionProviderType type)
        {
            // SQL Server ends 2 ms before the boundary, at .998. Its datetime type stores time in
            // steps of about 3 ms: .998 rounds down to .997, whereas .999 would round up to the
            // boundary itself.
            if (type == ConnectionProviderType.SqlServer)
            {
                return date.AddMilliseconds(-2);
            }
            else if (type == ConnectionProviderType.SQLite)
            {
                // For SQLite the boundary is kept as is, so the end equals the start of the next
                // period.
                return date;
            }

            // Every other provider, SSAS included, ends 1 ms before the boundary. The next
            // midnight becomes 23:59:59.999, which the SSAS pattern prints as 23:59:59.
            return date.AddMilliseconds(-1);
        }
    }
}
