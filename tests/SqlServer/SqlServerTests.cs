/*
 * Integration tests for the SQL Server connection plug-in. They load it by GUID from the plug-in
 * folder, save and reload a connection and data source through the JSON repository, and build
 * T-SQL from query objects and formulas. They also cover porting connection settings and building
 * single SQL fragments. OrdersSource gives every test the same one-table schema, dbo.Orders with
 * Amount then Region under alias t1. Generated SQL is first checked for syntax with ScriptDom and
 * then searched for key fragments. One test sets the static CoreConfiguration.Instance, which
 * stays set for later tests in the same process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Syncfusion.Dashboard.Connection.SQLServer;
using Syncfusion.Dashboard.Connection.SQLServer.Model;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Configuration;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.JsonRepository;
using Syncfusion.Dashboard.Core.Plugin;
using Syncfusion.Dashboard.Web.Serialization.Data;
using Xunit;

namespace Tests.SqlServer
{
	public class SqlServerTests
	{
		/// <summary>
		/// The plug-in is looked up by this GUID, and the connection it builds carries it back as
		/// PluginUID.
		/// </summary>
		private static readonly Guid Uid = new Guid("dc8b01ad-9970-4dab-a066-499ec13a6e21");

		// The build puts config.plugin and the 002-004 assemblies here (002's Plugin.targets).
		private static string PluginFolder => Path.Combine(Path.GetDirectoryName(new Uri(typeof(SqlServerTests).Assembly.CodeBase).LocalPath), "Plugins", "Connections");

		/// <summary>
		/// Adds the connection to the dashboard and returns a data source whose Id equals the
		/// connection Id, so DataSources.Get can find it by the same key. Fields are added as
		/// Amount then Region, and tests index Fields[0] and Fields[1] by that order. The alias t1
		/// is what appears as [t1] in generated SQL.
		/// </summary>
		private static DataSource OrdersSource(DashboardContainer dashboard, ConnectionBase connection)
		{
			dashboard.Connections.Add(connection);
			var category = new SchemaCategory(new ConnectionSchema(connection.Id)) { Id = "Tables" };
			var table = new SchemaTable(category) { Id = "Orders", Schema = "dbo" };
			new SchemaField(table) { Id = "Amount", Type = new DataTypeInfo(SimplifiedDataType.Real, "decimal(10,2)") };
			new SchemaField(table) { Id = "Region", Type = new DataTypeInfo(SimplifiedDataType.String, "nvarchar(50)") };
			var source = new DataSource(dashboard) { Id = connection.Id, Name = "Orders" };
			source.AddTable(table, "t1");
			return source;
		}

		/// <summary>
		/// Parses with quoted identifiers on and discards the tree; an empty error list means the
		/// text is valid T-SQL syntax.
		/// </summary>
		private static IList<ParseError> ParseTsql(string sql)
		{
			IList<ParseError> errors;
			new TSql160Parser(true).Parse(new StringReader(sql), out errors);
			return errors;
		}

		[Fact]
		public void PluginResolver_CreatesSqlServerPluginFromDescriptor()
		{
			var plugin = new PluginResolver<IConnectionPlugin>(PluginFolder).GetPlugin(Uid);

			Assert.Equal("SQL Server", plugin.Name);
			Assert.Equal("Database", plugin.CategoryName);
			// IsType both checks the runtime type and returns the typed connection for the next
			// assertion.
			var connection = Assert.IsType<SQLServerConnection>(plugin.BuildNewConnection(DashboardContainer.New()));
			Assert.Equal(Uid, connection.PluginUID);
			// The descriptor line names IConnectionPlugin, so a resolver of another plug-in type skips it.
			Assert.Empty(new PluginResolver<IWidgetPlugin>(PluginFolder).GetPlugins());
		}

		[Fact]
		public void JsonRepository_SavesAndLoadsSqlServerConnectionAndDataSource()
		{
			// Replaces the process-wide configuration so BuildNewConnection resolves the plug-in
			// from the same folder for connections and widgets.
			CoreConfiguration.Instance = new RuntimeConfiguration<IConnectionPlugin, IWidgetPlugin>(PluginFolder, PluginFolder);
			var dashboard = DashboardContainer.New();
			var connection = (SQLServerConnection)CoreConfiguration.Instance.BuildNewConnection(dashboard, Uid);
			connection.Id = "conn1";
			connection.DataSource = "sql01,1433";
			connection.InitialCatalog = "Sales";
			connection.CommandTimeout = 90;
			dashboard.DataSources.Add(OrdersSource(dashboard, connection));

			// Separate repositories save and load, so the reload depends only on the JSON text.
			var json = new JsonCoreRepository().Save(dashboard);
			var loaded = new JsonCoreRepository().LoadDashboardFromString(json);

			var loadedConnection = Assert.IsType<SQLServerConnection>(loaded.Connections.Get("conn1"));
			Assert.Equal(connection.GetIdentityParameters(), loadedConnection.GetIdentityParameters());
			// The reloaded table must keep both fields in their saved order.
			Assert.Equal(new[] { "Amount", "Region" }, loaded.DataSources.Get("conn1").Tables.Single().Fields.Select(f => f.SourceQueryField.Id));

			// A stored type name that is no dashboard type is not created.
			connection.Tag = new System.Text.StringBuilder("note");
			// The same dashboard is saved again with only the Tag changed, so the exception comes
			// from that value alone.
			Assert.Throws<Newtonsoft.Json.JsonSerializationException>(() => new JsonCoreRepository().LoadDashboardFromString(new JsonCoreRepository().Save(dashboard)));
		}

		[Fact]
		public void QueryStringBuilder_BuildsGroupedFilteredTopNPagedTsql()
		{
			var dashboard = DashboardContainer.New();
			var source = OrdersSource(dashboard, new SQLServerConnection(dashboard, "conn1", "c", null));
			var amount = source.Tables[0].Fields[0];
			// Query fields follow the table's field order: index 0 is Amount and index 1 is
			// Region.
			var query = QueryObjectFactory.Build(source, source.Tables[0].Fields, 10);
			// Summing Amount leaves Region as the plain column, which becomes the GROUP BY target
			// checked below.
			query.Fields[0].Expression = amount.BuildAggregateFunction(FunctionType.SUM);
			// A clone with a SUM expression serves as the ranking column, so the top 3 regions are
			// those with the largest summed Amount.
			var measure = amount.Clone();
			measure.SourceQueryField.Expression = amount.BuildAggregateFunction(FunctionType.SUM);
			var filter = new AndOrFilter();
			filter.Add(new FilterInfo(dashboard) { FilterType = FunctionType.ALLOW, Operator = FunctionType.IN, Value = "East,West".ToValueInfo(dashboard) });
			filter.Add(new FilterInfo(dashboard) { FilterType = FunctionType.TOP, Rank = 3, Order = QueryOrder.Desc, ColumnInfo = new InnerColumnInfo { Id = measure.Id, SourceQueryField = measure.SourceQueryField } });
			query.Fields[1].Filter = filter;
			query.Fields[1].IsTop = true;
			// StartIndex 20 becomes an outer filter on the row number column, which is the last
			// clause of the query.
			query.StartIndex = 20;
			// A number written with a decimal comma is no T-SQL number: it goes as one quoted value.
			var amountFilter = new AndOrFilter();
			amountFilter.Add(new FilterInfo(dashboard) { FilterType = FunctionType.ALLOW, Operator = FunctionType.GREATERTHAN, Value = "12,5".ToValueInfo(dashboard) });
			query.Fields[0].Filter = amountFilter;

			var sql = new SqlQueryStringBuilder(dashboard).BuildQuery(query);

			// The syntax check comes first so the substring checks below run against parseable
			// T-SQL.
			Assert.Empty(ParseTsql(sql));
			Assert.Contains("SUM([t1].[Amount])", sql);
			Assert.Contains("[t1].[Region] IN ('East', 'West')", sql);
			Assert.Contains("SELECT TOP 3 [t1].[Region]", sql);
			Assert.Contains("GROUP BY [t1].[Region]", sql);
			Assert.Contains("> '12,5'", sql);
			Assert.EndsWith("WHERE [¤RowIndex] > 20", sql);
		}

		[Fact]
		public void QueryStringBuilder_NestedTopNRanksByAPlainDimensionColumn()
		{
			var dashboard = DashboardContainer.New();
			var source = OrdersSource(dashboard, new SQLServerConnection(dashboard, "conn1", "c", null));
			var region = source.Tables[0].Fields[1];
			var query = QueryObjectFactory.Build(source, source.Tables[0].Fields, 10);
			query.Fields[0].Expression = source.Tables[0].Fields[0].BuildAggregateFunction(FunctionType.SUM);
			var filter = new AndOrFilter();
			// This time the rank is taken from the Region column itself with the hierarchical flag
			// set, and the query must still parse and group by Region.
			filter.Add(new FilterInfo(dashboard) { FilterType = FunctionType.TOP, Rank = 3, Order = QueryOrder.Desc, IsHierarchicalFilter = true, ColumnInfo = new InnerColumnInfo { Id = region.Id, SourceQueryField = region.SourceQueryField } });
			query.Fields[1].Filter = filter;
			query.Fields[1].IsTop = true;

			var sql = new SqlQueryStringBuilder(dashboard).BuildQuery(query);

			Assert.Empty(ParseTsql(sql));
			Assert.Contains("GROUP BY [t1].[Region]", sql);
		}

		[Fact]
		public void Connection_TranslatesCalculatedFieldToTsql()
		{
			var dashboard = DashboardContainer.New();
			var connection = new SQLServerConnection(dashboard, "conn1", "c", null);
			var source = OrdersSource(dashboard, connection);

			// IF becomes a CASE expression, each field name is qualified with the table alias, and
			// the divisor is wrapped in NULLIF(..., 0) so a zero divisor yields NULL. The last
			// element of the result holds the translated text.
			var text = connection.BuildFormattedExpressionText("IF([Amount] > 10, [Amount] / [Amount], 0)", source);

			Assert.Equal(" CASE WHEN ([t1].[Amount] > 10) THEN ( [t1].[Amount] /NULLIF([t1].[Amount],0)) ELSE ( 0) END ", text.Last());
			// Three references to one field give a single qualified name.
			Assert.Equal(new[] { "[t1].[Amount]" }, connection.GetExpressionFieldName("IF([Amount] > 10, [Amount] / [Amount], 0)", source));
		}

		[Fact]
		public void Connection_PortsInFromDictionaryAndExtensionAndOutThroughIdentity()
		{
			var connection = new SQLServerConnection(DashboardContainer.New(), "conn1", "c", null);

			// 001 writes the password under "PassWord"; the keys are matched ignoring case.
			connection.PortConnection(new Dictionary<string, string> { { "DataSource", "imdb01" }, { "UserName", "sa" }, { "PassWord", "pw" }, { "InitialCatalog", "Buffer" }, { "CommandTimeout", "60" } });
			var identity = connection.GetIdentityParameters();

			Assert.Equal(new[] { "imdb01", "sa", "pw", "Buffer", "60" }, new[] { "DataSource", "UserName", "Password", "InitialCatalog", "CommandTimeout" }.Select(k => identity[k]));
			// The password can be read under both spellings of the key.
			Assert.Equal("pw", identity["PassWord"]);

			// The designer ports a connection string only; explicit values override it.
			connection.PortConnection(new SQLExtension { ConnectionString = "Data Source=sql02;Initial Catalog=Sales;User ID=u1;Password=p1", Username = "u2" });
			// Server, catalog and password come from the connection string, while the explicit
			// Username u2 replaces User ID u1.
			Assert.Equal(("sql02", "Sales", "u2", "p1"), (connection.DataSource, connection.InitialCatalog, connection.UserName, connection.Password));
		}

		[Fact]
		public void SqlFormats_GiveValidTsqlForFunctionsBoundsAndProcedures()
		{
			var dashboard = DashboardContainer.New();
			var builder = new SqlQueryStringBuilder(dashboard);

			Assert.Equal("[x] IN ('a', 'b')", builder.BuildFunctionString(FunctionType.IN, SimplifiedDataType.Boolean, "nvarchar(10)", "[x]", "a,b"));
			Assert.Equal("[x] NOT IN ('a')", builder.BuildFunctionString(FunctionType.NOTIN, SimplifiedDataType.Boolean, "nvarchar(10)", "[x]", "a"));
			// The BETWEEN bounds for an int column are written unquoted.
			Assert.Equal("[x] BETWEEN 1 AND 5", builder.BuildFunctionString(FunctionType.BETWEEN, SimplifiedDataType.Boolean, "int", "[x]", "1", "5"));
			// Surrounding quotes are removed from the argument, the inner quote is doubled, and
			// the value is wrapped in % for LIKE.
			Assert.Equal("[x] LIKE '%it''s%'", builder.BuildFunctionString(FunctionType.CONTAINS, SimplifiedDataType.Boolean, "varchar(10)", "[x]", "'it's'"));
			// int columns are recognised, so SUM keeps its DECIMAL(38,0) cast.
			Assert.Equal("SUM (CAST ([x] AS DECIMAL (38,0)))", builder.BuildFunctionString(FunctionType.SUM, SimplifiedDataType.Integer, "int", "[x]"));
			// Previous month with offset 0: the start is month zero plus the current month count
			// minus one, and the end is one second before the first day of the current month.
			Assert.Equal("SELECT DATEADD(MONTH, ( DATEDIFF(MONTH, 0, GETDATE()) + -1 ), 0) as StartDate, DATEADD(SECOND, -1, DATEADD(MONTH, ( DATEDIFF(MONTH, 0, GETDATE()) + 0 ), 0)) as EndDate",
				builder.BuildGetRelativeBoundsString(RelativeDateRange.Month, RelativeDatePeriod.Previous, 0, "NOW"));

			// The procedure's declaration fields define the temporary table #p1, which is then
			// filled with the procedure's result set.
			var procedure = new QueryProgrammabilityTable(dashboard) { Id = "p1", TableName = "p1", ProgrammabilityId = "GetSales", Type = ProgrammabilityType.StoredProcedure };
			procedure.DeclarationFields.Add(new QueryDeclarationField { Id = "Total", Type = new DataTypeInfo(SimplifiedDataType.Integer, "int") });
			var declaration = builder.BuildProgrammabilityTableDeclaration(procedure);

			Assert.Empty(ParseTsql(declaration));
			Assert.Contains("INSERT INTO [#p1] EXEC [GetSales]", declaration);
		}
	}
}
