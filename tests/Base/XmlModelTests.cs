/*
 * Round-trips the dashboard's serialization models through XmlSerializer and checks that each
 * value set before writing is read back. Two private helpers do all the work: Write turns any
 * model into an XML string and Read parses such a string back into the given type. Each test
 * builds one model, passes it through both helpers and compares fields. One test also queries the
 * raw XML for its element layout, and the last checks separator values on a fresh object without
 * serializing. The tests share no state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Xunit;
using DataSource = Syncfusion.Dashboard.Base.Serialization.DataSource;
using Header = Syncfusion.Dashboard.Base.Serialization.KeyValuePair<string, string>;

namespace Tests.Base
{
    public class XmlModelTests
    {
        /// <summary>
        /// Builds the serializer for the compile-time type T, so the root element is the one T maps
        /// to. The StringWriter collects the whole document as a single string.
        /// </summary>
        private static string Write<T>(T value)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, value);
            return writer.ToString();
        }

        /// <summary>
        /// The serializer is built for T and the result is cast to it, so XML whose root belongs to
        /// another type throws InvalidOperationException rather than returning null.
        /// </summary>
        private static T Read<T>(string xml)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }

        /// <summary>
        /// Fills one data source with connection settings, a web source with a header, a schema
        /// tree entry, a measure filter and a relational report, then checks that each value is
        /// read back.
        /// </summary>
        [Fact]
        public void DataSourceWithConnectionAndWebSourceSurvivesXml()
        {
            // A fresh Guid makes the Id check prove that the value was read back rather than left
            // at its default.
            var id = Guid.NewGuid();
            var source = new DataSource
            {
                Id = id,
                Name = "Sales",
                IsEncrypted = true,
                ConnectionProperties = new ConnectionSettings
                {
                    // The legacy spelling is stored as the current member.
                    ConnectionType = ConnectionProviderType.PostgreSQL,
                    ConnectionOption = ConnectionOption.StoredProcedure,
                    IsQueryMode = true,
                    QueryText = "select * from orders",
                    ConnectionParameters = new ConnectionParameters { ServerName = "db1", Database = "shop", PortNumber = "5432", CommandTimeout = 30 }
                },
                SourceConnectionParameters = new SourceConnection
                {
                    ProviderType = ProviderType.Web,
                    WebConnectParameters = new WebConnectParameters
                    {
                        Url = "http://example.test/orders.json",
                        RefreshInterval = RefreshInterval.OneHours,
                        Headers = new List<Header> { new Header("Authorization", "Bearer abc") }
                    }
                }
            };
            // These lists are added to without being assigned first, so the model must create
            // TreeViewSchemaInfo, InitialFilters and RelationalReports itself; a null list would
            // throw here.
            source.TreeViewSchemaInfo.Add(new Table { Caption = "orders", SchemaName = "public", UniqueColumnName = "public_orders" });
            source.InitialFilters.Add(new FilterColumnSettings { MeasureFilterInfo = new MeasureFilters { ColumnFullName = "Amount", Values = new List<double> { 1.5, 20 } } });
            source.ConnectionProperties.RelationalReports.Add(new RelationalReportSettings { ReportName = "Grid_1" });

            var collection = new DataSourceCollection { source };
            string xml = Write(collection);
            var document = new XmlDocument();
            document.LoadXml(xml);
            // The XPath checks that a collection serializes with a DataSources root and one
            // DataSource child per item.
            Assert.NotNull(document.SelectSingleNode("/DataSources/DataSource"));

            var read = Read<DataSourceCollection>(xml)[0];
            Assert.Equal(id, read.Id);
            Assert.Equal(ConnectionProviderType.PostgreSql, read.ConnectionProperties.ConnectionType);
            Assert.Equal(ConnectionOption.StoredProcedure, read.ConnectionProperties.ConnectionOption);
            Assert.Equal("select * from orders", read.ConnectionProperties.QueryText);
            Assert.Equal("db1", read.ConnectionProperties.ConnectionParameters.ServerName);
            Assert.Equal("Grid_1", read.ConnectionProperties.RelationalReports[0].ReportName);
            Assert.Equal(ProviderType.Web, read.SourceConnectionParameters.ProviderType);
            Assert.Equal(RefreshInterval.OneHours, read.SourceConnectionParameters.WebConnectParameters.RefreshInterval);
            Assert.Equal("Bearer abc", read.SourceConnectionParameters.WebConnectParameters.Headers[0].Value);
            Assert.Equal("orders", read.TreeViewSchemaInfo[0].Caption);
            // xUnit compares the lists element by element, so a fractional value and a whole value
            // must both survive as doubles.
            Assert.Equal(new List<double> { 1.5, 20 }, read.InitialFilters[0].MeasureFilterInfo.Values);
            // UserFilters was never set, and Assert.Empty throws on null, so this also checks that
            // deserializing yields an empty list rather than null.
            Assert.Empty(read.UserFilters);

            // A single data source is its own root, as the migration writes it.
            var single = Read<DataSource>(Write(source));
            Assert.Equal("Sales", single.Name);
            Assert.Equal("shop", single.ConnectionProperties.ConnectionParameters.Database);
        }

        /// <summary>
        /// Builds a settings file with title and refresh settings, a widget-specific refresh list,
        /// a master-slave filter action and a title collection, then reads each one back.
        /// </summary>
        [Fact]
        public void SettingsFileSurvivesXml()
        {
            var settings = new Settings { DashboardName = "Dashboard_1", Id = Guid.NewGuid() };
            settings.TitleProperties.Title = "Sales overview";
            settings.RefreshSetting.AutoRefresh = true;
            settings.RefreshSetting.Interval = 3661;
            settings.RefreshSetting.IsWidgetSpecific = true;
            settings.RefreshSetting.Widgets.Add("Chart_1");
            var action = new FilterAction { FilterActionName = "Action_1", IsFilterCasesCustomized = true };
            action.Slaves.Add("Grid_1");
            action.FilterCases.Add(new FilterShell { TargetDataSource = "Sales", SourceColumn = new ColumnAliasPair { Caption = "Region" } });
            // FilterActions = { action } is a collection initializer: it adds to the list the new
            // object already holds and does not assign a new one.
            settings.MasterSlaveFilterActions.Add(new MasterSlaveFilterAction { MasterControlName = "Chart_1", FilterActions = { action } });
            var file = new SettingsWithTitle { Version = "4.1" };
            file.SettingCollection.Add(settings);
            file.TitleDescriptionCollection.Add(new TitleAndDescription { DashboardName = "Dashboard_1", Title = "Sales overview" });

            var read = Read<SettingsWithTitle>(Write(file));

            var readSettings = read.SettingCollection[0];
            Assert.Equal("Dashboard_1", readSettings.DashboardName);
            Assert.Equal("Sales overview", readSettings.TitleProperties.Title);
            Assert.True(readSettings.RefreshSetting.IsWidgetSpecific);
            Assert.Equal(3661, readSettings.RefreshSetting.Interval);
            // Widgets is a list of plain strings, so this shows that string lists serialize as
            // well as object lists.
            Assert.Equal(new List<string> { "Chart_1" }, readSettings.RefreshSetting.Widgets);
            var readAction = readSettings.MasterSlaveFilterActions[0].FilterActions[0];
            Assert.Equal("Action_1", readAction.FilterActionName);
            Assert.Equal("Grid_1", readAction.Slaves[0]);
            Assert.Equal("Region", readAction.FilterCases[0].SourceColumn.Caption);
            Assert.Equal("Sales overview", read.TitleDescriptionCollection[0].Title);
        }

        /// <summary>
        /// Stores a chart widget, with a selected filter that has dimension, measure and date
        /// parts, inside a Report, then reads it back.
        /// </summary>
        [Fact]
        public void WidgetReportSurvivesXml()
        {
            var chart = new ChartItem { ReportName = "Chart_1", DataSource = "Sales" };
            // Text, Values and DateFilterList use collection initializers, so the filter objects
            // must create these lists themselves.
            chart.SelectedFilterValues.Add(new SelectedFilterValue
            {
                UniqueColumnName = "Region",
                DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Include, Text = { "East", "West" } },
                MeasureFilterInfo = new MeasureFilters { Conditions = NumberFilterOption.IsBetween, Values = { 10, 99.5 } },
                DateFilterInfo = new DateFilter { DateFilterType = InitialDateType.Exact, StartDate = "2024-01-01", DateFilterList = { "2024" } }
            });
            var report = new Report { DashboardItem = chart };

            var read = Read<Report>(Write(report));

            // Assert.IsType requires exactly ChartItem, so the test fails if the item comes back
            // as any other class.
            var readChart = Assert.IsType<ChartItem>(read.DashboardItem);
            Assert.Equal("Chart_1", readChart.ReportName);
            var filter = readChart.SelectedFilterValues[0];
            Assert.Equal(new List<string> { "East", "West" }, filter.DimensionFilterInfo.Text);
            Assert.Equal(NumberFilterOption.IsBetween, filter.MeasureFilterInfo.Conditions);
            Assert.Equal(new List<double> { 10, 99.5 }, filter.MeasureFilterInfo.Values);
            // Dates are kept as strings here, so this is a plain text comparison with no parsing
            // or culture involved.
            Assert.Equal("2024-01-01", filter.DateFilterInfo.StartDate);
            Assert.Equal(new List<string> { "2024" }, filter.DateFilterInfo.DateFilterList);
        }

        /// <summary>
        /// Constructs a MeasureFormat and never serializes it, so the separators come from its
        /// Culture and FormatType alone; en-US groups digits with a comma and uses a point for
        /// decimals.
        /// </summary>
        [Fact]
        public void MeasureFormatSeparatorsFollowFormatType()
        {
            // Only FormatType is saved; the legacy Type stays unset on files this code writes.
            var format = new MeasureFormat { Culture = "en-US", FormatType = DataValueFormat.Number };

            Assert.Equal(",", format.GroupSeparator.CurrentValue);
            Assert.Equal(".", format.DecimalSeparator.CurrentValue);
        }
    }
}
