/*
 * Turns a query result into gauge data for a dashboard widget. GetWidgetData hands the bound
 * fields and the result table to GetGaugeSeriesValue, which sorts the widget's field containers
 * into actual, target, start, end and series lists. It then builds one GaugeColumn per distinct
 * value of the first series field, or a single column when no series field is bound.
 * GenerateGaugeColumn parses the numbers, derives the range, variance and percentage, and applies
 * measure formatting through CoreConfigurationHelper. The list is returned as a JSON string under
 * the key "data".
 */
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Newtonsoft.Json;
using System;
using System.Globalization;
using Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget.Model;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using System.Data;
using Syncfusion.Dashboard.CoreHelpers;
using Syncfusion.Dashboard.Designer.Logger;
using Syncfusion.Dashboard.CoreHelpers.Widget;
namespace Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget
{
    /// <summary>
    /// Builds gauge widget data. The dashboard container given at construction is the only state
    /// kept, and each column build reads it.
    /// </summary>
    public class GaugeDataBuilder : IWidgetDataProvider
    {
        #region Properties
        /// <summary>
        /// This Property used to set the Dashboard Container.
        /// </summary>
        private Core.DashboardContainer DashboardObject { get; set; }
        #endregion
        /// <summary>
        /// The stored container is later passed to CoreConfigurationHelper when values are
        /// formatted.
        /// </summary>
        public GaugeDataBuilder(Core.DashboardContainer container)
        {
            DashboardObject = container;
        }
        #region Public Methods
        /// <summary>
        /// Only the first WidgetInfo's DataGroupInfo is read, and the result is wrapped in a
        /// dictionary whose single "data" entry holds the serialized gauge list.
        /// </summary>
        public object GetWidgetData(QueryResultTable queryOperationResult, Dictionary<string, string> columnBindings, List<WidgetInfo> widgetInfo, List<DataSourceField> fields, DataSource requiredDs, Core.DashboardContainer DashboardObject, Dictionary<string, object> additionalColumn = null)
        {
            var output = new Dictionary<string, object>();
            output["data"] = GetGaugeSeriesValue(columnBindings, queryOperationResult, widgetInfo.FirstOrDefault().DataGroupInfo, fields, requiredDs);
            return output;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Used to Get the Gauge Series Value
        /// </summary>
        /// <param name="columnBindings">The Column Bindings</param>
        /// <param name="queryOperationResult">The Query Operation Result</param>
        /// <param name="dataGroupInfo">The Data Group Info</param>
        /// <param name="fields">The Fields</param>
        /// <param name="requiredDs">The Required Ds</param>
        /// <returns></returns>
        private object GetGaugeSeriesValue(Dictionary<string, string> columnBindings, QueryResultTable queryOperationResult, List<FieldContainer> dataGroupInfo, List<DataSourceField> fields, DataSource requiredDs)
        {
            // Each list holds the data source fields bound to one gauge role, matched by
            // UniqueColumnName. A field with no match in fields is added as null.
            List<DataSourceField> actualValues = new List<DataSourceField>();
            List<DataSourceField> startValues = new List<DataSourceField>();
            List<DataSourceField> endValues = new List<DataSourceField>();
            List<DataSourceField> targetValues = new List<DataSourceField>();
            List<DataSourceField> series0 = new List<DataSourceField>();
            // Keyed by the bound column name from columnBindings, not by UniqueColumnName, so
            // GenerateGaugeColumn can look formatting up by the same bound names it reads values
            // with.
            Dictionary<string, MeasureFormatting> measureFormatting = new Dictionary<string, MeasureFormatting>();
            // An ActualValue container is expected to exist, because FieldInfos is read from it
            // directly. Formatting is recorded only for fields that carry a MeasureFormatting.
            foreach (var column in dataGroupInfo.Where(i => i.Name == FieldContainerCategory.ActualValue.ToString()).FirstOrDefault().FieldInfos)
            {
                actualValues.Add(fields.Where(i => i.UniqueColumnName == column.UniqueColumnName).FirstOrDefault());
                if (column.MeasureFormatting != null)
                { measureFormatting.Add(columnBindings[column.UniqueColumnName], column.MeasureFormatting); }
            }
            // Series fields split the result into several gauges. Their formatting goes into the
            // same dictionary under their bound names.
            foreach (var row in dataGroupInfo.Where(i => i.Name == FieldContainerCategory.Series0Column.ToString())?.FirstOrDefault()?.FieldInfos)
            {
                series0.Add(fields.Where(i => i.UniqueColumnName == row.UniqueColumnName).FirstOrDefault());
                if (row.MeasureFormatting != null)
                { measureFormatting.Add(columnBindings[row.UniqueColumnName], row.MeasureFormatting); }
            }
            // Start and end containers are optional. They are only read when present, so widgets
            // without them get empty lists and zero values later.
            if (dataGroupInfo.Any(i => i.Name == FieldContainerCategory.StartValue.ToString()))
            {
                foreach (var value in dataGroupInfo.Where(i => i.Name == FieldContainerCategory.StartValue.ToString()).FirstOrDefault().FieldInfos)
                {
                    startValues.Add(fields.Where(i => i.UniqueColumnName == value.UniqueColumnName).FirstOrDefault());
                }
            }
            if (dataGroupInfo.Any(i => i.Name == FieldContainerCategory.EndValue.ToString()))
            {
                foreach (var column in dataGroupInfo.Where(i => i.Name == FieldContainerCategory.EndValue.ToString()).FirstOrDefault().FieldInfos)
                {
                    endValues.Add(fields.Where(i => i.UniqueColumnName == column.UniqueColumnName).FirstOrDefault());
                }
            }
            // A TargetValue container is expected to exist, in the same way as the actual
            // container.
            foreach (var row in dataGroupInfo.Where(i => i.Name == FieldContainerCategory.TargetValue.ToString()).FirstOrDefault().FieldInfos)
            {
                targetValues.Add(fields.Where(i => i.UniqueColumnName == row.UniqueColumnName).FirstOrDefault());
            }
            List<GaugeColumn> output = new List<GaugeColumn>();
            // Placeholder data is returned only when there is no result and no actual field. A
            // null result together with an actual field gives the empty list.
            if (queryOperationResult == null && actualValues.Count <= 0)
            {

                output.Add(GetGaugeDefaultValue());
            }
            else if (queryOperationResult?.Rows?.Count > 0)
            {
                if (series0.Count > 0)
                {
                    // Only the first series field is used to group rows, even if several are
                    // bound.
                    string series0ColumnName = series0[0].UniqueColumnName;
                    // One gauge is produced for each distinct value of the series column. Its text
                    // form later becomes the gauge title.
                    foreach (var rowValues in queryOperationResult?.Rows?.Select(i => i.GetValue(series0ColumnName)).Distinct())
                    {
                        // A new table with the same columns is built for each series value, so
                        // GenerateGaugeColumn sees only that group's rows.
                        var ds = new QueryResultTable();
                        foreach (var column in queryOperationResult.Columns)
                        {
                            ds.AddColumn(column.ColumnName, column.DataType, null);
                        }
                        // The rows copied here are those whose series cell is the same object as
                        // the current group value, as tested by ==.
                        foreach (var row in queryOperationResult.Rows.Where(r => r.GetValue(series0ColumnName) == rowValues))
                        {
                            ds.AddRow(row.ItemArray());
                        }
                        output.Add(GenerateGaugeColumn(ds, columnBindings, dataGroupInfo, actualValues, startValues, endValues, targetValues, requiredDs, measureFormatting, rowValues.ToString()));
                    }
                }
                else
                {
                    // Without a series field the whole result feeds a single gauge with an empty
                    // title.
                    output.Add(GenerateGaugeColumn(queryOperationResult, columnBindings, dataGroupInfo, actualValues, startValues, endValues, targetValues, requiredDs, measureFormatting, string.Empty));
                }

            }
            // The list is serialized here, so callers receive a JSON string rather than
            // GaugeColumn objects.
            return JsonConvert.SerializeObject(output);
        }

        /// <summary>
        /// Used to get minimum value
        /// </summary>
        /// <param name="actualValue">Actua Value</param>
        /// <param name="targetValue">Target value</param>
        /// <param name="startValue">Start Value</param>
        /// <param name="endValue">End Value</param>
        /// <returns>Minimum Value</returns>
        private double getMinimumVal(double actualValue, double targetValue, double startValue, double endValue)
        {
            var minVal = 0.0;
            // The minimum is the smallest of start, actual and target. Example: actual 40, target
            // 60, start 50 gives 40. The end value is not used here.
            minVal = Math.Min(startValue, Math.Min(actualValue, targetValue));
            return minVal;
        }

        /// <summary>
        /// Used to get maximum value
        /// </summary>
        /// <param name="actualValue">Actua Value</param>
        /// <param name="targetValue">Target value</param>
        /// <param name="startValue">Start Value</param>
        /// <param name="endValue">End Value</param>
        /// <returns>Maximum Value</returns>
        private double getMaximumVal(double actualValue, double targetValue, double startValue, double endValue)
        {
            var maxVal = 0.0;
            // The end value only raises the maximum. Example: actual 40, target 60, start 50, end
            // 90 gives 90. With no end field it is 0 and the largest of start, actual and target
            // wins.
            maxVal = Math.Max(startValue, Math.Max(endValue, Math.Max(Math.Max(startValue, actualValue), targetValue)));
            return maxVal;
        }

        /// <summary>
        /// Used to Generate Gauge Column
        /// </summary>
        /// <param name="data">The Data</param>
        /// <param name="columnBindings">The Column Bindings</param>
        /// <param name="dataGroupInfo">The Data Group Info</param>
        /// <param name="actualValues">The Actual Values</param>
        /// <param name="startValues">The Start Values</param>
        /// <param name="endValues">The End Values</param>
        /// <param name="targetValues">The Target Values</param>
        /// <param name="requiredDs">The Required Ds</param>
        /// <param name="measureFormatting">The Measure Formatting</param>
        /// <returns></returns>
        private GaugeColumn GenerateGaugeColumn(QueryResultTable data, Dictionary<string, string> columnBindings, List<FieldContainer> dataGroupInfo, List<DataSourceField> actualValues, List<DataSourceField> startValues, List<DataSourceField> endValues, List<DataSourceField> targetValues, DataSource requiredDs, Dictionary<string, MeasureFormatting> measureFormatting, string seriesValue)
        {
            // These hold the bound column names of the first actual and target fields, or an empty
            // string when none is bound. They serve as keys into measureFormatting.
            string actualValue = actualValues?.Count > 0 ? columnBindings[actualValues.FirstOrDefault().UniqueColumnName] : "";
            string targetValue = targetValues?.Count > 0 ? columnBindings[targetValues.FirstOrDefault().UniqueColumnName] : "";
            if (startValues?.Count > 0)
            { string startValue = columnBindings[startValues.FirstOrDefault().UniqueColumnName]; }
            if (endValues?.Count > 0)
            { string endValue = columnBindings[endValues.FirstOrDefault().UniqueColumnName]; }
            // Formatting is taken from the actual field, or from the target field when the actual
            // field has none. The one chosen formatting is then used for every value in this
            // gauge, including start and end.
            MeasureFormatting formattingInfo = null;
            if (measureFormatting.ContainsKey(actualValue.ToString()))
                formattingInfo = measureFormatting[actualValue.ToString()];
            else if (measureFormatting.ContainsKey(targetValue.ToString()))
                formattingInfo = measureFormatting[targetValue.ToString()];
            CoreConfigurationHelper coreConfigurationHelper=new CoreConfigurationHelper(DashboardObject);

            // The loop returns on its first row, so each gauge reflects only the first row of its
            // table.
            foreach (QueryResultRow row in data.Rows)
            {
                // Each value stays 0 when its field is not bound, its cell is DBNull, or the text
                // fails to parse, since TryParse writes 0 on failure.
                double actualValueDouble = 0;
                double targetValueDouble = 0;
                double startValueDouble = 0;
                double endValueDouble = 0;
                if ((actualValues?.Count > 0) && (row[actualValues.First().UniqueColumnName] != DBNull.Value))
                {
                    // The invariant culture with NumberStyles.Any reads the text the same way on
                    // every server locale. The cell is turned into text with the invariant culture
                    // as well, so numeric cells are read back reliably.
                    double.TryParse(Convert.ToString(row[actualValues.First().UniqueColumnName], CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out actualValueDouble);
                }
                if ((targetValues?.Count > 0) && (row[targetValues.First().UniqueColumnName] != DBNull.Value))
                {
                    double.TryParse(Convert.ToString(row[targetValues.First().UniqueColumnName], CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out targetValueDouble);
                }

                if ((startValues?.Count > 0) && (row[startValues.First().UniqueColumnName] != DBNull.Value))
                {
                    double.TryParse(Convert.ToString(row[startValues.First().UniqueColumnName], CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out startValueDouble);
                }

                if ((endValues?.Count > 0) && (row[endValues.First().UniqueColumnName] != DBNull.Value))
                {
                    double.TryParse(Convert.ToString(row[endValues.First().UniqueColumnName], CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out endValueDouble);
                }
                // Example: actual 40, target 60, start 50, end 90 gives minimum 40 and maximum 90.
                double minimumValue = getMinimumVal(actualValueDouble, targetValueDouble, startValueDouble, endValueDouble);
                double maximumValue = getMaximumVal(actualValueDouble, targetValueDouble, startValueDouble, endValueDouble);
                GaugeColumn output = new GaugeColumn()
                {
                    ActualValue = actualValueDouble,
                    TargetValue = targetValueDouble,
                    MinimumValue = minimumValue,
                    MaximumValue = maximumValue,
                    StartValue = startValueDouble,
                    EndValue = endValueDouble
                };
                // With a target but no actual field, the actual mirrors the target. The variance
                // is then 0 and the percentage is 100%.
                if (actualValues?.Count == 0 && targetValues?.Count > 0)
                {
                    output.ActualValue = targetValueDouble;

                }

                // Variance is actual minus target. Example: actual 45 and target 60 give -15.
                var varience = output.ActualValue - output.TargetValue;
                output.Varience = varience;

                // The percentage is the absolute actual-to-target ratio times 100, rounded to a
                // whole number with Math.Round's default midpoint rule. Example: 45 over 60 gives
                // "75%". A zero target gives "100%" and avoids dividing by zero.
                string percentOfVarience = Convert.ToString(output.TargetValue != 0 ? (Math.Round(Math.Abs(output.ActualValue / output.TargetValue) * 100)) : 100, CultureInfo.InvariantCulture) + "%";
                output.PercentOfVarience = percentOfVarience;

                // Formatted strings are filled only when some formatting was found. Otherwise the
                // Formatted properties keep whatever GaugeColumn defaults to.
                if (formattingInfo != null)
                {
                    bool isActualField = actualValues?.Count > 0;
                    bool isTargetField = targetValues?.Count > 0;
                    bool isStartValue = startValues?.Count > 0;
                    bool isEndValue = endValues?.Count > 0;
                    var getFormattedActualValue = new List<object>();
                    var getFormattedTargetValue = new List<object>();
                    var getFormattedStartValue = new List<object>();
                    var getFormattedEndValue = new List<object>();
                    if (isActualField)
                    {
                        // GetFormattedValue returns a list, and its first element is used as the
                        // display text.
                        getFormattedActualValue = coreConfigurationHelper.GetFormattedValue((Convert.ToDecimal(output.ActualValue)), formattingInfo);
                        output.FormattedActualValue = getFormattedActualValue[0].ToString();
                    }
                    if (isTargetField)
                    {
                        getFormattedTargetValue = coreConfigurationHelper.GetFormattedValue((Convert.ToDecimal(output.TargetValue)), formattingInfo);
                        output.FormattedTargetValue = getFormattedTargetValue[0].ToString();
                    }
                    if (isStartValue)
                    {
                        getFormattedStartValue = coreConfigurationHelper.GetFormattedValue((Convert.ToDecimal(output.StartValue)), formattingInfo);
                    }
                    if (isEndValue)
                    {
                        getFormattedEndValue = coreConfigurationHelper.GetFormattedValue((Convert.ToDecimal(output.EndValue)), formattingInfo);
                    }
                    // The variance uses GetFormattedText, which returns the text directly rather
                    // than a list.
                    output.FormattedVarience = coreConfigurationHelper.GetFormattedText(Convert.ToDecimal(output.Varience), formattingInfo);
                    // The result is the formatted variance followed by the percentage in
                    // parentheses, for example the formatted -15 followed by " (75%)".
                    output.FormattedVarienceOfVarience = output.FormattedVarience + " (" + percentOfVarience + ")";
                }
                // The title is the series group value, or empty when there is no series field.
                output.Title = seriesValue;
                return output;
            }
            // Reached only when the table has no rows, and gives a blank GaugeColumn.
            return new GaugeColumn();
        }

        /// <summary>
        /// Used to Get Gauge Default Value
        /// </summary>
        /// <returns></returns>
        private GaugeColumn GetGaugeDefaultValue()
        {
            // Placeholder gauge shown when there is neither data nor a bound actual field: actual
            // 40 and target 60 on a 0 to 100 scale.
            return new GaugeColumn() { ActualValue = 40, TargetValue = 60, MaximumValue = 100, MinimumValue = 0 };
        }
        #endregion

    }
}
