/*
 * Round-trips data sources and dashboard packages through the dashboard deserializer and
 * serializers and checks that nothing is lost. Load reads .syds XML into a new DashboardContainer.
 * DashboardSerializer.WrapDataSource turns a container data source back into the XML model, which
 * Write serializes so it can be loaded again. AssertSameSource compares two containers by name,
 * connection identity, table names and field ids, aliases and types. Package tests build a
 * StreamCollection with DashboardFileSerializer, flatten it to name and text pairs with Entries,
 * and open it again with OpenDashboard; further tests exercise single conversions and the
 * conditional formatting helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Connection.SQLServer.Model;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Configuration;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.JsonRepository;
using Syncfusion.Dashboard.Core.Plugin;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos;
using Syncfusion.Dashboard.Web.Serialization;
using Syncfusion.Dashboard.Web.Serialization.Helpers;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data;
using Syncfusion.Dashboard.Web.Serialization.Utility;
using Xunit;
using BaseDataSource = Syncfusion.Dashboard.Base.Serialization.DataSource;
using DataSource = Syncfusion.Dashboard.Core.DataSources.DataSource;
using Grid = Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid;

namespace Tests.Serialization
{
	public class SerializationTests
	{
		/// <summary>
		/// Raw GUID of the test data source; after loading, the container's data source Id is this
		/// value with a Datasource_ prefix.
		/// </summary>
		private const string SourceId = "7d3c9b52-0c51-4e7a-9a55-2f6b8e0a1c11";

		// A data source entry as a .syds file (or a DataSources/*.xml entry of a package) holds it.
		private const string SydsXml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<DataSource>
  <Id>" + SourceId + @"</Id>
  <Name>Orders</Name>
  <ConnectionProperties>
    <ConnectionType>SqlServer</ConnectionType>
    <ConnectionParameters>
      <ServerName>sql01</ServerName>
      <Database>Sales</Database>
      <UserName>reader</UserName>
      <Password>secret</Password>
      <CommandTimeout>90</CommandTimeout>
    </ConnectionParameters>
  </ConnectionProperties>
  <TreeViewSchemaInfo>
    <Table>
      <Header>Orders</Header>
      <Caption>Orders</Caption>
      <TableKey>[dbo].[Orders]</TableKey>
      <UniqueColumnName>dbo_Orders</UniqueColumnName>
      <NodeType>Table</NodeType>
      <Fields>
        <FieldInfo><ColumnName>Amount</ColumnName><Caption>Amount</Caption><UniqueColumnName>[dbo_Orders].[Amount]</UniqueColumnName><DefaultDataType>Decimal</DefaultDataType><ActualDataType>decimal</ActualDataType><IsSelected>true</IsSelected></FieldInfo>
        <FieldInfo><ColumnName>Region</ColumnName><Caption>Area</Caption><UniqueColumnName>[dbo_Orders].[Region]</UniqueColumnName><DefaultDataType>String</DefaultDataType><ActualDataType>nvarchar</ActualDataType><IsSelected>true</IsSelected></FieldInfo>
      </Fields>
    </Table>
  </TreeViewSchemaInfo>
</DataSource>";

		// The program loads the connection plug-ins from this folder (002's Plugin.targets puts the SQL Server one there).
		private static string PluginFolder => Path.Combine(Path.GetDirectoryName(new Uri(typeof(SerializationTests).Assembly.CodeBase).LocalPath), "Plugins", "Connections");

		/// <summary>
		/// xUnit creates a new instance for each test, so every test gets a fresh static runtime
		/// configuration with plug-ins from the same folder.
		/// </summary>
		public SerializationTests()
		{
			CoreConfiguration.Instance = new RuntimeConfiguration<IConnectionPlugin, IWidgetPlugin>(PluginFolder, PluginFolder);
		}

		/// <summary>
		/// Deserializes one data source into a new container and uses the Id the deserializer
		/// returns to hand out the loaded data source.
		/// </summary>
		private static DashboardContainer Load(string xml, out DataSource source)
		{
			var container = DashboardContainer.New();
			var id = new DashboardDeserializer().DeserializeDataSource(xml, container, false, null);
			source = container.DataSources.Get(id);
			return container;
		}

		/// <summary>
		/// Serializes the XML model to a string so it can be passed straight back into Load.
		/// </summary>
		private static string Write(BaseDataSource source)
		{
			var text = new StringWriter();
			new XmlSerializer(typeof(BaseDataSource)).Serialize(text, source);
			return text.ToString();
		}

		private static Dictionary<string, string> Entries(StreamCollection streams)
		{
			// Pairs streams with names by position, decoding each as UTF-8. Zip drops any surplus
			// on the longer side, and ToDictionary throws on a repeated name, so a duplicate entry
			// name fails the test.
			return streams.Names.Zip(streams, (name, stream) => new { name, text = Encoding.UTF8.GetString(stream.ToArray()) })
				.ToDictionary(e => e.name, e => e.text);
		}

		private static void AssertSameSource(DashboardContainer expected, DashboardContainer actual)
		{
			// Each side must hold exactly one data source, one connection and one table, because
			// Single throws otherwise.
			var e = expected.DataSources.Single();
			var a = actual.DataSources.Single();
			Assert.Equal(e.Name, a.Name);
			// The reloaded connection must still be a SQLServerConnection, and its identity
			// parameters must match key for key.
			Assert.Equal(((SQLServerConnection)expected.Connections.Single()).GetIdentityParameters(), Assert.IsType<SQLServerConnection>(actual.Connections.Single()).GetIdentityParameters());
			Assert.Equal(e.Tables.Select(t => t.Schema + "." + t.Name), a.Tables.Select(t => t.Schema + "." + t.Name));
			// Fields are compared in order as id/alias/type strings, so a reordered or retyped
			// field fails.
			Assert.Equal(e.Tables.Single().Fields.Select(f => f.SourceQueryField.Id + "/" + f.SourceQueryField.Alias + "/" + f.SourceQueryField.Type.Type),
				a.Tables.Single().Fields.Select(f => f.SourceQueryField.Id + "/" + f.SourceQueryField.Alias + "/" + f.SourceQueryField.Type.Type));
		}

		[Fact]
		public void DataSourceXml_ReadIntoContainer_WrittenBack_ReadsAgainUnchanged()
		{
			var container = Load(SydsXml, out var source);

			Assert.Equal("Datasource_" + SourceId, source.Id);
			// The connection is stored under the same Id as its data source.
			var connection = Assert.IsType<SQLServerConnection>(container.Connections.Get(source.Id));
			Assert.Equal("sql01", connection.DataSource);
			Assert.Equal("Sales", connection.InitialCatalog);
			var table = source.Tables.Single();
			Assert.Equal("dbo", table.Schema);
			// A field whose caption equals its column name gets an empty alias: Amount gives
			// "Amount/", while Region, captioned Area, gives "Region/Area".
			Assert.Equal(new[] { "Amount/", "Region/Area" }, table.Fields.Select(f => f.SourceQueryField.Id + "/" + f.SourceQueryField.Alias));

			var serializer = new DashboardSerializer(container);
			// WrapDataSource adds the written model to serializer.DataSources, which Single then
			// expects to hold exactly one item.
			serializer.WrapDataSource(source);
			var written = Write(serializer.DataSources.Single());

			// Loading the written XML again must give the same source as the first load.
			AssertSameSource(container, Load(written, out _));
		}

		/// <summary>
		/// A SQL Server connection subclass built with "Service" passed to the base constructor. It
		/// reports a service name, id and URL as its identity parameters instead of server
		/// parameters.
		/// </summary>
		private sealed class JalritiaConnection : SQLServerConnection
		{
			public JalritiaConnection(DashboardContainer container, string id) : base(container, id, "Service", null) { }

			public override Dictionary<string, string> GetIdentityParameters() => new Dictionary<string, string> { ["ServiceName"] = "Sales", ["ServiceId"] = "7", ["Url"] = "http://service/" };
		}

		[Fact]
		public void JalritiaSource_WrittenWithItsOwnSerializersUserAndConnectionString()
		{
			var container = Load(SydsXml, out var source);
			// The loaded connection is swapped under the same Id for the service-style one.
			container.Connections.Remove(source.Id);
			container.Connections.Add(new JalritiaConnection(container, source.Id));
			// Gives the code under test a current HTTP request; finally clears the static
			// HttpContext.Current again so later tests do not see it.
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://designer/", ""), new HttpResponse(TextWriter.Null));
			try
			{
				var first = new DashboardSerializer(container, "alice", "cs-alice");
				// A second serializer with another user is built but never used. The assert checks
				// that the first serializer still writes its own user and connection string, not
				// those of the one built last.
				new DashboardSerializer(container, "bob", "cs-bob");
				first.WrapDataSource(source);

				var written = first.DataSources.Single().ConnectionProperties;
				// UserId and ConnectionString both come from the first serializer's constructor
				// arguments.
				Assert.Equal(new[] { "alice", "cs-alice" }, new[] { written.ConnectionParameters.UserId, written.ConnectionString });
			}
			finally
			{
				HttpContext.Current = null;
			}
		}

		/// <summary>
		/// Reports MySQL-style identity parameters, including a Port, through a SQL Server
		/// connection subclass.
		/// </summary>
		private sealed class MySQLServerConnection : SQLServerConnection
		{
			public MySQLServerConnection(DashboardContainer container, string id) : base(container, id, "MySQL", null) { }

			public override Dictionary<string, string> GetIdentityParameters() => new Dictionary<string, string> { ["ServerName"] = "db1", ["UserName"] = "reader", ["Password"] = "secret", ["Database"] = "Sales", ["Port"] = "3307" };
		}

		[Fact]
		public void MySqlSource_WrittenWithItsPort()
		{
			var container = Load(SydsXml, out var source);
			container.Connections.Remove(source.Id);
			container.Connections.Add(new MySQLServerConnection(container, source.Id));

			var serializer = new DashboardSerializer(container);
			serializer.WrapDataSource(source);

			// The connection string is written encrypted; after DecryptConnectionString it must
			// contain the port exactly as "Port = 3307;", spacing included.
			Assert.Contains("Port = 3307;", DashboardSerializer.DecryptConnectionString(serializer.DataSources.Single().ConnectionProperties.ConnectionString));
		}

		[Fact]
		public void InitialFilters_OpenAndWriteBackTheirConditions()
		{
			// The XML model is read directly so InitialFilters can be attached, since the .syds
			// text holds none.
			var xmlSource = (BaseDataSource)new XmlSerializer(typeof(BaseDataSource)).Deserialize(new StringReader(SydsXml));
			// Two filters: an Equals text filter on Amount with value 10, and a boolean filter on
			// Region selecting True, False and null.
			xmlSource.InitialFilters = new List<Syncfusion.Dashboard.Base.Serialization.FilterColumnSettings>
			{
				new Syncfusion.Dashboard.Base.Serialization.FilterColumnSettings { ColumnInfo = new Syncfusion.Dashboard.Base.Serialization.FieldInfo { UniqueColumnName = "[dbo_Orders].[Amount]" }, DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Equals, Text = new List<string> { "10" } } },
				new Syncfusion.Dashboard.Base.Serialization.FilterColumnSettings { ColumnInfo = new Syncfusion.Dashboard.Base.Serialization.FieldInfo { UniqueColumnName = "[dbo_Orders].[Region]" }, DimensionFilterInfo = new DimensionFilter { IsBoolean = true, SelectedBoolValues = new List<string> { "True", "False", "null" } } }
			};
			// Written out and loaded again through the normal loader, so the filters arrive as
			// MainFilters.
			var container = Load(Write(xmlSource), out var source);

			// True, False and null all kept: the value list, or else null.
			var boolFilter = source.MainFilters.Single(f => f.Id == "[dbo_Orders].[Region]").SourceQueryField.Filter.Elements;
			// The first element prints as "IN true,false". The second is prefixed by its Or
			// operator and, having no value, prints "Or ISNULL " with a trailing space.
			Assert.Equal(new[] { "IN true,false", "Or ISNULL " }, boolFilter.Select((e, i) => (i > 0 ? e.Operator + " " : "") + e.Element.Operator + " " + e.Element.Value?.Value));

			var serializer = new DashboardSerializer(container);
			serializer.WrapDataSource(source);
			var written = serializer.DataSources.Single();
			// Amount is used by a filter and is written with IsInclude set in the schema.
			Assert.True(written.TreeViewSchemaInfo.Single().Fields.Single(f => f.ColumnName == "Amount").IsInclude);
			// The boolean selection is written back as the original three strings, null included.
			Assert.Equal(new[] { "True", "False", "null" }, written.InitialFilters.Single(f => f.DimensionFilterInfo.IsBoolean).DimensionFilterInfo.SelectedBoolValues);
			// The written include filter opens again.
			Load(Write(written), out var reopened);
			// The Equals text filter on Amount reopens as an IN element.
			Assert.Equal(FunctionType.IN, reopened.MainFilters.Single(f => f.Id == "[dbo_Orders].[Amount]").SourceQueryField.Filter.Elements.First().Element.Operator);
		}

		[Fact]
		public void Expressions_ReplaceEveryFieldTheyReference()
		{
			Load(SydsXml, out var source);
			var table = source.Tables.Single();
			// References are built as [schema].[tableId].[column], as the container holds them;
			// Area is the alias, not the column name.
			Func<string, string> field = name => "[" + table.Schema + "].[" + table.Id + "].[" + name + "]";
			var format = field("Amount") + " * 2 + LEN(" + field("Area") + ")";

			// Every reference is replaced, including the one inside LEN: schema and table id are
			// joined by an underscore, so [dbo].[t].[Amount] becomes [dbo_t].[Amount].
			Assert.Equal("[dbo_" + table.Id + "].[Amount] * 2 + LEN([dbo_" + table.Id + "].[Area])", DashboardSerializer.GetFormattedExpression(format, source, null));
			// GetExpression drops the brackets as well, joining the parts with underscores into
			// dbo_t_Amount.
			Assert.Equal("dbo_" + table.Id + "_Amount * 2 + LEN(dbo_" + table.Id + "_Area)", DashboardSerializer.GetExpression(format, source));
			// Text with no field reference comes back unchanged.
			Assert.Equal("1 + 1", DashboardSerializer.GetExpression("1 + 1", source));
		}

		[Fact]
		public void TopNAbsoluteDateFormat_ReadsBackAsAbsoluteDate()
		{
			// Converting the filter format to its DOM form and back must give AbsoluteDate again.
			Assert.Equal(DateTimeFormatForFilter.AbsoluteDate, DateTimeFormatForFilter.AbsoluteDate.ToDateTimeFormatDOM().ToDOMDateTimeFilterFormat());
		}

		[Fact]
		public void Package_WrittenFromDesignerState_OpensAndWritesBackTheSameEntries()
		{
			var container = Load(SydsXml, out _);
			container.Name = "Sales overview";
			// A rich-text widget with explicit bounds, so position and size can be checked after
			// reopening.
			var notes = new RTEProperties
			{
				UniqueName = "Notes",
				UniqueId = "3f2b8c1e-4d5a-4b6c-8e7f-9a0b1c2d3e4f",
				Value = "<p>Q1 closed</p>",
				VerticalAlign = "top",
				Data = new DataConfiguration { Containers = new List<FieldContainer>() },
				ContainerSettings = new ContainerSettings { Title = "Notes", Bounds = new Bounds { Row = 1, RowSpan = 2, Column = 3, ColumnSpan = 4 } }
			};
			// The type resolver makes JavaScriptSerializer record the widget's type in the JSON,
			// which lets the reader rebuild an RTEProperties. The list is passed as a JSON array
			// of one widget.
			var widgetJson = "[" + new JavaScriptSerializer(new DBRDTypeResolver()).Serialize(notes) + "]";

			var package = Entries(new DashboardFileSerializer(container, widgetJson, null).GetDashboardStreamCollection());

			// A package holds Settings.xml, data sources as XML under DataSources/, and Widgets/
			// and Dashboards/ entries.
			Assert.Contains("Settings.xml", package.Keys);
			Assert.Contains(package.Keys, k => k.StartsWith("DataSources/") && k.EndsWith(".xml"));
			Assert.Contains(package.Keys, k => k.StartsWith("Widgets/"));
			Assert.Contains(package.Keys, k => k.StartsWith("Dashboards/"));

			var deserializer = new DashboardDeserializer();
			// OpenDashboard returns a dictionary keyed by DashboardInfoType; the container and
			// widget list are read from it below.
			var result = deserializer.OpenDashboard(package);
			var openedContainer = (DashboardContainer)result[DashboardInfoType.Container];
			var widgets = (List<object>)result[DashboardInfoType.Widget];
			Assert.Equal("Sales overview", openedContainer.Name);
			AssertSameSource(container, openedContainer);
			var opened = Assert.IsType<RTEProperties>(widgets.Single());
			// Id, content and title survive the round trip.
			Assert.Equal(new[] { notes.UniqueId, notes.Value, "Notes" }, new[] { opened.UniqueId, opened.Value, opened.ContainerSettings.Title });
			Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { opened.ContainerSettings.Bounds.Row, opened.ContainerSettings.Bounds.RowSpan, opened.ContainerSettings.Bounds.Column, opened.ContainerSettings.Bounds.ColumnSpan });

			var reopenedJson = new JavaScriptSerializer(new DBRDTypeResolver()).Serialize(widgets);
			var rewritten = Entries(new DashboardFileSerializer(openedContainer, reopenedJson, null).GetDashboardStreamCollection());
			// Written again from the opened state, the package has the same top-level folders;
			// names are compared by their part before the first slash, in sorted order.
			Assert.Equal(package.Keys.Select(k => k.Split('/')[0]).OrderBy(k => k), rewritten.Keys.Select(k => k.Split('/')[0]).OrderBy(k => k));
			// The version the writer records is one the reader accepts even for a desktop package.
			var desktop = new Dictionary<string, string> { ["Settings.xml"] = rewritten["Settings.xml"].Replace("IsWebDesignerDashboard=\"true\"", "IsWebDesignerDashboard=\"false\"") };
			Assert.True(new DashboardDeserializer().VersionComparison(desktop));
			// Opening again on the same deserializer gives only that package's widgets.
			Assert.Single((List<object>)deserializer.OpenDashboard(package)[DashboardInfoType.Widget]);
		}

		[Fact]
		public void CardComparingWithTarget_OpensWithTarget()
		{
			var container = Load(SydsXml, out _);
			var card = new Syncfusion.Dashboard.Web.Serialization.Model.DOM.CardProperties
			{
				UniqueName = "Sales",
				UniqueId = "5a1c2e3d-4b5f-4a6e-8d7c-9b0a1f2e3d4c",
				PrimaryValueType = "Absolute Difference",
				SecondaryValueType = "target",
				TitleSettings = new Syncfusion.Dashboard.Web.Serialization.Model.DOM.Card.TitleSetting(),
				SubTitleSettings = new Syncfusion.Dashboard.Web.Serialization.Model.DOM.Card.SubTitleSetting(),
				SparklineSettings = new Syncfusion.Dashboard.Web.Serialization.Model.DOM.Card.SparkLineSettings(),
				UrlLink = new UrlLink { ColumnUrlDetails = new List<ColumnUrl>() },
				Data = new DataConfiguration { Containers = new List<FieldContainer>() },
				ContainerSettings = new ContainerSettings { Title = "Sales", Bounds = new Bounds { Row = 1, RowSpan = 1, Column = 1, ColumnSpan = 1 } }
			};
			var widgetJson = "[" + new JavaScriptSerializer(new DBRDTypeResolver()).Serialize(card) + "]";

			// The card goes through the same write-then-open path as the rich-text widget.
			var package = Entries(new DashboardFileSerializer(container, widgetJson, null).GetDashboardStreamCollection());
			var widgets = (List<object>)new DashboardDeserializer().OpenDashboard(package)[DashboardInfoType.Widget];

			// The target comparison survives the write and the reopen.
			Assert.Equal("target", Assert.IsType<Syncfusion.Dashboard.Web.Serialization.Model.DOM.CardProperties>(widgets.Single()).SecondaryValueType);
		}

		[Fact]
		public void VersionComparison_RefusesNewerDesktopPackage_AcceptsSupportedOne()
		{
			// Builds a one-entry package holding only Settings.xml with a Version attribute and
			// the web designer flag.
			Func<string, bool, Dictionary<string, string>> settings = (version, web) => new Dictionary<string, string>
			{
				["Settings.xml"] = "<SettingsWithTitle Version=\"" + version + "\" IsWebDesignerDashboard=\"" + (web ? "true" : "false") + "\" />"
			};
			var deserializer = new DashboardDeserializer();

			Assert.False(deserializer.VersionComparison(settings("3.1.0.10", false)));
			Assert.True(deserializer.VersionComparison(settings("3.1.0.2", false)));
			// A web designer package is accepted even at 4.0.0.0.
			Assert.True(deserializer.VersionComparison(settings("4.0.0.0", true)));
		}

		[Fact]
		public void InitialFilterCondition_NotBetweenGivesNotBetween()
		{
			// The converter is private and is reached by reflection; the text NotBetween must map
			// to NOTBETWEEN.
			var convert = typeof(DashboardDeserializer).GetMethod("ConvertToFunctionType_InitialFilter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

			Assert.Equal(FunctionType.NOTBETWEEN, convert.Invoke(new DashboardDeserializer(), new object[] { "NotBetween" }));
		}

		[Fact]
		public void GenerateSydsFile_FromDesignerJson_GivesOneReadableDataSourceEntry()
		{
			var container = Load(SydsXml, out var source);
			// The container is saved in the designer's JSON form, the input both file generators
			// take.
			var designerJson = new JsonCoreRepository().Save(container);

			// The generator gives exactly one entry, named after the data source Id, which must
			// load back to the same source.
			var entries = Entries(new DashboardFileSerializer().GenerateSydsFile(designerJson, null, "Orders", source.Id, null, null));

			Assert.Equal(new[] { "DataSources/DataSource_" + source.Id + ".xml" }, entries.Keys);
			AssertSameSource(container, Load(entries.Values.Single(), out _));
		}

		[Fact]
		public void GenerateSydsFilebasedOnConnectionString_NamesItsEntry()
		{
			var container = Load(SydsXml, out var source);

			var streams = new DashboardFileSerializer().GenerateSydsFilebasedOnConnectionString(source.Id, new JsonCoreRepository().Save(container));

			// Every stream needs a name, otherwise Entries would silently drop streams when
			// zipping them with names.
			Assert.Equal(streams.Count, streams.Names.Count);
			AssertSameSource(container, Load(Entries(streams).Values.Single(), out _));
		}

		[Fact]
		public void ParameterColumnType_KeepsMeasureAndDimension()
		{
			// MEASURE and DIMENSION map to the matching FieldType.
			Assert.Equal(FieldType.Measures, FunctionType.MEASURE.ToColumnTypeDOM());
			Assert.Equal(FieldType.Dimensions, FunctionType.DIMENSION.ToColumnTypeDOM());
		}

		[Fact]
		public void DateDimensionWithoutSummary_KeepsItsDateGrouping()
		{
			// A date field with no summary, grouped by full year.
			var field = new Syncfusion.Dashboard.Core.DataSources.DataSourceField(DashboardContainer.New(), "t1", new QueryField("t1") { Id = "OrderDate", Type = new DataTypeInfo(SimplifiedDataType.Date, "datetime") });
			var info = new FieldInfo { FieldType = FieldType.Dimensions, SummaryTypeEnum = SummaryType.NONE, DateTimeFormat = DateTimeFormat.YearsFull };

			// The field is expected to get a one-argument YEAR expression; the null-conditional
			// turns a missing expression into a failed type check instead of an exception.
			Assert.Equal(FunctionType.YEAR, Assert.IsType<OneArgFunctionInfo>(info.ToDataSourceFieldDOM(field).SourceQueryField.Expression?.Expression).Type);
		}

		[Fact]
		public void GridConditionalFormat_GradedMeasureColourWrittenPerRow()
		{
			// Two rows, 25 and 100; their min and max are supplied below.
			var table = new QueryResultTable();
			table.AddColumn("Amount", SimplifiedDataType.Real, "Amount");
			table.AddRow(25.0);
			table.AddRow(100.0);
			var graded = new Grid.ConditionalFormatting
			{
				Name = "scale",
				FormatTypeEnum = Grid.ConditionalFormatType.Cell,
				ColorStyleEnum = Grid.ColorType.GradientColor,
				GradLightColor = "#000000",
				GradDarkColor = "#FFFFFF",
				TargetMeasureColumn = new Grid.Column { ColumnType = FieldType.Measures.ToString(), UniqueColumnName = "Amount" },
				Styles = new Grid.Styles { FontFormats = new Grid.FontFormats { TextColor = "#111111" } }
			};
			// Rules run last to first; an OnGridColumn rule is passed over.
			var onColumn = new Grid.ConditionalFormatting { FormatTypeEnum = Grid.ConditionalFormatType.OnGridColumn };
			var grid = new List<Grid.GridTemplate> { new Grid.GridTemplate { Columns = new Grid.Column { UniqueColumnName = "Amount" }, ConditionalFormatting = new System.Collections.ObjectModel.ObservableCollection<Grid.ConditionalFormatting> { graded, onColumn } } };

			// The min and max are passed under the keys Min_ and Max_ followed by the column name.
			ConditionalFormattingHelper.GetConditionFormattingColorCode(table, new Dictionary<string, object> { ["Min_Amount"] = 25.0, ["Max_Amount"] = 100.0 }, grid);

			// Each row gets an Amountcolor JSON with a Color: the maximum, 100, takes the #FFFFFF
			// end, while the minimum, 25, gets #404040 rather than #000000.
			Assert.Equal(new[] { "#404040", "#FFFFFF" }, table.Rows.Select(r => (string)Newtonsoft.Json.Linq.JObject.Parse(r["Amountcolor"].ToString())["Color"]));

			// All-negative values: the scale runs from the lowest value up to 0.
			var negatives = new QueryResultTable();
			negatives.AddColumn("Amount", SimplifiedDataType.Real, "Amount");
			negatives.AddRow(-20.0);
			negatives.AddRow(-5.0);
			// Here the range comes from GetMinAndMaxValues over this field instead of being
			// supplied by hand.
			var amount = new Syncfusion.Dashboard.Core.DataSources.DataSourceField(DashboardContainer.New(), "t1", new QueryField("t1") { Id = "Amount" }) { UniqueColumnName = "Amount", DesiredType = SimplifiedDataType.Real };
			ConditionalFormattingHelper.GetConditionFormattingColorCode(negatives, ConditionalFormattingHelper.GetMinAndMaxValues(negatives, new List<Syncfusion.Dashboard.Core.DataSources.DataSourceField> { amount }), grid);
			// -20 gets #000000, and -5 gets #BFBFBF rather than #FFFFFF because it is not the top
			// of a scale that ends at 0.
			Assert.Equal(new[] { "#000000", "#BFBFBF" }, negatives.Rows.Select(r => (string)Newtonsoft.Json.Linq.JObject.Parse(r["Amountcolor"].ToString())["Color"]));
		}
	}
}
