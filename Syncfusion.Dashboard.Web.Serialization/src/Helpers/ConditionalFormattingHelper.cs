/*
 * Computes a minimum and maximum per measure from a query result, then applies each grid column's
 * conditional formatting rules to add a "<column>color" string column. Each cell of that column
 * holds JSON with the background color, text color and font flags to apply. GetMinAndMaxValues
 * builds the "Min_"/"Max_" dictionary that GetConditionFormattingColorCode reads back. Gradient
 * rules turn a cell's value into a ratio of those bounds and pass it to GetGradColor, which blends
 * two "#RRGGBB" colors. Other rules compare the cell's text or number with the rule's thresholds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;

namespace Syncfusion.Dashboard.Web.Serialization.Helpers
{
    using System.Globalization;
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
    using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid;

    public class ConditionalFormattingHelper
    {
        /// <summary>
        ///  Gets the min and max values
        /// </summary>
        /// <param name="table">Table</param>
        /// <param name="dsFields">Fields</param>
        /// <returns>The instance of IDictionary object</returns>
        public static Dictionary<string, object> GetMinAndMaxValues(QueryResultTable table, List<DataSourceField> dsFields)
        {
            var minAndMaxValues = new Dictionary<string, object>();

            // Only fields whose source field's desired type is a measure get bounds. Each adds one
            // Min_ and one Max_ entry keyed by its UniqueColumnName, so two measure fields with
            // the same name make Add throw.
            foreach (var item in dsFields.Where(i => i.SourceQueryField.DesiredType.IsMeasure()))
            {
                string id = item.UniqueColumnName;
                // First throws when no result column has a FieldId equal to the field's
                // UniqueColumnName, so every measure field needs a column in the table.
                QueryResultColumn column = table.Columns.First(i => i.FieldId == id);

                double min = 0, max = 0;
                bool isFirstRow = true;
                foreach (var row in table.Rows)
                {
                    double data = 0;
                    // The cell text is parsed with the current culture, and a value that does not
                    // parse counts as 0 rather than being skipped: rows "5", "n/a", "8" give min 0
                    // and max 8.
                    double.TryParse(row.GetValue(column).ToString(), out data);
                    // The first row sets min; max starts at 0, which the graded branch's
                    // (colmax == 0 && colmin < 0) case relies on for all-negative data. With no
                    // rows both stay 0.
                    min = isFirstRow ? data : Math.Min(min, data);
                    max = Math.Max(max, data);
                    isFirstRow = false;
                }

                // These are the plain key names that the bar and gradient lookups try first.
                minAndMaxValues.Add("Min_" + item.UniqueColumnName, min);
                minAndMaxValues.Add("Max_" + item.UniqueColumnName, max);
            }

            return minAndMaxValues;
        }

        /// <summary>
        ///  Gets the grid color
        /// </summary>
        /// <param name="queryResultTable">Query result table</param>
        /// <param name="minandMaxValues">Min and max values</param>
        /// <param name="gridTemplate">Grid template</param>
        public static void GetConditionFormattingColorCode(QueryResultTable queryResultTable, Dictionary<string, object> minandMaxValues, List<GridTemplate> gridTemplate)
        {
            foreach (var gridColumnInfo in gridTemplate)
            {
                // Templates without rules get no color column at all.
                if (gridColumnInfo.ConditionalFormatting != null && gridColumnInfo.ConditionalFormatting.Count > 0)
                {
                    // A cell in this column is written only when some rule other than an
                    // OnGridColumn rule is evaluated for the row.
                    queryResultTable.AddColumn(gridColumnInfo.Columns.UniqueColumnName + "color", SimplifiedDataType.String, gridColumnInfo.Columns.UniqueColumnName + "color");

                    foreach (var row in queryResultTable.Rows)
                    {
                        // Rules are walked from last to first and the scan stops at the first one
                        // that yields a color, so a later rule in the list takes precedence over
                        // an earlier one. Each evaluated rule overwrites the cell, so when nothing
                        // matches the cell keeps the JSON of the lowest-indexed evaluated rule,
                        // with an empty Color.
                        for (int n = gridColumnInfo.ConditionalFormatting.Count - 1; n >= 0; n--)
                        {
                            var classValue = gridColumnInfo.ConditionalFormatting[n];

                            // OnGridColumn rules are passed over here and write nothing to the
                            // cell.
                            if (classValue.FormatTypeEnum != ConditionalFormatType.OnGridColumn)
                            {
                                string color = string.Empty;
                                string columnName = string.Empty;
                                string text = string.Empty;

                                // Only a column type of exactly "Dimensions" is compared as text.
                                // Any type other than "Measures" still takes the dimension
                                // condition mapping on the next line.
                                bool isDimension = classValue.TargetMeasureColumn.ColumnType == FieldType.Dimensions.ToString();

                                var conditionType = classValue.TargetMeasureColumn.ColumnType == FieldType.Measures.ToString() ? WidgetSerializer.GetMeasureConditionType(classValue.MeasureConditionTypeEnum) : WidgetSerializer.GetDimensionConditionType(classValue.DimensionConditionTypeEnum);

                                // Gradient coloring applies only to non-dimension targets when a
                                // non-empty bounds dictionary is given. When the target's bounds
                                // are missing, the rule falls through to the threshold comparison
                                // below.
                                if (!isDimension && classValue.ColorStyleEnum == ColorType.GradientColor && minandMaxValues != null && minandMaxValues.Count > 0)
                                {
                                    if ((minandMaxValues.ContainsKey("Max_" + classValue.TargetMeasureColumn.UniqueColumnName) && minandMaxValues.ContainsKey("Min_" + classValue.TargetMeasureColumn.UniqueColumnName)) || (classValue.TargetMeasureColumn.UniqueColumnName.Contains(".") && minandMaxValues.ContainsKey("[Measures].[MAX_" + classValue.TargetMeasureColumn.UniqueColumnName.Split('.')[1].Replace("[", string.Empty)) && minandMaxValues.ContainsKey("[Measures].[MIN_" + classValue.TargetMeasureColumn.UniqueColumnName.Split('.')[1].Replace("[", string.Empty))))
                                    {
                                        double colmax = 0;
                                        double colmin = 0;
                                        // The key choice matches the bar helper: plain Min_/Max_
                                        // keys first, then the measures form built from the text
                                        // after the first dot.
                                        bool hasPlainKeys = minandMaxValues.ContainsKey("Max_" + classValue.TargetMeasureColumn.UniqueColumnName) && minandMaxValues.ContainsKey("Min_" + classValue.TargetMeasureColumn.UniqueColumnName);
                                        string maxKey = hasPlainKeys ? "Max_" + classValue.TargetMeasureColumn.UniqueColumnName : "[Measures].[MAX_" + classValue.TargetMeasureColumn.UniqueColumnName.Split('.')[1].Replace("[", string.Empty);
                                        string minKey = hasPlainKeys ? "Min_" + classValue.TargetMeasureColumn.UniqueColumnName : "[Measures].[MIN_" + classValue.TargetMeasureColumn.UniqueColumnName.Split('.')[1].Replace("[", string.Empty);

                                        if (!double.TryParse(Convert.ToString(minandMaxValues[maxKey], CultureInfo.InvariantCulture), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out colmax))
                                            colmax = 0;

                                        if (!double.TryParse(Convert.ToString(minandMaxValues[minKey], CultureInfo.InvariantCulture), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out colmin))
                                            colmin = 0;

                                        double measureValue = 0;

                                        // An unparsable cell counts as 0, which gives a ratio of 0
                                        // (the light color) whenever max is non-zero.
                                        if (!double.TryParse(row[classValue.TargetMeasureColumn.UniqueColumnName.Replace("'", "''")].ToString(), out measureValue))
                                            measureValue = 0;

                                        // With max non-zero the ratio is value/max, so 50 with max
                                        // 200 gives 0.25. With max 0 and a negative min it is
                                        // value/min, and with both bounds 0 it is 1.
                                        double coefficient = (colmax != 0) ? (measureValue) / colmax : (colmin < 0) ? measureValue / colmin : 1;

                                        // For all-negative data the ratio is inverted so that
                                        // values near 0 get the dark end. With min -10, max 0 and
                                        // value -4 the ratio is 0.4 and 0.6 is passed; -10 passes
                                        // 0 (light) and 0 passes 1 (dark).
                                        color = GetGradColor(classValue.GradLightColor, classValue.GradDarkColor, (colmax == 0 && colmin < 0) ? 1 - coefficient : coefficient);

                                        // The gradient payload carries no font flags, unlike the
                                        // threshold payload below.
                                        var keyValuePair = new Dictionary<string, object>();
                                        keyValuePair.Add("Name", classValue.Name);
                                        keyValuePair.Add("Color", color);
                                        keyValuePair.Add("TextColor", classValue.Styles.FontFormats.TextColor);
                                        keyValuePair.Add("FormatType", classValue.FormatType);

                                        row[gridColumnInfo.Columns.UniqueColumnName + "color"] = JsonConvert.SerializeObject(keyValuePair);

                                        classValue.MappingColor = gridColumnInfo.Columns.UniqueColumnName + "color";

                                        // A non-empty gradient color ends the rule scan for this
                                        // row, as a matched threshold rule does.
                                        if (!string.IsNullOrEmpty(color))
                                            break;

                                        continue;
                                    }
                                }

                                // Value and EndValue are the rule's thresholds; EndValue is used
                                // only by Between.
                                double value = classValue.Value, endValue = classValue.EndValue;
                                double comparingValue = 0;

                                // Dimension cells and the rule's Text are upper-cased with the
                                // invariant culture unless the rule is case-sensitive, so "east"
                                // matches "EAST" by default. Measure targets instead parse the
                                // cell with the current culture, and failures count as 0.
                                if (isDimension)
                                {
                                    columnName = row[classValue.TargetMeasureColumn.UniqueColumnName].ToString();
                                    columnName = classValue.IsCaseSensitive ? columnName : columnName.ToUpperInvariant();
                                    text = classValue.IsCaseSensitive ? classValue.Text : classValue.Text.ToUpperInvariant();
                                }
                                else
                                {
                                    if (!double.TryParse(row[classValue.TargetMeasureColumn.UniqueColumnName.Replace("'", "''")].ToString(), out comparingValue))
                                        comparingValue = 0;
                                }

                                // Only Equals and NotEquals compare text for dimensions. The
                                // ordering and Between cases always use comparingValue, which
                                // stays 0 for a dimension. The text cases use columnName, which
                                // stays empty for a measure. A condition type with no case leaves
                                // color empty.
                                switch (conditionType)
                                {
                                    case ConditionalSummaryType.Equals:
                                        color = isDimension ? (columnName.Equals(text)) ? classValue.Styles.BackgroundColor : string.Empty : (comparingValue == value) ? classValue.Styles.BackgroundColor : string.Empty;
                                        break;
                                    case ConditionalSummaryType.LessThan:
                                        color = (comparingValue < value) ? classValue.Styles.BackgroundColor : string.Empty;
                                        break;
                                    case ConditionalSummaryType.LessThanOrEqual:
                                        color = (comparingValue <= value) ? classValue.Styles.BackgroundColor : string.Empty;
                                        break;
                                    case ConditionalSummaryType.GreaterThanOrEqual:
                                        color = (comparingValue >= value) ? classValue.Styles.BackgroundColor : string.Empty;
                                        break;
                                    case ConditionalSummaryType.GreaterThan:
                                        color = (comparingValue > value) ? classValue.Styles.BackgroundColor : string.Empty;
                                        break;
                                    case ConditionalSummaryType.NotEquals:
                                        color = isDimension ? !columnName.Equals(text) ? classValue.Styles.BackgroundColor : string.Empty : comparingValue != value ? classValue.Styles.BackgroundColor : string.Empty;
                                        break;
                                    case ConditionalSummaryType.Between:
                                        // Between is inclusive at both ends: with value 10 and end
                                        // 20, both 10 and 20 get the color.
                                        color = comparingValue >= value && comparingValue <= endValue ? classValue.Styles.BackgroundColor : string.Empty;
                                        break;
                                    case ConditionalSummaryType.Contains:
                                        color = columnName.Contains(text) ? classValue.Styles.BackgroundColor : string.Empty;
                                        break;
                                    case ConditionalSummaryType.NotContains:
                                        color = !columnName.Contains(text) ? classValue.Styles.BackgroundColor : string.Empty;
                                        break;
                                    case ConditionalSummaryType.StartsWith:
                                        // StartsWith and EndsWith ignore case ordinally whatever
                                        // IsCaseSensitive says, while Equals and Contains follow
                                        // the upper-casing above.
                                        color = columnName.StartsWith(text, StringComparison.OrdinalIgnoreCase) ? classValue.Styles.BackgroundColor : string.Empty;
                                        break;
                                    case ConditionalSummaryType.EndsWith:
                                        color = columnName.EndsWith(text, StringComparison.OrdinalIgnoreCase) ? classValue.Styles.BackgroundColor : string.Empty;
                                        break;
                                    default:
                                        break;
                                }

                                // Written whether or not the rule matched, with Color empty when
                                // it did not.
                                var keyValue = new Dictionary<string, object>();
                                keyValue.Add("Name", classValue.Name);
                                keyValue.Add("Color", color);
                                keyValue.Add("TextColor", classValue.Styles.FontFormats.TextColor);
                                keyValue.Add("IsStrikethrough", classValue.Styles.FontFormats.IsStrikethrough);
                                keyValue.Add("IsUnderline", classValue.Styles.FontFormats.IsUnderline);
                                keyValue.Add("IsBold", classValue.Styles.FontFormats.IsBold);
                                keyValue.Add("IsItalic", classValue.Styles.FontFormats.IsItalic);
                                keyValue.Add("FormatType", classValue.FormatType);

                                row[gridColumnInfo.Columns.UniqueColumnName + "color"] = JsonConvert.SerializeObject(keyValue);

                                // MappingColor is set to the color column's name on every
                                // evaluated rule, matched or not.
                                classValue.MappingColor = gridColumnInfo.Columns.UniqueColumnName + "color";

                                // A match stops the scan, so earlier rules cannot overwrite this
                                // cell.
                                if (!string.IsNullOrEmpty(color))
                                    break;
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Gets the grad color
        /// </summary>
        /// <param name="light">Light color</param>
        /// <param name="dark">Dark color</param>
        /// <param name="coefficient">Coefficient</param>
        /// <returns>Color</returns>
        public static string GetGradColor(string light, string dark, double coefficient)
        {
            // Both colors are read as "#RRGGBB": characters 1–2, 3–4 and 5–6 are hex pairs, and a
            // string shorter than seven characters makes Substring throw.
            var red1 = Convert.ToByte(int.Parse(light.Substring(1, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            var green1 = Convert.ToByte(int.Parse(light.Substring(3, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            var blue1 = Convert.ToByte(int.Parse(light.Substring(5, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            var red2 = Convert.ToByte(int.Parse(dark.Substring(1, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            var green2 = Convert.ToByte(int.Parse(dark.Substring(3, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            var blue2 = Convert.ToByte(int.Parse(dark.Substring(5, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            // Negative ratios are treated as 0, which gives the light color.
            if (coefficient < 0)
                coefficient = 0;
            // Each channel moves from light toward dark by the ratio, and Convert.ToByte rounds to
            // the nearest whole number. With light #FFFFFF, dark #000000 and ratio 0.25, each
            // channel is 255 - 63.75 = 191.25, which becomes 191 (BF), so the result is #BFBFBF.
            var rc = Convert.ToByte(red1 + coefficient * (red2 - red1));
            var gc = Convert.ToByte(green1 + coefficient * (green2 - green1));
            var bc = Convert.ToByte(blue1 + coefficient * (blue2 - blue1));
            var rr = Convert.ToByte(Math.Round((decimal)Math.Min((byte)255, System.Math.Max((byte)0, rc))));
            var gr = Convert.ToByte(Math.Round((decimal)Math.Min((byte)255, System.Math.Max((byte)0, gc))));
            var br = Convert.ToByte(Math.Round((decimal)Math.Min((byte)255, System.Math.Max((byte)0, bc))));
            // "#RRGGBB", upper-case hex.
            return "#" + rr.ToString("X2", CultureInfo.InvariantCulture) + gr.ToString("X2", CultureInfo.InvariantCulture) + br.ToString("X2", CultureInfo.InvariantCulture);
        }
    }
}
