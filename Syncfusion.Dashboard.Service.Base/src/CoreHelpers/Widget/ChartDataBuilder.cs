/*
 * Turns a query result table into chart series for a dashboard widget and returns them in a
 * dictionary under the "Data" key, as a list of JSON strings with one string per series.
 * GetWidgetData reads the chart type of the first widget info and sends Cartesian types to
 * getCatersianChartSeriesValues. It sends pie, pyramid, funnel and doughnut to
 * getProportionChartSeriesValues. Both read the Column, Row and Value containers of the data group
 * info and split the table by distinct row values. Each slice goes to a serializer. For 100%
 * stacked charts the Cartesian serializer precomputes absolute totals per category, and TotalValue
 * looks them up for each point, while the "(Blanks)" marker is shown as "(Null)".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.CoreHelpers;
using Syncfusion.Dashboard.Core.Connection;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.CoreHelpers.Widget;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using System.Globalization;
using Separator = Syncfusion.Dashboard.Base.Data.Separators;
using System.Web.Script.Serialization;
using System.Data.SqlClient;
using System.Data.Common;
using Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget.Model;

namespace Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget
{
    /// <summary>
    /// Builds and returns chart data
    /// </summary>
    public class ChartDataBuilder : IWidgetDataProvider
    {
        /// <summary>
        /// Gets or sets an instance of DashboardContainer
        /// </summary>
        DashboardContainer DashboardObject
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container">An instance of DashboardContainer</param>
        public ChartDataBuilder(DashboardContainer container)
        {
            // The serializers build a CoreConfigurationHelper from this container each time they
            // format a measure value.
            this.DashboardObject = container;
        }

        /// <summary>
        /// This method is used to get widget data
        /// </summary>
        /// <param name="queryOperationResult">Instance of queryOperationResult</param>
        /// <param name="columnBindings">A dictionary value for column bindings</param>
        /// <param name="widgetInfo">A list of widgetInfo value</param>
        /// <param name="fields">A list of fields from data source</param>
        /// <param name="requiredDs">A value of requiredDs</param>
        /// <param name="DashboardObject">A value of DashboardObject</param>
        /// <param name="additionalColumn">Additional column</param>
        public object GetWidgetData(QueryResultTable queryOperationResult, Dictionary<string, string> columnBindings, List<WidgetInfo> widgetInfo, List<DataSourceField> fields, DataSource requiredDs, DashboardContainer DashboardObject, Dictionary<string, object> additionalColumn = null)
        {
            // Stays empty when the parsed category is not one of those handled by the switch
            // below, so the caller then gets a dictionary with no "Data" key.
            Dictionary<string, object> chartDictionary = new Dictionary<string, object>();
            // widgetInfo must hold at least one entry: FirstOrDefault returns null on an empty
            // list and reading ChartType from it throws. Only the first entry's ChartType and
            // DataGroupInfo are used.
            String widgetName = widgetInfo.FirstOrDefault().ChartType;
            // Removing spaces turns a display name such as "Stacked Column" into "StackedColumn",
            // so it can match a ChartCategory member name.
            widgetName = widgetName.Replace(" ", "");
            // After spaces are removed the 100% names still begin with a digit and contain '%',
            // which no enum member name can, so they are mapped to the members that end in 100.
            switch (widgetName)
            {
                case "100%StackedBar":
                    widgetName = ChartCategory.StackedBar100.ToString();
                    break;
                case "100%StackedColumn":
                    widgetName = ChartCategory.StackedColumn100.ToString();
                    break;
                case "100%StackedArea":
                    widgetName = ChartCategory.StackedArea100.ToString();
                    break;
            }
            // Enum.Parse is case-sensitive here and throws ArgumentException for any name that is
            // not a ChartCategory member.
            ChartCategory categoryChart = (ChartCategory)Enum.Parse(typeof(ChartCategory), widgetName);
            switch (categoryChart)
            {
                case ChartCategory.Area:
                case ChartCategory.Line:
                case ChartCategory.Spline:
                case ChartCategory.Column:
                case ChartCategory.Scatter:
                case ChartCategory.SplineArea:
                case ChartCategory.Bar:
                case ChartCategory.StackedArea:
                case ChartCategory.StackedArea100:
                case ChartCategory.StackedColumn:
                case ChartCategory.StackedColumn100:
                case ChartCategory.StackedBar:
                case ChartCategory.StackedBar100:
                case ChartCategory.ComboChart:
                    // Cartesian charts get one serialized series per measure, or per pair of row
                    // value and measure.
                    chartDictionary.Add("Data", getCatersianChartSeriesValues(columnBindings, categoryChart, queryOperationResult, widgetInfo.FirstOrDefault().DataGroupInfo, fields));
                    break;
                case ChartCategory.Pie:
                case ChartCategory.Pyramid:
                case ChartCategory.Funnel:
                case ChartCategory.Doughnut:
                    List<object> titles;
                    // Proportion charts also fill titles with one caption per series. Only the
                    // series list returned by the method is stored under "Data".
                    chartDictionary.Add("Data", getProportionChartSeriesValues(columnBindings, categoryChart, queryOperationResult, widgetInfo.FirstOrDefault().DataGroupInfo, fields, out titles));
                    break;
            }
            return chartDictionary;
        }

        /// <summary>
        /// This method is used to get catersian series values
        /// </summary>
        /// <param name="columnBindings">A dictionary value for column bindings</param>
        /// <param name="IsMultiMeasureSeries">A Boolean value to check multi-Measure series</param>
        /// <param name="widget">Chart category</param>
        /// <param name="table">A value of QueryResultTable </param>
        /// <param name="valueField">A value of DataSourceField</param>
        /// <param name="measureformat">A value of measure format</param>
        /// <param name="measureField">A list of DataSourceField</param>
        /// <param name="columnField">A value of column field</param>
        /// <param name="rowValues">A value of row values</param>
        /// <param name="rowField">A value of row field</param>
        /// <param name="columnValues">Column values</param>
        /// <param name="fullTable">QueryResultTable instance</param>
        /// <param name="defaultPoints">Default points as IEnumerable</param>
        private object getCartesianseriesValues(Dictionary<string, string> columnBindings, bool IsMultiMeasureSeries, ChartCategory widget, QueryResultTable table, DataSourceField valueField, MeasureFormatting measureformat, List<DataSourceField> measureField, DataSourceField columnField = null, string rowValues = null, DataSourceField rowField = null, IEnumerable<object> columnValues = null, QueryResultTable fullTable = null, IEnumerable<object> defaultPoints = null)
        {
            // totalValue is the sum of the absolute values of this measure over the rows of the
            // slice. Null, DBNull and text that does not parse count as 0, so values 5, -3 and
            // "abc" give 8. It becomes originX and totalValue for every chart except the 100%
            // stacked ones.
            double convertedvalue;
            double totalValue = 0;
            totalValue += table.Rows.Sum(i => Math.Abs(i[valueField.UniqueColumnName] != DBNull.Value && i[valueField.UniqueColumnName] != null ? (double.TryParse(i[valueField.UniqueColumnName].ToString(), out convertedvalue) ? convertedvalue : 0 ): 0));
            // columnBindings maps a field's unique column name to its display name, and a missing
            // key throws KeyNotFoundException. The display name becomes the series legend and part
            // of its name.
            string valueFieldColName = columnBindings[valueField.UniqueColumnName];
            string columnFieldColName = (columnField != null) ? columnBindings[columnField.UniqueColumnName] : (string)null;
            string rowFieldColName = (rowField != null) ? columnBindings[rowField.UniqueColumnName] : (string)null;
            // coreHelper turns each raw measure into its display text, using the measure's
            // formatting.
            CoreConfigurationHelper coreHelper = new CoreConfigurationHelper(DashboardObject);
            // sumValueForStack is filled only for 100% stacked charts that have measures but no
            // column or row field. Elsewhere it stays 0 and serves only as the fallback in
            // TotalValue.
            double sumValueForStack = 0;
            // stackedSeriesValues maps a category key (a column value or a measure name) to the
            // absolute total of that category's stack. TotalValue reads it to give each point the
            // total of its own stack.
            Dictionary<string, object> stackedSeriesValues = new Dictionary<string, object>();
            // When a row field is given, rowValues must not be null, and "(Blanks)" becomes
            // "(Null)" for display. Without a row field, rowValues is forced to null so the series
            // is named after the measure alone.
            rowValues = rowField != null ? (rowValues.Equals("(Blanks)") ? "(Null)" : rowValues) : null;
            // Only the 100% variants need stack totals, because each of their points is measured
            // against the stack it belongs to.
            if (widget == ChartCategory.StackedColumn100 || widget == ChartCategory.StackedBar100 || widget == ChartCategory.StackedArea100)
            {
                // With measures only, every point shares one grand total. For two measures over
                // rows (2, 3) and (4, -1), the sum is 2+4+3+1 = 10.
                if (measureField != null && columnField == null && rowField == null)
                {
                    sumValueForStack = 0;
                    for (int i = 0; i < measureField.Count; i++)
                    {
                        foreach (var value in table.Rows)
                        {
                            double sumValue = value[measureField[i].UniqueColumnName] != DBNull.Value && value[measureField[i].UniqueColumnName] != "(Null)" && value[measureField[i].UniqueColumnName] != "(Blanks)" ? Convert.ToDouble(value[measureField[i].UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                            sumValueForStack += Math.Abs(sumValue);
                        }
                    }
                }
                else if (measureField != null && columnField != null && rowField == null)
                {
                    // Distinct compares the boxed column values with their default equality, so
                    // the int 1 and the string "1" stay separate entries.
                    IEnumerable<object> columnDistinctValues = columnField == null ? new List<object>() : table.Rows.Select(i => (i[columnField?.UniqueColumnName])).Distinct();
                    var selectedColumnName = columnField != null ? columnField.UniqueColumnName : null;
                    foreach (var col in columnDistinctValues)
                    {
                        double sumValue = 0;
                        QueryResultTable updatedTable = new QueryResultTable(table);
                        // Rows whose column value equals col are added to updatedTable, and the
                        // measure sums below read only updatedTable.
                        foreach (var itemRow in table.Rows.Where(r => r[columnField.UniqueColumnName].Equals(col)))
                        {
                            updatedTable.AddRow(itemRow.ItemArray());
                        }
                        for (int i = 0; i < measureField.Count; i++)
                        {
                            foreach (var value in updatedTable.Rows)
                            {
                                double val = value[measureField[i].UniqueColumnName] != DBNull.Value && value[measureField[i].UniqueColumnName] != "(Null)" && value[measureField[i].UniqueColumnName] != "(Blanks)" ? Convert.ToDouble(value[measureField[i].UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                                sumValue += Math.Abs(val);
                            }
                        }
                        // A zero total is stored as 1. TotalValue treats 0 as "not found" and
                        // would otherwise return the fallback sumValueForStack, which is 0 on this
                        // path.
                        if (sumValue == 0)
                        {
                            sumValue = 1;
                        }
                        // Dictionary.Add throws if two distinct column values have the same
                        // ToString text.
                        stackedSeriesValues.Add(col.ToString(), sumValue);
                    }

                }
                else if (measureField != null && columnField == null && rowField != null)
                {
                    // fullTable must be non-null on this path. The row-split caller in
                    // getCatersianChartSeriesValues always passes the whole table.
                    foreach (var item in measureField)
                    {
                        double sumValue = 0;
                        foreach (var value in fullTable.Rows)
                        {
                            double val = value[item.UniqueColumnName] != DBNull.Value && value[item.UniqueColumnName] != "(Null)" && value[item.UniqueColumnName] != "(Blanks)" ? Convert.ToDouble(value[item.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                            sumValue += Math.Abs(val);
                        }
                        if (sumValue == 0)
                        {
                            sumValue = 1;
                        }
                        stackedSeriesValues.Add(item.Name, sumValue);
                    }
                }
                else
                {
                    // Reached with both a column and a row field. Distinct column values come from
                    // the slice, but each total is summed over fullTable, so the stack for "East"
                    // covers every row value, not only the current one.
                    IEnumerable<object> columnDistinctValues = columnField == null ? new List<object>() : table.Rows.Select(i => (i[columnField?.UniqueColumnName])).Distinct();
                    var selectedColumnName = columnField != null ? columnField.UniqueColumnName : null;
                    foreach (var col in columnDistinctValues)
                    {
                        double sumvalue = 0;
                        QueryResultTable updatedTable = new QueryResultTable(fullTable);
                        foreach (var itemRow in fullTable.Rows.Where(r => r[columnField.UniqueColumnName].Equals(col)))
                        {
                            updatedTable.AddRow(itemRow.ItemArray());
                        }
                        for (int i = 0; i < measureField.Count; i++)
                        {
                            foreach (var value in updatedTable.Rows)
                            {
                                // This branch also treats a null measure as 0, alongside DBNull
                                // and the two blank markers.
                                double val = value[measureField[i].UniqueColumnName] != DBNull.Value && value[measureField[i].UniqueColumnName] != null && value[measureField[i].UniqueColumnName] != "(Blanks)" && value[measureField[i].UniqueColumnName] != "(Null)" ? Convert.ToDouble(value[measureField[i].UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                                sumvalue += Math.Abs(val);
                            }
                        }
                        if (sumvalue == 0)
                        {
                            sumvalue = 1;
                        }
                        stackedSeriesValues.Add(col.ToString(), sumvalue);
                    }
                }
            }
            // seriesValues is a deferred query. It is evaluated only when AddRange enumerates it
            // below.
            IEnumerable<object> seriesValues = null;
            {
                seriesValues = table.Rows.Select((QueryResultRow row) =>
                {
                    decimal decimalResult;
                    double measureResult;
                    // The display text comes from decimal.TryParse with the current culture, and a
                    // failed parse formats as 0. A null or DBNull measure shows as the literal
                    // "0".
                    string formattedValue = row[valueField.UniqueColumnName] != DBNull.Value && row[valueField.UniqueColumnName] != null ? coreHelper.GetFormattedText(decimal.TryParse(row[valueField.UniqueColumnName].ToString(), out decimalResult) ? decimalResult : 0, measureformat) : "0";
                    // The x label is the measure's Name for multi-measure series and "Grand Total"
                    // when there is no column field. Otherwise it is the column value, where NaN
                    // becomes "0" and "(Blanks)" becomes "(Null)".
                    var seriesValue = IsMultiMeasureSeries ? valueField.Name : (columnField == null) ? "Grand Total" : (row[columnField.UniqueColumnName].Equals(double.NaN)) ? "0" : row[columnField.UniqueColumnName].Equals("(Blanks)") ? "(Null)" : row[columnField.UniqueColumnName].ToString();
                    double convertedMeasureval = row[valueField.UniqueColumnName] != DBNull.Value && row[valueField.UniqueColumnName] != null ? double.TryParse(row[valueField.UniqueColumnName].ToString(), out measureResult) ? measureResult : 0 : 0;
                    // For 100% stacked charts, originX is the total of the point's own category. A
                    // point with x "East" and y 10, where "East" sums to 15, gets originX 15.
                    // Other charts get the slice total computed at the top.
                    return new { x = seriesValue, y = convertedMeasureval, text = formattedValue, originX = (widget == ChartCategory.StackedColumn100 || widget == ChartCategory.StackedBar100 || widget == ChartCategory.StackedArea100) ? TotalValue(stackedSeriesValues, seriesValue, convertedMeasureval, sumValueForStack) : totalValue, originText = formattedValue };
                });

                // The zero-valued default points come first and the real points follow. This gives
                // the series an entry for every distinct column value in the whole table, even one
                // missing from this slice.
                if (defaultPoints != null)
                    seriesValues = defaultPoints.Concat(seriesValues);
            }
            // Split by row, the series is named "row (measure)": row "2020" and measure "Sales"
            // give name "2020 (Sales)" and tooltipFormat "2020(Sales)" (no space). Without a row
            // field, both are just "Sales".
            var serializerPalette = new
            {
                points = new List<object>(),
                name = (rowField == null) ? valueFieldColName : (rowValues + " (" + valueFieldColName + ")"),
                tooltipFormat = (rowField == null) ? valueFieldColName : (rowValues + "(" + valueFieldColName + ")"),
                title = rowValues,
                legend = valueFieldColName,
                colorValue = valueField.UniqueColumnName,
                totalValue = (widget == ChartCategory.StackedColumn100 || widget == ChartCategory.StackedBar100 || widget == ChartCategory.StackedArea100) ? sumValueForStack : totalValue,
            };
            // AddRange enumerates the deferred query, so the row lambda above, and TotalValue for
            // stacked charts, run at this point.
            serializerPalette.points.AddRange(seriesValues);
            // The series is returned as a JSON string, so "Data" ends up as a list of JSON strings
            // rather than nested objects.
            return JsonConvert.SerializeObject(serializerPalette);
        }

        /// <summary>
        /// This method is used to find the totalValue
        /// </summary>
        /// <param name="dict">Dictionary type variable </param>
        /// <param name="x">x type Object </param>
        /// <param name="y">y type Double </param>
        /// <param name="totalValue">totalValue type Double types</param>
        private static double TotalValue(Dictionary<string, object> dict, object x, double y, double totalValue)
        {
            // The method scans the dictionary in order and takes the first key whose text equals
            // x. Keys are compared as "(Null)" when they read "(Blanks)", matching how x was
            // normalized.
            string dictionaryCategory;
            double valueInDictionary;
            double convertedTotalValueInDictionary = 0;
            foreach (KeyValuePair<string, object> item in dict)
            {
                dictionaryCategory = item.Key;
                dictionaryCategory = dictionaryCategory.Equals("(Blanks)") ? "(Null)" : dictionaryCategory;
                // Stored values are doubles, so the conversion succeeds. The invariant culture
                // only matters if a string ever ends up in the dictionary.
                valueInDictionary = Convert.ToDouble(item.Value, CultureInfo.InvariantCulture);
                if ((dictionaryCategory).ToString().Equals(x.ToString()))
                {
                    convertedTotalValueInDictionary = valueInDictionary;
                    break;
                }
            }
            // The builders store 1 for a zero total, so 0 here means no key matched. With dict
            // {"East": 15, "West": 1}, x "West" returns 1 and x "North" returns the fallback
            // totalValue.
            if (convertedTotalValueInDictionary == 0)
                convertedTotalValueInDictionary = totalValue;
            return convertedTotalValueInDictionary;
        }

        /// <summary>
        /// This method is used to get the catersian chart series values
        /// </summary>
        /// <param name="columnBindings">A dictionary value for column bindings</param>
        /// <param name="widget">Chart Category</param>
        /// <param name="table">A value of QueryResultTable</param>
        /// <param name="dataGroupInfo">A list of FieldContainer</param>
        /// <param name="fields">A list of datasourcefields</param>
        private IEnumerable<object> getCatersianChartSeriesValues(Dictionary<string, string> columnBindings, ChartCategory widget, QueryResultTable table, List<FieldContainer> dataGroupInfo, List<DataSourceField> fields)
        {
            // catersianPoints collects one JSON string per series, in the order the loops below
            // produce them.
            List<object> catersianPoints = new List<object>();
            List<DataSourceField> columnFields = new List<DataSourceField>();
            List<DataSourceField> rowFields = new List<DataSourceField>();
            List<DataSourceField> valueFields = new List<DataSourceField>();
            Dictionary<string, MeasureFormatting> measureformat = new Dictionary<string, MeasureFormatting>();
            // An empty dataGroupInfo leaves every field list empty, so the method falls through to
            // the empty result at the end.
            if (dataGroupInfo.Count > 0)
            {
                // Each field info is looked up in fields by unique column name, and a name with no
                // match adds null to the list. The Row and Value containers must exist, because
                // their FieldInfos are read without a null check.
                foreach (var column in dataGroupInfo.Where(i => i.Name == FieldContainerCategory.Column.ToString())
                    .FirstOrDefault()?.FieldInfos)
                {
                    columnFields.Add(fields.Where(i => i.UniqueColumnName == column.UniqueColumnName)
                        .FirstOrDefault());
                }
                foreach (var row in dataGroupInfo.Where(i => i.Name == FieldContainerCategory.Row.ToString())
                    .FirstOrDefault().FieldInfos)
                {
                    rowFields.Add(fields.Where(i => i.UniqueColumnName == row.UniqueColumnName)
                        .FirstOrDefault());
                }
                foreach (var value in dataGroupInfo.Where(i => i.Name == FieldContainerCategory.Value.ToString())
                    .FirstOrDefault().FieldInfos)
                {
                    valueFields.Add(fields.Where(i => i.UniqueColumnName == value.UniqueColumnName)
                        .FirstOrDefault());
                    // Formatting is keyed by unique column name, so two value entries with the
                    // same column name make Add throw.
                    measureformat.Add(value.UniqueColumnName, value.MeasureFormatting);
                }
            }
            // With a row field, there is one series per pair of row value and measure. Rows 2020
            // and 2021 with measures Sales and Cost give four series: 2020-Sales, 2020-Cost,
            // 2021-Sales, 2021-Cost.
            if (valueFields.Count >= 1 && rowFields.Count >= 1 && table != null)
            {
                // hasNoColumnField is passed as IsMultiMeasureSeries, so without a column field
                // each point's x is the measure's Name, and with one it is the column value.
                var hasNoColumnField = columnFields.Count > 0 ? false : true;
                // Only the first row field splits the data. Any further row fields are ignored.
                IEnumerable<object> rowDistinctValues = table.Rows.Select(i => (i[rowFields[0]?.UniqueColumnName])).Distinct();
                // The distinct row values are reordered using the first row field's date function
                // and sort order.
                rowDistinctValues = GetSeriesValuesForSorting(rowDistinctValues, rowFields);
                // Column values are taken from the whole table, not from a slice, so the default
                // points cover every category that any row value has.
                IEnumerable<object> columnDistinctValues = columnFields.Count > 0 ? table.Rows.Select(i => (i[columnFields[0]?.UniqueColumnName])).Distinct() : null;
                foreach (var rowValues in rowDistinctValues)
                {
                    foreach (var valueField in valueFields)
                    {
                        QueryResultTable updatedTable = new QueryResultTable(table);
                        // Rows are matched to the current row value with object Equals, so the
                        // value's type must match the cells exactly.
                        foreach (var itemRow in table.Rows.Where(r => r[rowFields[0]?.UniqueColumnName].Equals(rowValues)))
                        {
                            updatedTable.AddRow(itemRow.ItemArray());
                        }
                        IEnumerable<object> defaultpoints = null;
                        // Only the series of the first measure gets the zero-valued default points
                        // for every column value.
                        if (valueFields[0].UniqueColumnName == valueField.UniqueColumnName && columnDistinctValues != null)
                        {
                            defaultpoints = getDefaultPoints(columnDistinctValues, valueField);
                        }
                        // The whole table is passed as fullTable, and the 100% stacked branches
                        // that have a row field sum their totals from it.
                        var serializedValues = getCartesianseriesValues(columnBindings, hasNoColumnField, widget, updatedTable, valueField, measureformat[valueField.UniqueColumnName], valueFields, columnFields?.Count >= 1 ? (columnFields[0]) : null, rowValues?.ToString(), rowFields?.Count >= 1 ? (rowFields[0]) : null, columnDistinctValues, table, defaultpoints);
                        catersianPoints.Add(serializedValues);
                    }
                }
            }
            else if (valueFields.Count >= 1 && table != null)
            {
                // Without a row field, each measure becomes one series over the whole table.
                // IsMultiMeasureSeries is false, so x is the column value, or "Grand Total"
                // without a column field.
                foreach (var valueField in valueFields)
                {
                    catersianPoints.Add(getCartesianseriesValues(columnBindings, false, widget, table, valueField, measureformat[valueField.UniqueColumnName], valueFields, columnFields?.Count >= 1 ? (columnFields[0]) : null));
                }
            }
            else
            {
                // With no measure or no table, the widget gets an empty series list.
                catersianPoints = new List<object>();
            }
            return catersianPoints;
        }

        /// <summary>
        /// This method is used to get default points
        /// </summary>
        /// <param name="distinctValuesForColumn">An IEnumerable of distinct values</param>
        /// <param name="valueField">A value of DataSourceField</param>
        private IEnumerable<object> getDefaultPoints(IEnumerable<object> distinctValuesForColumn, DataSourceField valueField)
        {
            // Each default point has y 0, empty text and zero totals, with x set to one distinct
            // column value. The points come out in the order the distinct values are produced.
            return distinctValuesForColumn.Select(i => new { x = i, y = 0, text = string.Empty, originX = 0, originText = string.Empty, totalValue = 0, isDefaultValue = false });
        }

        /// <summary>
        /// This method is used to get proportion chart series values
        /// </summary>
        /// <param name="columnBindings">Dictionary value for column bindings</param>
        /// <param name="widget">A value of ChartCategory</param>
        /// <param name="table">A value of QueryResultTable</param>
        /// <param name="dataGroupInfo">A list of FieldContainer</param>
        /// <param name="fields">A liat of DataSourceField</param>
        /// <param name="titles">List of titles</param>
        private IEnumerable<object> getProportionChartSeriesValues(Dictionary<string, string> columnBindings, ChartCategory widget, QueryResultTable table, List<FieldContainer> dataGroupInfo, List<DataSourceField> fields, out List<object> titles)
        {
            // measureIndex stays 0, so the first column field and the first value field are the
            // ones picked below.
            int measureIndex = 0;
            List<object> catersianPoints = new List<object>();
            titles = new List<object>();
            List<DataSourceField> columnFields = new List<DataSourceField>();
            List<DataSourceField> rowFields = new List<DataSourceField>();
            List<DataSourceField> valueFields = new List<DataSourceField>();
            Dictionary<string, MeasureFormatting> measureformat = new Dictionary<string, MeasureFormatting>();
            // All three containers (Column, Row and Value) must exist here, because each
            // FieldInfos is read without a null check.
            if (dataGroupInfo.Count > 0)
            {
                foreach (var column in dataGroupInfo.Where(i => i.Name == FieldContainerCategory.Column.ToString()).FirstOrDefault().FieldInfos)
                {
                    columnFields.Add(fields.Where(i => i.UniqueColumnName == column.UniqueColumnName).FirstOrDefault());
                }
                foreach (var row in dataGroupInfo.Where(i => i.Name == FieldContainerCategory.Row.ToString()).FirstOrDefault().FieldInfos)
                {
                    rowFields.Add(fields.Where(i => i.UniqueColumnName == row.UniqueColumnName).FirstOrDefault());
                }
                foreach (var value in dataGroupInfo.Where(i => i.Name == FieldContainerCategory.Value.ToString()).FirstOrDefault().FieldInfos)
                {
                    valueFields.Add(fields.Where(i => i.UniqueColumnName == value.UniqueColumnName).FirstOrDefault());
                    if (value.MeasureFormatting != null)
                    {
                        measureformat.Add(value.UniqueColumnName, value.MeasureFormatting);
                    }
                    else
                    {
                        // A measure with no formatting gets an en-US default: two decimals, "." as
                        // the decimal separator, "," as the group separator, and no prefix, suffix
                        // or unit.
                        measureformat.Add(value.UniqueColumnName, new MeasureFormatting { Culture = "en-US", DecimalPoints = 2, FormatType = MeasureFormatting.DataValueFormat.DecimalSeparator, DecimalSeparator = new Separator { AliasValue = ".", CurrentValue = "." }, GroupSeparator = new Separator { AliasValue = ",", CurrentValue = "," }, Prefix = "", Suffix = "", Unit = MeasureFormatting.NumberFormat.None });
                    }
                }
            }
            // With a column and a row field, the measure loop runs outside the row loop. Measures
            // Sales and Cost with rows 2020 and 2021 give four series, titled "2020(Sales)",
            // "2021(Sales)", "2020(Cost)" and "2021(Cost)".
            if (valueFields.Count >= 1 && columnFields.Count > 0 && rowFields.Count >= 1 && table != null)
            {
                IEnumerable<object> rowDistinctValues = table.Rows.Select(i => (i[rowFields[0]?.UniqueColumnName])).Distinct();
                rowDistinctValues = GetSeriesValuesForSorting(rowDistinctValues, rowFields);
                foreach (DataSourceField valueField in valueFields)
                {
                    var valueFieldColName = columnBindings[valueField.UniqueColumnName];
                    foreach (var rowValues in rowDistinctValues)
                    {
                        titles.Add(rowValues + "(" + valueFieldColName + ")");
                        QueryResultTable updatedTable = new QueryResultTable(table);
                        // Each series sees only the rows whose first row field equals the current
                        // row value, matched with object Equals.
                        foreach (var itemRow in table.Rows.Where(r => r[rowFields[0]?.UniqueColumnName].Equals(rowValues)))
                        {
                            updatedTable.AddRow(itemRow.ItemArray());
                        }
                        // Each slice becomes one series whose points are its rows, with x taken
                        // from the first column field.
                        catersianPoints.Add(getProportionseriesValues(columnBindings, widget, updatedTable, valueFields, valueField, measureformat[valueField.UniqueColumnName], columnFields?.Count >= 1 ? columnFields[measureIndex] : null, rowValues?.ToString(), rowFields?.Count >= 1 ? (rowFields[0]) : null));
                    }
                }
            }
            else
            {
                // With a row field and no column field, there is one series per row value, and
                // each series has one point per measure. These row values are not reordered, and
                // each title is the raw row value.
                if (valueFields?.Count >= 1 && rowFields?.Count >= 1 && table != null)
                {
                    string rowField0ColumnName = rowFields[0].UniqueColumnName;
                    IEnumerable<object> rowDistinctValues = table == null ? null : table.Rows.Select(i => (i[rowField0ColumnName])).Distinct();
                    foreach (var rowValues in rowDistinctValues)
                    {
                        titles.Add(rowValues);
                        QueryResultTable updatedTable = new QueryResultTable(table);
                        foreach (var itemRow in table.Rows.Where(r => r[rowField0ColumnName].Equals(rowValues)))
                        {
                            updatedTable.AddRow(itemRow.ItemArray());
                        }
                        // All measures and their formatting dictionary are passed, and the builder
                        // reads every measure from the first row of the slice.
                        catersianPoints.Add(getProportionseriesValuesBasedOnValueOnly(columnBindings, widget, updatedTable, valueFields, valueFields?.Count >= 1 ? measureformat : null, valueFields?.Count >= 1 ? valueFields[measureIndex] : null, rowValues?.ToString(), rowFields?.Count >= 1 ? (rowFields[0]) : null));
                    }
                }
                else if (valueFields?.Count >= 1 && columnFields?.Count > 0 && table != null)
                {
                    foreach (DataSourceField valueField in valueFields)
                    {
                        catersianPoints?.Add(getProportionseriesValues(columnBindings, widget, table, valueFields, valueField, measureformat[valueField.UniqueColumnName], columnFields?.Count >= 1 ? columnFields[measureIndex] : null));
                    }
                }
                else if (valueFields?.Count >= 1 && table != null)
                {
                    catersianPoints.Add(getProportionseriesValuesBasedOnValueOnly(columnBindings, widget, table, valueFields, valueFields?.Count >= 1 ? measureformat : null, valueFields?.Count >= 1 ? valueFields[measureIndex] : null, null, null));
                }
                else
                {
                    // With no measure or no table, the result is empty and titles stay empty too.
                    catersianPoints = new List<object>();
                }
            }
            return catersianPoints;
        }

        /// <summary>
        /// This method is used to get propotion series values
        /// </summary>
        /// <param name="columnBindings">Dictionary value for column bindings</param>
        /// <param name="widget">A value of ChartCategory</param>
        /// <param name="table">A value of QueryResultTable</param>
        /// <param name="measureField">A list of DataSourceField</param>
        /// <param name="valueField">A value of DataSourceField</param>
        /// <param name="measureformat">A value of MeasureFormating</param>
        /// <param name="columnField">A value of columnField</param>
        /// <param name="rowValues">A value of rowValues</param>
        /// <param name="rowField">A value of rowField</param>
        /// <returns>Returns the object</returns>
        private object getProportionseriesValues(Dictionary<string, string> columnBindings, ChartCategory widget, QueryResultTable table, List<DataSourceField> measureField, DataSourceField valueField, MeasureFormatting measureformat, DataSourceField columnField = null, string rowValues = null, DataSourceField rowField = null)
        {
            // A measure missing from columnBindings makes the lookup throw KeyNotFoundException.
            var valueFieldColName = columnBindings[valueField.UniqueColumnName];
            CoreConfigurationHelper coreHelper = new CoreConfigurationHelper(DashboardObject);
            // The total covers the absolute values of every measure in measureField, not only
            // valueField. Sales [10, -4] with Cost [6] gives 20 for both series. Null, DBNull and
            // text that does not parse count as 0.
            double total = 0;
            // Same rule as the Cartesian builder: with a row field, rowValues must be set, and
            // "(Blanks)" becomes "(Null)".
            rowValues = rowField != null ? (rowValues.Equals("(Blanks)") ? "(Null)" : rowValues) : null;
            measureField.ForEach(field =>
            {
                double measureResult;
                total += table.Rows.Sum(i => Math.Abs(i[field.UniqueColumnName] != DBNull.Value && i[field.UniqueColumnName] != null ? (double.TryParse(i[field.UniqueColumnName].ToString(), out measureResult) ? measureResult : 0) : 0));
            });
            // Serialization enumerates the row projection at once. With several measures,
            // exportcategory is "row (measure)", or just the measure without a row field. With one
            // measure it is the row value, or null without a row field.
            var serializedValues = JsonConvert.SerializeObject(new
            {
                points = table.Rows.Select(row =>
                {
                    decimal decimalResult;
                    double measureResult;
                    // Display text uses decimal.TryParse with the current culture, and DBNull or
                    // "(Null)" shows as "0".
                    string formattedValue = row[valueField.UniqueColumnName] != DBNull.Value && row[valueField.UniqueColumnName] != "(Null)" ? coreHelper.GetFormattedText(decimal.TryParse(row[valueField.UniqueColumnName].ToString(), out decimalResult) ? decimalResult : 0, measureformat) : "0";
                    // x and columnValue are the same: the column value, with "(Blanks)" shown as
                    // "(Null)", or the measure's display name when there is no column field. y
                    // falls back to 0 when the value is missing or does not parse.
                    return new
                    {
                        x = (columnField == null) ? (valueFieldColName) : (row[columnField.UniqueColumnName].Equals(("(Blanks)")) ? "(Null)" : row[columnField.UniqueColumnName].ToString()),
                        y = row[valueField.UniqueColumnName] != DBNull.Value && row[valueField.UniqueColumnName] != "(Null)" ? (double.TryParse(row[valueField.UniqueColumnName].ToString(), out measureResult) ? measureResult : 0) : 0,
                        text = formattedValue,
                        originText = formattedValue,
                        originalX = 0,
                        columnValue = (columnField == null) ? (valueFieldColName) : (row[columnField.UniqueColumnName].Equals(("(Blanks)")) ? "(Null)" : row[columnField.UniqueColumnName].ToString()),
                        colorValue = valueField.UniqueColumnName
                    };
                }),
                name = (rowField == null) ? valueFieldColName : (rowValues + " (" + valueFieldColName + ")"),
                title = rowValues,
                legend = valueFieldColName,
                exportcategory = (rowField == null) ? ((measureField.Count > 1) ? valueFieldColName : (string)null) : ((measureField.Count > 1) ? rowValues + " (" + valueFieldColName + ")" : rowValues.Equals("(Blanks)") ? "(Null)" : rowValues),
                totalValue = total
            });
            return serializedValues;
        }

        /// <summary>
        /// This method is used to get propotion series values based on value
        /// </summary>
        /// <param name="columnBindings">Dictionary value for column bindings</param>
        /// <param name="widget">A value of ChartCategory</param>
        /// <param name="table">A value of QueryResultTable</param>
        /// <param name="measureField">A list of DataSourceField</param>
        /// <param name="measureformat">Dictionary value for measure format</param>
        /// <param name="valueField">A value of DataSourceField</param>
        /// <param name="rowValues">A value of row values</param>
        /// <param name="rowField">A value of DataSourceField</param>
        /// <returns>Returns the object</returns>
        private object getProportionseriesValuesBasedOnValueOnly(Dictionary<string, string> columnBindings, ChartCategory widget, QueryResultTable table, List<DataSourceField> measureField, Dictionary<string, MeasureFormatting> measureformat, DataSourceField valueField, string rowValues = null, DataSourceField rowField = null)
        {
            // The series name comes from the measure passed in, which the callers always set to
            // the first measure.
            string valueFieldColName = columnBindings[valueField.UniqueColumnName];
            var rowFieldColName = string.Empty;
            CoreConfigurationHelper coreHelper = new CoreConfigurationHelper(DashboardObject);
            double total = 0;
            // totalValue is the sum of the absolute values of all measures over all rows of the
            // table, even though the points below read only the first row.
            measureField.ForEach(field =>
            {
                double measureResult;
                total += table.Rows.Sum(i => Math.Abs(i[field.UniqueColumnName] != DBNull.Value && i[field.UniqueColumnName] != null ? (double.TryParse(i[field.UniqueColumnName].ToString(), out measureResult) ? measureResult : 0) : 0));
            });
            // The table must hold at least one row, because First throws InvalidOperationException
            // on an empty sequence.
            var dataRow = table.Rows.First();
            // With a row field, the series name and tooltipFormat are the row value, with
            // "(Blanks)" as "(Null)". Without one, the name is the measure's display name and
            // tooltipFormat is null.
            var serializedValues = JsonConvert.SerializeObject(new
            {
                points = measureField.Select(item =>
                {
                    var _valueFieldColName = columnBindings[item.UniqueColumnName];
                    // Convert.ToDecimal here uses invariant culture, as does y below.
                    string formattedValue = dataRow[item.UniqueColumnName] != DBNull.Value && dataRow[item.UniqueColumnName] != "(Null)" && dataRow[item.UniqueColumnName] != "(Blanks)" ? coreHelper.GetFormattedText(Convert.ToDecimal(Convert.ToString(dataRow[item.UniqueColumnName], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture), measureformat[item.UniqueColumnName]) : "0";
                    // colorValue is the same for every point, because it is the unique column name
                    // of valueField, not of each item.
                    return new
                    {
                        x = _valueFieldColName,
                        y = dataRow[item.UniqueColumnName] != DBNull.Value && dataRow[item.UniqueColumnName] != "(Null)" && dataRow[item.UniqueColumnName] != "(Blanks)" ? Convert.ToDouble(dataRow[item.UniqueColumnName], CultureInfo.InvariantCulture) : 0,
                        text = formattedValue,
                        originText = formattedValue,
                        originalX = true,
                        columnValue = _valueFieldColName,
                        colorValue = valueField.UniqueColumnName
                    };
                }),
                name = (rowField == null) ? valueFieldColName : rowValues.Equals("(Blanks)") ? "(Null)" : rowValues,
                tooltipFormat = (rowField == null) ? (string)null : rowValues.Equals("(Blanks)") ? "(Null)" : rowValues,
                totalValue = total
            });
            return serializedValues;
        }

        /// <summary>
        /// This method is used to get series values for sorting
        /// </summary>
        /// <param name="seriesValues">An IEnumerable of series objects</param>
        /// <param name="rowFields">A list of DataSourceField</param>
        /// <returns>Returns sorted values</returns>
        private IEnumerable<object> GetSeriesValuesForSorting(IEnumerable<object> seriesValues, List<DataSourceField> rowFields)
        {
            // Only the first row field decides the order. Integer fields built from a date-part
            // function are ordered by a parsed value, and every other field by the raw value.
            if (rowFields.FirstOrDefault().DesiredType == SimplifiedDataType.Integer)
            {
                // The function type of the field's one-argument expression selects the parser used
                // to turn each text value into a sortable key.
                switch ((rowFields.FirstOrDefault().SourceQueryField.Expression.Expression as OneArgFunctionInfo).Type)
                {
                    // Year text is parsed with the exact format "yyyy". The markers "(Null)" and
                    // "(Blanks)" map to null, which sorts first in ascending order and last in
                    // descending order.
                    case FunctionType.YEAR:
                        List<object> sortedYear;
                        // Any sort order other than Asc sorts in descending order.
                        if (rowFields.FirstOrDefault().SourceQueryField.Sorting.GetSortOrder() != QueryOrder.Asc)
                        {
                            // ToList evaluates the ordering at once, so a value that is not a
                            // four-digit year throws FormatException here.
                            sortedYear = seriesValues.OrderByDescending(s => (s != "(Null)" && s != "(Blanks)") ? DateTime.ParseExact(s.ToString(), "yyyy", CultureInfo.CurrentCulture) : (DateTime?)null).ToList();
                        }
                        else
                        {
                            sortedYear = seriesValues.OrderBy(s => (s != "(Null)" && s != "(Blanks)") ? DateTime.ParseExact(s.ToString(), "yyyy", CultureInfo.CurrentCulture) : (DateTime?)null).ToList();
                        }
                        seriesValues = sortedYear;
                        return sortedYear;
                    // Day-of-week values are keyed through FormatValueHelper.GetMonthFromString,
                    // and the blank markers are keyed as null.
                    case FunctionType.DAYOFWEEK:
                        List<object> sortedDay;
                        if (rowFields.FirstOrDefault().SourceQueryField.Sorting.GetSortOrder() != QueryOrder.Asc)
                        {
                            sortedDay = seriesValues.OrderByDescending(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetMonthFromString(s.ToString()) : null).ToList();
                        }
                        else
                        {
                            sortedDay = seriesValues.OrderBy(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetMonthFromString(s.ToString()) : null).ToList();
                        }
                        seriesValues = sortedDay;
                        return sortedDay;
                    // Hour values are keyed through FormatValueHelper.GetDateFromString.
                    case FunctionType.HOUR:
                        List<object> sortedHour;
                        if (rowFields.FirstOrDefault().SourceQueryField.Sorting.GetSortOrder() != QueryOrder.Asc)
                        {
                            sortedHour = seriesValues.OrderByDescending(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetDateFromString(s.ToString()) : null).ToList();
                        }
                        else
                        {
                            sortedHour = seriesValues.OrderBy(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetDateFromString(s.ToString()) : null).ToList();
                        }
                        seriesValues = sortedHour;
                        return sortedHour;
                    // Month values are parsed with DateTime.Parse in the current culture, so text
                    // it cannot read throws FormatException.
                    case FunctionType.MONTH:
                        List<object> sortedMonthValue;
                        if (rowFields.FirstOrDefault().SourceQueryField.Sorting.GetSortOrder() != QueryOrder.Asc)
                        {
                            sortedMonthValue = seriesValues.OrderByDescending(s => (s != "(Null)" && s != "(Blanks)") ? DateTime.Parse(s.ToString()) : (DateTime?)null).ToList();
                        }
                        else
                        {
                            sortedMonthValue = seriesValues.OrderBy(s => (s != "(Null)" && s != "(Blanks)") ? DateTime.Parse(s.ToString()) : (DateTime?)null).ToList();
                        }
                        seriesValues = sortedMonthValue;
                        return sortedMonthValue;
                    // Date-hour values are keyed through FormatValueHelper.GetDateHourFromString.
                    case FunctionType.DATEHOUR:
                        List<object> sortedDateHour;
                        if (rowFields.FirstOrDefault().SourceQueryField.Sorting.GetSortOrder() != QueryOrder.Asc)
                        {
                            sortedDateHour = seriesValues.OrderByDescending(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetDateHourFromString(s.ToString()) : null).ToList();
                        }
                        else
                        {
                            sortedDateHour = seriesValues.OrderBy(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetDateHourFromString(s.ToString()) : null).ToList();
                        }
                        seriesValues = sortedDateHour;
                        return sortedDateHour;
                    // Year-month values are keyed through
                    // FormatValueHelper.GetMonthYearFromString.
                    case FunctionType.Yearmonth:
                        List<object> sortedYearMonth;
                        if (rowFields.FirstOrDefault().SourceQueryField.Sorting.GetSortOrder() != QueryOrder.Asc)
                        {
                            sortedYearMonth = seriesValues.OrderByDescending(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetMonthYearFromString(s.ToString()) : null).ToList();
                        }
                        else
                        {
                            sortedYearMonth = seriesValues.OrderBy(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetMonthYearFromString(s.ToString()) : null).ToList();
                        }
                        seriesValues = sortedYearMonth;
                        return sortedYearMonth;
                    // These name-based types sort by the value itself with the default comparer,
                    // so the order is textual, for example "Apr" before "Jan".
                    case FunctionType.LongMonth:
                    case FunctionType.QuarterName:
                    case FunctionType.YearQuarterName:
                    case FunctionType.QUARTERYEAR:
                    case FunctionType.MONTHYEAR:
                    case FunctionType.YearMonthName:
                    case FunctionType.DayOfWeekName:
                        if (rowFields.FirstOrDefault().SourceQueryField.Sorting.GetSortOrder() != QueryOrder.Asc)
                        {
                            // Unlike the ToList branches, this ordering is deferred and is
                            // recomputed each time the caller enumerates it.
                            var sortedValues = seriesValues.OrderByDescending(j => j != "(Null)" && j != "(Blanks)" ? j : null);
                            seriesValues = sortedValues;
                            return sortedValues;
                        }
                        else
                        {
                            var sortedValues = seriesValues.OrderBy(j => j != "(Null)" && j != "(Blanks)" ? j : null);
                            seriesValues = sortedValues;
                            return sortedValues;
                        }
                    // Day-month-year values are keyed through
                    // FormatValueHelper.GetDayMonthYearFromString.
                    case FunctionType.DAYMONTHYEAR:
                        List<object> sortedDayMonthYear;
                        if (rowFields.FirstOrDefault().SourceQueryField.Sorting.GetSortOrder() != QueryOrder.Asc)
                        {
                            sortedDayMonthYear = seriesValues.OrderByDescending(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetDayMonthYearFromString(s.ToString()) : null).ToList();
                        }
                        else
                        {
                            sortedDayMonthYear = seriesValues.OrderBy(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetDayMonthYearFromString(s.ToString()) : null).ToList();
                        }
                        seriesValues = sortedDayMonthYear;
                        return sortedDayMonthYear;
                    // Month-day-year values are keyed through
                    // FormatValueHelper.GetMonthDayYearFromString.
                    case FunctionType.MONTHDAYYEAR:
                        List<object> sortedMonthDayYear;
                        if (rowFields.FirstOrDefault().SourceQueryField.Sorting.GetSortOrder() != QueryOrder.Asc)
                        {
                            sortedMonthDayYear = seriesValues.OrderByDescending(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetMonthDayYearFromString(s.ToString()) : null).ToList();
                        }
                        else
                        {
                            sortedMonthDayYear = seriesValues.OrderBy(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetMonthDayYearFromString(s.ToString()) : null).ToList();
                        }
                        seriesValues = sortedMonthDayYear;
                        return sortedMonthDayYear;
                    // Week values are keyed through FormatValueHelper.GetWeekYearFromString.
                    case FunctionType.WEEK:
                        List<object> sortedWeek;
                        if (rowFields.FirstOrDefault().SourceQueryField.Sorting.GetSortOrder() != QueryOrder.Asc)
                        {
                            sortedWeek = seriesValues.OrderByDescending(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetWeekYearFromString(s.ToString()) : null).ToList();
                        }
                        else
                        {
                            sortedWeek = seriesValues.OrderBy(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetWeekYearFromString(s.ToString()) : null).ToList();
                        }
                        seriesValues = sortedWeek;
                        return sortedWeek;
                    // Quarter values are keyed through FormatValueHelper.GetQuarterYearFromString.
                    case FunctionType.QUARTER:
                        List<object> sortedQuarter;
                        if (rowFields.FirstOrDefault().SourceQueryField.Sorting.GetSortOrder() != QueryOrder.Asc)
                        {
                            sortedQuarter = seriesValues.OrderByDescending(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetQuarterYearFromString(s.ToString()) : null).ToList();
                        }
                        else
                        {
                            sortedQuarter = seriesValues.OrderBy(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetQuarterYearFromString(s.ToString()) : null).ToList();
                        }
                        seriesValues = sortedQuarter;
                        return sortedQuarter;
                    // Day-of-week strings are keyed through
                    // FormatValueHelper.GetDayOfWeekFromString.
                    case FunctionType.DayOfWeekString:
                        List<object> sortedDayOfWeek;
                        if (rowFields.FirstOrDefault().SourceQueryField.Sorting.GetSortOrder() != QueryOrder.Asc)
                        {
                            sortedDayOfWeek = seriesValues.OrderByDescending(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetDayOfWeekFromString(s.ToString()) : null).ToList();
                        }
                        else
                        {
                            sortedDayOfWeek = seriesValues.OrderBy(s => (s != "(Null)" && s != "(Blanks)") ? (object)FormatValueHelper.GetDayOfWeekFromString(s.ToString()) : null).ToList();
                        }
                        seriesValues = sortedDayOfWeek;
                        return sortedDayOfWeek;
                    // Any other function type keeps the values in the order Distinct first met
                    // them in the table.
                    default:
                        return seriesValues;
                }
            }
            // Fields that are not Integer are sorted by their raw values, and the blank markers
            // are keyed as null. The default comparer requires all remaining values to be mutually
            // comparable, for example all strings or all numbers.
            if (rowFields.FirstOrDefault().SourceQueryField.Sorting.GetSortOrder() != QueryOrder.Asc)
            {
                var sortedValues = seriesValues.OrderByDescending(j => j != "(Null)" && j != "(Blanks)" ? j : null);
                seriesValues = sortedValues;
                return seriesValues;
            }
            else
            {
                var sortedValues = seriesValues.OrderBy(j => j != "(Null)" && j != "(Blanks)" ? j : null);
                seriesValues = sortedValues;
                return seriesValues;
            }
        }
    }
}
