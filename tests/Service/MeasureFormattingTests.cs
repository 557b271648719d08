/*
 * Tests that CoreConfigurationHelper turns measure values into display text according to a
 * MeasureFormatting. The cases cover unit scaling with K, M and B suffixes, decimal places, a
 * prefix, swapped decimal and group separators, and percentages. The map test runs a two-row
 * result table through GetFormattedData and checks that the range ends take the same formatting as
 * their measure.
 */
using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.CoreHelpers;
using Xunit;
using Field = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.FieldInfo;
using Format = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.MeasureFormatting;

namespace Tests.Service
{
	public class MeasureFormattingTests
	{
		/// <summary>
		/// Builds an en-US format with the given unit, two decimals and the Number type unless told
		/// otherwise; tests then set a prefix or separators on the returned object.
		/// </summary>
		static Format Number(Format.NumberFormat unit, int decimals = 2, Format.DataValueFormat type = Format.DataValueFormat.Number) =>
			new Format { Culture = "en-US", FormatType = type, Unit = unit, DecimalPoints = decimals };

		[Fact]
		public void MeasuresAreScaledSeparatedAndSuffixed()
		{
			var helper = new CoreConfigurationHelper(null);
			// Auto picks the thousands unit here: 1500 / 1000 = 1.5, printed with two decimals and
			// a K suffix.
			Assert.Equal("1.50K", helper.GetFormattedText(1500m, Number(Format.NumberFormat.Auto)));
			Assert.Equal("-2.50M", helper.GetFormattedText(-2500000m, Number(Format.NumberFormat.Auto)));
			// The expected text for a whole number of billions has no decimals, while 1.50K above
			// keeps them.
			Assert.Equal("4B", helper.GetFormattedText(4000000000m, Number(Format.NumberFormat.Auto)));
			// 999 is below one thousand, so Auto adds no suffix and the text has no decimals.
			Assert.Equal("999", helper.GetFormattedText(999m, Number(Format.NumberFormat.Auto)));
			var money = Number(Format.NumberFormat.M, 1);
			money.Prefix = "$";
			// A fixed M unit with one decimal gives 2960000 / 1000000 = 2.96, which rounds to 3.0,
			// and the prefix goes in front.
			Assert.Equal("$3.0M", helper.GetFormattedText(2960000m, money));

			var european = Number(Format.NumberFormat.None);
			// Each pair maps the en-US character in CurrentValue to AliasValue, so the period and
			// comma trade places in the text.
			european.DecimalSeparator = new Separators { CurrentValue = ".", AliasValue = "," };
			european.GroupSeparator = new Separators { CurrentValue = ",", AliasValue = "." };
			Assert.Equal("1.234.567,89", helper.GetFormattedText(1234567.891m, european));
			// GetFormattedValue returns the text, the scaled number and the suffix: 1234500 / 1000
			// = 1234.5, shown as 1.234,50K with the swapped separators.
			Assert.Equal(new object[] { "1.234,50K", 1234.5m, "K" }, helper.GetFormattedValue(1234500m, new Format { Culture = "en-US", FormatType = Format.DataValueFormat.Number, Unit = Format.NumberFormat.K, DecimalPoints = 2, DecimalSeparator = european.DecimalSeparator, GroupSeparator = european.GroupSeparator }));

			// Percentage multiplies by 100: 0.12345 gives 12.345, which prints as 12.3 with one
			// decimal and a space before the sign.
			Assert.Equal("12.3 %", helper.GetFormattedText(0.12345m, Number(Format.NumberFormat.None, 1, Format.DataValueFormat.Percentage)));
		}

		[Fact]
		public void MapRangeIsFormattedLikeItsMeasure()
		{
			var table = new QueryResultTable();
			table.AddColumn("region");
			table.AddColumn("sales", SimplifiedDataType.Real);
			table.AddRow("East", 1500d);
			table.AddRow("West", 2500d);
			var fields = new List<Field> { new Field { UniqueColumnName = "region" }, new Field { UniqueColumnName = "sales", MeasureFormatting = Number(Format.NumberFormat.Auto) } };

			// For a ChoroplethMap, the min and max of the formatted measure (1500 and 2500) come
			// back as formatminvalue and formatmaxvalue, using the sales field's formatting;
			// region has none and is skipped.
			var data = (Dictionary<string, object>)new CoreConfigurationHelper(null).GetFormattedData(table, fields, "ChoroplethMap");
			Assert.Equal(new[] { "1.50K", "2.50K" }, new[] { data["formatminvalue"], data["formatmaxvalue"] });
		}
	}
}
