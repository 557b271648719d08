/*
 * Checks the dashboard model's serialization and calculation helpers in memory, with no host. Each
 * test builds objects, runs one helper and asserts on its output. The helpers are a type-aware
 * JavaScriptSerializer round trip, the DataTable JSON writers, Json.NET round trips of designer
 * models, the KPI expression builder over a mocked connection, and culture-based separator
 * defaults. The tests share no state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Script.Serialization;
using Moq;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.CustomColor;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Card;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using Syncfusion.Dashboard.Web.Serialization.Utility;
using Xunit;
using DataSource = Syncfusion.Dashboard.Core.DataSources.DataSource;
using JsonConverter = Syncfusion.Dashboard.Web.Serialization.Utility.JsonConverter;

namespace Tests.Model
{
	public class ModelTests
	{
		[Fact]
		public void TypeAwareSerializer_RoundTripsWidgetProperties()
		{
			// Nested settings objects check that the structure inside a widget survives the round
			// trip, not just its top-level fields.
			var card = new CardProperties
			{
				UniqueId = "w1",
				ValueAlignment = TextAlignment.Center,
				ContainerSettings = new ContainerSettings { Title = "Sales", Bounds = new Bounds { Row = 2, RowSpan = 3, Column = 4, ColumnSpan = 5 } },
				SparklineSettings = new SparkLineSettings { Type = SparkLineType.WinLoss },
				ColorSets = new ColorSets { IsMeasure = true, SelectedDatasource = "ds1" }
			};
			// A list typed as object forces the serializer to record each element's type, so the
			// deserializer can rebuild CardProperties and GaugeProperties.
			var widgets = new List<object> { card, new GaugeProperties { UniqueId = "w2", TicksPosition = TicksPosition.Inside } };

			var json = new JavaScriptSerializer(new DBRDTypeResolver()).Serialize(widgets);
			var back = json.DeSerializeDOM<List<object>>();

			var backCard = Assert.IsType<CardProperties>(back[0]);
			Assert.Equal(("w1", TextAlignment.Center, "Sales"), (backCard.UniqueId, backCard.ValueAlignment, backCard.ContainerSettings.Title));
			Assert.Equal((2, 3, 4, 5), (backCard.ContainerSettings.Bounds.Row, backCard.ContainerSettings.Bounds.RowSpan, backCard.ContainerSettings.Bounds.Column, backCard.ContainerSettings.Bounds.ColumnSpan));
			Assert.Equal(SparkLineType.WinLoss, backCard.SparklineSettings.Type);
			// ColorSets lives in Core: its __type carries no assembly, so the resolver probes the name's prefixes.
			Assert.Equal("ds1", backCard.ColorSets.SelectedDatasource);
			Assert.Equal(TicksPosition.Inside, Assert.IsType<GaugeProperties>(back[1]).TicksPosition);
			// An unknown type name yields null rather than an exception.
			Assert.Null(new DBRDTypeResolver().ResolveType("Nowhere.Widget"));
		}

		[Fact]
		public void JsonConverter_WritesTableRowsForTheDesigner()
		{
			var table = new DataTable();
			table.Columns.Add("Region", typeof(string));
			table.Columns.Add("Amount", typeof(int));
			table.Columns.Add("Shipped", typeof(DateTime));
			table.Rows.Add("East", 5, new DateTime(2024, 5, 15, 13, 7, 0));

			// Serialize writes every value as a quoted string, so the integer 5 comes out as "5".
			Assert.StartsWith("[{\"Region\":\"East\",\"Amount\":\"5\",\"Shipped\":\"", table.Serialize());
			table.Rows.Add("Say \"hi\"\\", 6, DateTime.Today);
			// The quotes and backslash are checked by parsing the output with a standard
			// serializer, not by comparing text.
			Assert.Equal("Say \"hi\"\\", new JavaScriptSerializer().Deserialize<List<Dictionary<string, object>>>(table.Serialize())[1]["Region"]);
			// The second row holds today's date, so it is removed before the exact text comparison
			// below.
			table.Rows.RemoveAt(1);
			// SerializeJSON, unlike Serialize, leaves the number unquoted and writes the DateTime
			// as "yyyy-MM-dd HH:mm:ss".
			Assert.Equal("[{\"Region\":\"East\",\"Amount\":5,\"Shipped\":\"2024-05-15 13:07:00\"}]", table.SerializeJSON());
			// Clone copies the columns but no rows; an empty table gives an empty string, not
			// "[]".
			Assert.Equal(string.Empty, table.Clone().Serialize());
		}

		[Fact]
		public void DesignerModels_ReadBackTheJsonTheyWrite()
		{
			// The enum property must survive a Json.NET write and read.
			var field = JsonConvert.DeserializeObject<FieldInfo>(JsonConvert.SerializeObject(new FieldInfo { SummaryTypeEnum = SummaryType.DistinctCount }));
			var filter = JsonConvert.DeserializeObject<Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos.DateFilterSchemaInfo>(
				JsonConvert.SerializeObject(new Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos.DateFilterSchemaInfo { ColumnId = "c1" }));

			Assert.Equal(SummaryType.DistinctCount, field.SummaryTypeEnum);
			Assert.Equal("c1", filter.ColumnId);
		}

		[Fact]
		public void KpiInformation_BuildsPercentageOfTargetExpression()
		{
			// Builds the smallest model the KPI builder needs: a schema table Orders with two real
			// fields, a data source "ds1" over it, and a connection.
			var dashboard = DashboardContainer.New();
			var category = new SchemaCategory(new ConnectionSchema("conn1")) { Id = "Tables" };
			var table = new SchemaTable(category) { Id = "Orders", Schema = "dbo" };
			new SchemaField(table) { Id = "Amount", Type = SimplifiedDataType.Real };
			new SchemaField(table) { Id = "Target", Type = SimplifiedDataType.Real };
			var source = new DataSource(dashboard) { Id = "ds1", Name = "Orders" };
			source.AddTable(table, "t1");
			dashboard.DataSources.Add(source);
			// CallBase keeps the real members; only two are stubbed: formatting answers the text
			// twice, and every expression type is Real.
			var connection = new Mock<ConnectionBase>(dashboard, Guid.NewGuid(), "c1", "Orders") { CallBase = true };
			connection.Setup(c => c.BuildFormattedExpressionText(It.IsAny<string>(), It.IsAny<DataSource>())).Returns<string, DataSource>((text, ds) => new List<string> { text, text });
			connection.Setup(c => c.GetExpressionDataType(It.IsAny<string>(), It.IsAny<DataSource>())).Returns(SimplifiedDataType.Real);
			dashboard.Connections.Add(connection.Object);
			// Clones get their name as the unique column name and a SUM aggregate, so Amount
			// becomes SUM([Amount]) as it appears in the expected expression.
			var fields = source.Tables[0].Fields.Select(f => f.Clone()).ToList();
			foreach (var field in fields)
			{
				field.UniqueColumnName = field.Name;
				field.SourceQueryField.Expression = DataSourceFieldExtensions.BuildAggregateFunction(field, FunctionType.SUM);
			}

			// PercentageOfTarget, per the expected text: Amount 50 and Target 200 give
			// ABS(50/200)*100 = 25, and 50-200 is not above 0, so the result is -25. A zero target
			// gives 100 times that sign.
			var kpi = new KpiInformation(new KpiColumnInfo { UniqueColumnName = "Amount" }, new KpiColumnInfo { UniqueColumnName = "Target" }) { KpiCalculationType = "PercentageOfTarget" };
			var result = kpi.BuildKpiColumnField("ds1", fields, dashboard);

			Assert.Equal("Amount Vs Target", result.Name);
			Assert.Equal("IF(SUM([Target])=0,100,ABS((SUM([Amount]) / (SUM([Target]))) * 100)) * IF(SUM([Amount])-SUM([Target]) > 0,1,-1)",
				result.SourceQueryField.CustomExpression.DisplayText);
		}

		[Fact]
		public void MeasureFormatting_DefaultsSeparatorsFromCultureAndFormat()
		{
			// For de-DE, a currency format defaults the decimal separator to "," and the group
			// separator alias to "."; with no format type, both stay empty.
			var currency = new MeasureFormatting { Culture = "de-DE", FormatType = MeasureFormatting.DataValueFormat.Currency };
			var plain = new MeasureFormatting { Culture = "de-DE" };

			Assert.Equal((",", "."), (currency.DecimalSeparator.CurrentValue, currency.GroupSeparator.AliasValue));
			Assert.Equal((string.Empty, string.Empty), (plain.DecimalSeparator.CurrentValue, plain.GroupSeparator.CurrentValue));
		}
	}
}
