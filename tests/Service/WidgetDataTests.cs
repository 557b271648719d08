/*
 * Feeds CoreConfigurationHelper.GetWidgetData a two-row query result, two data source fields and a
 * column chart WidgetInfo, then checks the one series it returns. The widget's containers say
 * which column is the category and which is the measure. The result's "Data" entry holds each
 * series as a JSON string, which is parsed here to read its name, total and points.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.CoreHelpers;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using Xunit;

namespace Tests.Service
{
	public class WidgetDataTests
	{
		/// <summary>
		/// With no fields this gives an empty list, as used for the "Row" container.
		/// </summary>
		static FieldContainer Container(string name, params FieldInfo[] fields) => new FieldContainer { Name = name, FieldInfos = fields.ToList() };

		[Fact]
		public void ColumnChartSeriesIsShapedFromTheQueryResult()
		{
			var dashboard = DashboardContainer.New();
			var table = new QueryResultTable();
			table.AddColumn("region");
			// sales is typed Real, while region keeps the default type.
			table.AddColumn("sales", SimplifiedDataType.Real);
			table.AddRow("East", 1500d);
			table.AddRow("West", 2500d);
			var fields = new List<DataSourceField> { new DataSourceField(dashboard) { UniqueColumnName = "region" }, new DataSourceField(dashboard) { UniqueColumnName = "sales" } };
			// With an Auto unit and the en-US culture, the test expects 1500 to be shown as
			// "1.50K".
			var sales = new FieldInfo { UniqueColumnName = "sales", MeasureFormatting = new MeasureFormatting { Culture = "en-US", FormatType = MeasureFormatting.DataValueFormat.Number, Unit = MeasureFormatting.NumberFormat.Auto } };
			// WidgetInfo is made by the designer's deserializer only.
			var widget = JsonConvert.DeserializeObject<WidgetInfo>("{\"ControlType\":\"Chart\",\"ChartType\":\"Column\"}", new JsonSerializerSettings { ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor });
			// region in "Column" supplies the x values and sales in "Value" supplies the y values.
			// The empty "Row" container leaves a single series.
			widget.DataGroupInfo = new List<FieldContainer> { Container("Column", new FieldInfo { UniqueColumnName = "region" }), Container("Row"), Container("Value", sales) };

			// The dictionary maps column names to display names, and the series name "Sales" is
			// taken from it.
			var data = (Dictionary<string, object>)new CoreConfigurationHelper(dashboard).GetWidgetData(table, new Dictionary<string, string> { ["region"] = "Region", ["sales"] = "Sales" }, new List<WidgetInfo> { widget }, fields, null, null, dashboard, null);

			var series = JObject.Parse((string)Assert.Single((IEnumerable<object>)data["Data"]));
			Assert.Equal("Sales", (string)series["name"]);
			// The total is 1500 + 2500 = 4000.
			Assert.Equal(4000d, (double)series["totalValue"]);
			// Each point joins the region as x, the raw value as y and the formatted text.
			Assert.Equal(new[] { "East:1500:1.50K", "West:2500:2.50K" }, series["points"].Select(p => p["x"] + ":" + p["y"] + ":" + p["text"]));
		}
	}
}
