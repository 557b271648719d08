/*
 * Exercises the core query layer: building a query object from a data source's fields and
 * validating it against the dashboard's connections, then field output types, and/or filter text,
 * parameter lookup and custom-query substitution. It also covers the expression tokenizer, value
 * formatting and parsing, encryption, relative date ranges and the cache. Most tests start from
 * DashboardContainer.New and a source built by OrdersSource, so they share no dashboard state.
 */
using System;
using System.Linq;
using Moq;
using Moq.Protected;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Cache;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.DataSources.Expression;
using Syncfusion.Dashboard.Core.Variable;
using Xunit;

namespace Tests.Core
{
	public class CoreTests
	{
		/// <summary>
		/// Builds a source over table dbo.Orders of connection conn1, added under the alias t1.
		/// Amount and Region are read back later by index, so their order matters. A null id gives
		/// a new GUID, so each source is distinct unless an id such as ds1 is passed.
		/// </summary>
		private static DataSource OrdersSource(DashboardContainer dashboard, string id = null)
		{
			var category = new SchemaCategory(new ConnectionSchema("conn1")) { Id = "Tables" };
			var table = new SchemaTable(category) { Id = "Orders", Schema = "dbo" };
			new SchemaField(table) { Id = "Amount", Type = SimplifiedDataType.Real };
			new SchemaField(table) { Id = "Region", Type = SimplifiedDataType.String };
			var source = new DataSource(dashboard) { Id = id ?? Guid.NewGuid().ToString() };
			source.AddTable(table, "t1");
			return source;
		}

		[Fact]
		public void QueryObjectFactory_BuildsQueryFromDataSourceFields()
		{
			var dashboard = DashboardContainer.New();
			var source = OrdersSource(dashboard);
			var fields = source.Tables[0].Fields;

			var query = QueryObjectFactory.Build(source, fields, 10);
			// The table's connection is not in the dashboard: validation reports it rather than throwing.
			var check = query.Validate(dashboard);
			Assert.False(check.Result);
			Assert.Contains("conn1", check.Exception.Message);

			Assert.Equal("Orders", Assert.Single(query.Tables).TableName);
			// Clone is read twice to check that a copy keeps both the schema and the table name.
			Assert.Equal(("dbo", "Orders"), (query.Clone().Tables[0].SchemaName, query.Clone().Tables[0].TableName));
			// The query fields follow the data source fields one for one and in the same order.
			Assert.Equal(fields.Select(f => f.Id), query.Fields.Select(f => f.DataSourceFieldId));
			Assert.Equal(10, query.MaximumRows);
			Assert.Empty(query.MainFilterFields);
			// Custom-query tables of one connection get names of their own.
			Assert.NotEqual(source.AddCustomQueryTable("conn1").Name, source.AddCustomQueryTable("conn1").Name);
		}

		[Fact]
		public void QueryField_OutputTypeAndGroupingFollowExpressionAndSorting()
		{
			var dashboard = DashboardContainer.New();
			var region = OrdersSource(dashboard).Tables[0].Fields[1];
			var counted = region.SourceQueryField.Clone();
			counted.Expression = region.BuildAggregateFunction(FunctionType.COUNT);

			// Counting turns a String field into a non-string result, and GetOutputType must agree
			// with the OutpuType property.
			Assert.NotEqual(SimplifiedDataType.String, counted.GetOutputType(dashboard));
			Assert.Equal(counted.OutpuType, counted.GetOutputType(dashboard));
			// A field used only for filtering, with no sorting, is not grouped on.
			Assert.False(new QueryField("t1") { IsInResult = false }.HasUnGroupedFieldReference());
		}

		[Fact]
		public void AndOrFilter_PrintsNegatedOperators()
		{
			var dashboard = DashboardContainer.New();
			var filter = new AndOrFilter();
			filter.Add(new FilterInfo(dashboard));
			filter.Add(new FilterInfo(dashboard), AndOrOperator.AndNot);
			filter.Add(new FilterInfo(dashboard), AndOrOperator.OrNot);

			// The first filter has no operator printed before it. AndNot and OrNot print as "and
			// not" and "or not", and the lambda supplies each filter's own text.
			Assert.Equal("x and not x or not x", filter.ToString(f => "x"));
		}

		[Fact]
		public void DashboardContainer_FindsParametersAndFillsCustomQuery()
		{
			var dashboard = DashboardContainer.New();
			Assert.Null(dashboard.GetParameterByName("Region"));
			dashboard.Parameters.Add(new VariableParameter("v1", "Region", SimplifiedDataType.String, new[] { "East" }, false, false, null));
			// Lookup ignores case: the parameter is added as Region and found as region.
			Assert.Equal("v1", dashboard.GetParameterByName("region").Id);

			// CallBase keeps the real query building; only the protected GetNULLString is stubbed,
			// here to NULL.
			var builder = new Mock<QueryStringBuilder>(dashboard) { CallBase = true };
			builder.Protected().Setup<string>("GetNULLString").Returns("NULL");
			Assert.DoesNotContain("${Region}", builder.Object.BuildCustomQueryString("SELECT * FROM t WHERE r = ${Region}"));
		}

		[Fact]
		public void Tokenizer_RewritesIfAndFindsNumerators()
		{
			var tokenizer = new TokenizeExpressionFunctions(string.Empty);

			// The three IF arguments become the WHEN condition, the THEN value and the ELSE value,
			// each in parentheses, with a space at both ends of the result.
			Assert.Equal(" CASE WHEN ([Amount]>1) THEN ('big') ELSE ('small') END ",
				tokenizer.ReplaceIfFunctionWithKeyword("IF([Amount]>1,'big','small')"));
			// For a division, the numerator is what is found; Trim drops any spaces around it.
			Assert.Equal(new[] { "10" }, tokenizer.FindParameter("10/[Amount]").Select(s => s.Trim()));
		}

		[Fact]
		public void Tokenizer_RejectsUnclosedCall()
		{
			var tokenizer = new TokenizeExpressionFunctions(string.Empty);

			// The parameter list opens with a parenthesis that is never closed, so parsing throws.
			Assert.Throws<InvalidEvaluationException>(() => tokenizer.ParseParameters(new ExpressionParser("(1,2")));
		}

		[Fact]
		public void FormatValueHelper_FormatsAndParsesBack()
		{
			// 20193 reads as quarter 3 of 2019, and the label parses back to the same number.
			var label = FormatValueHelper.GetFormatedValue(20193, FunctionType.QUARTERYEAR);

			Assert.Equal("Quarter 3 2019", label);
			Assert.Equal(20193, FormatValueHelper.GetValueFromFormatedValue(label, FunctionType.QUARTERYEAR));
			Assert.Equal(201907, FormatValueHelper.GetValueFromFormatedValue(FormatValueHelper.GetFormatedValue(201907, FunctionType.MONTHYEAR), FunctionType.MONTHYEAR));
			// Date labels are read back in the order they are written, whatever the culture.
			var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// en-GB puts the day before the month, so 4 July checks that the label is not read in
			// the culture's order.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
			try
			{
				Assert.Equal("2019-07-04 00:00:00", FormatValueHelper.GetValueFromFormatedValue(FormatValueHelper.GetFormatedValue("20190704", FunctionType.DATE), FunctionType.DATE));
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void EncryptionHelper_RoundTrips()
		{
			var secret = EncryptionHelper.Encrypt("Server=db;Password=p@ss", "key");

			Assert.NotEqual("Server=db;Password=p@ss", secret);
			Assert.Equal("Server=db;Password=p@ss", EncryptionHelper.Decrypt(secret, "key"));
		}

		[Fact]
		public void RelativeDateRange_PreviousYearAndLastQuarters()
		{
			var dashboard = DashboardContainer.New();
			var source = OrdersSource(dashboard, "ds1");
			// The id ds1 given to the source is also passed to the connection, and CallBase keeps
			// all base behaviour except UpdateEndDate.
			var connection = new Mock<ConnectionBase>(dashboard, Guid.NewGuid(), "ds1", "conn") { CallBase = true };
			// The stub steps an end date back one second, e.g. 2024-01-01 00:00:00 becomes
			// 2023-12-31 23:59:59, which is the form of the ends expected below.
			connection.Setup(c => c.UpdateEndDate(It.IsAny<DateTime>())).Returns<DateTime>(d => d.AddSeconds(-1));
			dashboard.Connections.Add(connection.Object);
			RelativeDateFilterInfo Filter(FunctionType format, FunctionType instance, int range) => new RelativeDateFilterInfo
			{
				RelativeDateFormat = format, DateInstance = instance, Range = range, UseAnchorDate = true, AnchorDate = "2024-05-15"
			};

			var year = source.getRelativeDateRange(Filter(FunctionType.YEAR, FunctionType.PREVIOUS, 0));
			// The anchor 15 May 2024 lies in quarter 2, so the last two quarters are Q4 2023 and
			// Q1 2024: 1 October 2023 to 31 March 2024.
			var quarters = source.getRelativeDateRange(Filter(FunctionType.QUARTER, FunctionType.LAST, 2));
			var hours = Filter(FunctionType.HOUR, FunctionType.NEXT, 3);
			// A time of day is added to the anchor, so the next three hours start at the following
			// whole hour, 11:00.
			hours.AnchorDate = "2024-05-15 10:20:00";
			var nextHours = source.getRelativeDateRange(hours);

			Assert.Equal(("2023-01-01 00:00:00", "2023-12-31 23:59:59"), (year.StartDateTime, year.EndDateTime));
			Assert.Equal(("2023-10-01 00:00:00", "2024-03-31 23:59:59"), (quarters.StartDateTime, quarters.EndDateTime));
			Assert.Contains("11:00", nextHours.StartDateTime);
		}

		[Fact]
		public void CacheManager_AddsReplacesAndRemoves()
		{
			var cache = new CacheManager();
			var key = Guid.NewGuid().ToString();

			cache.AddToCache(key, 1);
			// Adding under an existing key replaces the value rather than failing.
			cache.AddToCache(key, 2);
			Assert.Equal(2, cache.GetFromCache(key));
			cache.RemoveFromCache(key);
			Assert.False(cache.IsInCache(key));
			Assert.Null(cache.GetFromCache(key));
		}
	}
}
