/*
 * Checks relative-date periods in two ways: as the start and end strings that a filtration
 * computes for a provider from a fixed base time, and as the rows of a DataTable that survive
 * filtering against an anchor date. Each test that depends on week starts or time separators swaps
 * the thread culture and restores it in a finally block, because the culture belongs to the thread
 * and later tests on it would otherwise inherit it. The expected weeks start on Sunday, as in the
 * invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Xunit;

namespace Tests.Base
{
    public class RelativeDateTests
    {
        /// <summary>
        /// Each row is traced from Wednesday 15 May 2024 10:20. The last two months are March and
        /// April, and the current quarter is April to June. The past three days run back exactly 72
        /// hours to 12 May 10:20 and end one millisecond before the base time. The expected ends
        /// also show each provider's precision: .998 for SqlServer, .999 for Oracle and whole
        /// seconds for Ssas.
        /// </summary>
        [Theory]
        [InlineData(RelativeDateFormat.Month, DateInstance.Last, 2, ConnectionProviderType.SqlServer, "2024-03-01 00:00:00.000", "2024-04-30 23:59:59.998")]
        [InlineData(RelativeDateFormat.Quarter, DateInstance.Current, 0, ConnectionProviderType.Oracle, "2024-04-01 00:00:00.000", "2024-06-30 23:59:59.999")]
        [InlineData(RelativeDateFormat.Year, DateInstance.Next, 1, ConnectionProviderType.Ssas, "2025-01-01 00:00:00", "2025-12-31 23:59:59")]
        [InlineData(RelativeDateFormat.Week, DateInstance.Current, 0, ConnectionProviderType.Oracle, "2024-05-12 00:00:00.000", "2024-05-18 23:59:59.999")]
        [InlineData(RelativeDateFormat.Day, DateInstance.Past, 3, ConnectionProviderType.Oracle, "2024-05-12 10:20:00.000", "2024-05-15 10:19:59.999")]
        public void RangeOfAPeriodAgainstAFixedDate(RelativeDateFormat format, DateInstance instance, int range, ConnectionProviderType provider, string start, string end)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // A culture whose time separator is not a colon: the range is still written with colons.
            var dotted = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            dotted.DateTimeFormat.TimeSeparator = ".";
            Thread.CurrentThread.CurrentCulture = dotted;
            try
            {
                // Wednesday; the invariant culture starts its weeks on Sunday.
                var filtration = new RelativeDateFiltration { BaseDateTime = new DateTime(2024, 5, 15, 10, 20, 0) };
                var filter = new RelativeDateFilter { RelativeDateFormatType = format, Instance = instance, Range = range };

                var dateRange = filtration.GetRelativeFilterRange(filter, provider);

                Assert.Equal(start, dateRange.StartDate);
                Assert.Equal(end, dateRange.EndDate);
            }
            finally
            {
                // This runs even when an assertion fails, so the dotted culture does not leak into
                // later tests on this thread.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// The window is 12 May 00:00 to the end of 14 May. Row 1 fails on its order date (11 May
        /// 23:00), row 4 on its ship date (15 May 01:00) and row 5 on its order date (15 May
        /// 09:00). Only rows 2 and 3 pass both day filters.
        /// </summary>
        [Fact]
        public void DataTableFilterKeepsOnlyRowsInRange()
        {
            var table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            // The bracketed text is the column name itself, and the filter's UniqueColumnName
            // below matches it exactly.
            table.Columns.Add("[Orders].[OrderDate]", typeof(DateTime));
            table.Columns.Add("ShipDate", typeof(DateTime));
            table.Rows.Add(1, new DateTime(2024, 5, 11, 23, 0, 0), new DateTime(2024, 5, 13));
            table.Rows.Add(2, new DateTime(2024, 5, 12, 8, 0, 0), new DateTime(2024, 5, 13));
            table.Rows.Add(3, new DateTime(2024, 5, 14, 20, 0, 0), new DateTime(2024, 5, 14));
            table.Rows.Add(4, new DateTime(2024, 5, 14, 21, 0, 0), new DateTime(2024, 5, 15, 1, 0, 0));
            table.Rows.Add(5, new DateTime(2024, 5, 15, 9, 0, 0), new DateTime(2024, 5, 13));
            var filters = new List<RelativeDateFilter>
            {
                // The last 3 days before the anchor day: 12 May to 14 May.
                new RelativeDateFilter { RelativeDateFormatType = RelativeDateFormat.Day, Instance = DateInstance.Last, Range = 3, UseAnchorDate = true, AnchorDate = "2024-05-15", UniqueColumnName = "[Orders].[OrderDate]" },
                new RelativeDateFilter { RelativeDateFormatType = RelativeDateFormat.Day, Instance = DateInstance.Last, Range = 3, UseAnchorDate = true, AnchorDate = "2024-05-15", UniqueColumnName = "ShipDate" },
                // Another granularity: not applied in this pass.
                new RelativeDateFilter { RelativeDateFormatType = RelativeDateFormat.Year, Instance = DateInstance.Previous, UniqueColumnName = "ShipDate" }
            };

            // Only the Day filters are applied. Had the previous-year filter on ShipDate run, no
            // row would remain, since every ship date here falls in 2024.
            var result = RelativeDateFiltration.FilterRelativeDate(table, filters, RelativeDateFormat.Day);

            Assert.Equal(new[] { 2, 3 }, result.Rows.Cast<DataRow>().Select(row => (int)row["Id"]).ToArray());
        }

        /// <summary>
        /// Each row pairs a date inside the period with one just outside it, mostly the first
        /// instant after its end, so the end bound is checked. Month Last 2 keeps March to April
        /// and drops 10 May. Quarter Next 1 is July to September. Week TillNow stops at the end of
        /// the anchor day, 15 May, and Week Current ends with Saturday 18 May.
        /// </summary>
        [Theory]
        [InlineData(RelativeDateFormat.Month, DateInstance.Last, 2, "2024-03-10", "2024-05-10")]
        [InlineData(RelativeDateFormat.Quarter, DateInstance.Next, 1, "2024-08-10", "2024-05-10")]
        [InlineData(RelativeDateFormat.Week, DateInstance.Current, 0, "2024-05-18 20:00", "2024-05-19 00:00")]
        [InlineData(RelativeDateFormat.Week, DateInstance.TillNow, 0, "2024-05-15 20:00", "2024-05-16 00:00")]
        // The anchor's week starts on Sunday 12 May: the next two weeks run to 1 June, the last two from 28 April.
        [InlineData(RelativeDateFormat.Week, DateInstance.Next, 2, "2024-06-01 20:00", "2024-06-02 00:00")]
        [InlineData(RelativeDateFormat.Week, DateInstance.Last, 2, "2024-05-11 20:00", "2024-05-12 00:00")]
        public void DataTableFilterKeepsItsPeriodOnly(RelativeDateFormat format, DateInstance instance, int range, string inside, string outside)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // The invariant culture makes Sunday the first day of the week, which the week rows
            // depend on.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var table = new DataTable();
                table.Columns.Add("Id", typeof(int));
                table.Columns.Add("OrderDate", typeof(DateTime));
                table.Rows.Add(1, DateTime.Parse(inside, CultureInfo.InvariantCulture));
                table.Rows.Add(2, DateTime.Parse(outside, CultureInfo.InvariantCulture));
                var filters = new List<RelativeDateFilter> { new RelativeDateFilter { RelativeDateFormatType = format, Instance = instance, Range = range, UseAnchorDate = true, AnchorDate = "2024-05-15", UniqueColumnName = "OrderDate" } };

                // The format passed here is the filter's own, so the single filter is applied.
                var result = RelativeDateFiltration.FilterRelativeDate(table, filters, format);

                Assert.Equal(new[] { 1 }, result.Rows.Cast<DataRow>().Select(row => (int)row["Id"]).ToArray());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
