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
        [Theory]
        [InlineData(RelativeDateFormat.Month, DateInstance.Last, 2, ConnectionProviderType.SqlServer, "2024-03-01 00:00:00.000", "2024-04-30 23:59:59.998")]
        [InlineData(RelativeDateFormat.Quarter, DateInstance.Current, 0, ConnectionProviderType.Oracle, "2024-04-01 00:00:00.000", "2024-06-30 23:59:59.999")]
        [InlineData(RelativeDateFormat.Year, DateInstance.Next, 1, ConnectionProviderType.Ssas, "2025-01-01 00:00:00", "2025-12-31 23:59:59")]
        [InlineData(RelativeDateFormat.Week, DateInstance.Current, 0, ConnectionProviderType.Oracle, "2024-05-12 00:00:00.000", "2024-05-18 23:59:59.999")]
        [InlineData(RelativeDateFormat.Day, DateInstance.Past, 3, ConnectionProviderType.Oracle, "2024-05-12 10:20:00.000", "2024-05-15 10:19:59.999")]
        public void RangeOfAPeriodAgainstAFixedDate(RelativeDateFormat format, DateInstance instance, int range, ConnectionProviderType provider, string start, string end)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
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
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DataTableFilterKeepsOnlyRowsInRange()
        {
            var table = new DataTable();
            table.Columns.Add("Id", typeof(int));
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

            var result = RelativeDateFiltration.FilterRelativeDate(table, filters, RelativeDateFormat.Day);

            Assert.Equal(new[] { 2, 3 }, result.Rows.Cast<DataRow>().Select(row => (int)row["Id"]).ToArray());
        }

        [Fact]
        public void DataTableWeekFilterCoversTheNextAndLastWeeksOfTheRange()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var table = new DataTable();
                table.Columns.Add("Id", typeof(int));
                table.Columns.Add("OrderDate", typeof(DateTime));
                table.Columns.Add("ShipDate", typeof(DateTime));
                table.Rows.Add(1, new DateTime(2024, 5, 20), new DateTime(2024, 4, 29));
                table.Rows.Add(2, new DateTime(2024, 5, 31), new DateTime(2024, 5, 6));
                table.Rows.Add(3, new DateTime(2024, 6, 3), new DateTime(2024, 4, 29));
                // The anchor's week starts on Sunday 12 May: the next two weeks are 19 May to 1 June, the last two 28 April to 11 May.
                var filters = new List<RelativeDateFilter>
                {
                    new RelativeDateFilter { RelativeDateFormatType = RelativeDateFormat.Week, Instance = DateInstance.Next, Range = 2, UseAnchorDate = true, AnchorDate = "2024-05-15", UniqueColumnName = "OrderDate" },
                    new RelativeDateFilter { RelativeDateFormatType = RelativeDateFormat.Week, Instance = DateInstance.Last, Range = 2, UseAnchorDate = true, AnchorDate = "2024-05-15", UniqueColumnName = "ShipDate" }
                };

                var result = RelativeDateFiltration.FilterRelativeDate(table, filters, RelativeDateFormat.Week);

                Assert.Equal(new[] { 1, 2 }, result.Rows.Cast<DataRow>().Select(row => (int)row["Id"]).ToArray());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
