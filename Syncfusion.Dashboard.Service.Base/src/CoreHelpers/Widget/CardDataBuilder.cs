/*
 * Builds the sparkline data for a Card widget: GetWidgetData unpacks the sparkline column and
 * field list from its dictionary argument and hands them to SparklineGeneration. That method
 * collects the Card's value field, the sparkline column and an optional series field, queries the
 * data source for them, and turns the result rows into X/Y points. Without a series field it
 * returns one list of points; with one it returns a dictionary from series value to a JSON string
 * of that series' points. The container given to the constructor is the one used for the helper
 * objects and the query.
 */
namespace Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget
{
    using Syncfusion.Dashboard.Core;
    using Syncfusion.Dashboard.Core.Connection;
    using Syncfusion.Dashboard.Core.DataSources;
    using Syncfusion.Dashboard.CoreHelpers;
    using Syncfusion.Dashboard.CoreHelpers.Widget;
    using Syncfusion.Dashboard.Web.Serialization.Helpers;
    using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
    using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Has the logic for generating data for control
    /// </summary>
    public class CardDataBuilder : IWidgetDataProvider
    {
        /// <summary>
        /// Gets or sets a Dashboard object
        /// </summary>
        private DashboardContainer DashboardObject { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CardDataBuilder" /> class
        /// </summary>
        /// <param name="container">Dashboard object</param>
        public CardDataBuilder(DashboardContainer container)
        {
            this.DashboardObject = container;
        }

        /// <summary>
        /// Get Data Table
        /// </summary>
        /// <param name="queryOperationResult">Sql result</param>
        /// <param name="columnBindings">Columnt Bindings</param>
        /// <param name="widgetInfo">Widget information</param>
        /// <param name="fields">fields</param>
        /// <param name="requiredDS">Data Source</param>
        /// <param name="DashboardObject">Dashboard Object</param>
        /// <param name="sparkLineInformation">spark line infor</param>
        /// <returns>widget data</returns>
        public object GetWidgetData(QueryResultTable queryOperationResult, Dictionary<string, string> columnBindings, List<WidgetInfo> widgetInfo, List<DataSourceField> fields, DataSource requiredDS, DashboardContainer DashboardObject, Dictionary<string, object> sparkLineInformation)
        {
            // The dictionary must hold "sparkLineColumn" and "fieldInfo" keys, or the indexer
            // throws; the casts expect a FieldInfo and a List<FieldInfo>. The query-result,
            // bindings, fields and container arguments are not passed on.
            var sparkLineColumn = sparkLineInformation["sparkLineColumn"];
            var fieldInfo = sparkLineInformation["fieldInfo"];
            return this.SparklineGeneration(widgetInfo, requiredDS, (FieldInfo)sparkLineColumn, (List<FieldInfo>)fieldInfo);
        }
        /// <summary>
        /// Gets SparkLine value
        /// </summary>
        /// <param name="_widgetInfo">Widget Info</param>
        /// <param name="requiredDS">Data Source</param>
        /// <param name="sparkLineColumn">SparkLine Column</param>
        /// <param name="_fieldInfo">Field Info</param>
        /// <returns>SparkLine Data</returns>
        private object SparklineGeneration(List<WidgetInfo> _widgetInfo, DataSource requiredDS, FieldInfo sparkLineColumn, List<FieldInfo> _fieldInfo)
        {
            // Result holder; it gains a "sparkLineData" entry only when a sparkline column is
            // given and the query returns a result.
            var coreConfHelper = new CoreConfigurationHelper(this.DashboardObject);
            Dictionary<string, object> sparkLineInfo = new Dictionary<string, object>();
            if (sparkLineColumn != null)
            {
                List<FieldInfo> sparkLineProperty = new List<FieldInfo>();
                // FirstOrDefault yields null when no widget is a Card, and ?. then makes the
                // container null; First throws if a Card exists but has no data group with that
                // name.
                FieldContainer sActualValue = _widgetInfo.FirstOrDefault(i => i.ControlType == "Card")?.DataGroupInfo.First(j => j.Name == "ActualValue");
                FieldContainer sTargetValue = _widgetInfo.FirstOrDefault(i => i.ControlType == "Card")?.DataGroupInfo.First(j => j.Name == "TargetValue");
                FieldContainer sSeries = _widgetInfo.FirstOrDefault(i => i.ControlType == "Card")?.DataGroupInfo.First(j => j.Name == "Series");
                FieldInfo actualOrTargetField = new FieldInfo();
                FieldInfo seriesFieldInfo = null;
                if (sActualValue != null || sTargetValue != null)
                {
                    // The actual value wins over the target value; if both groups are empty,
                    // actualOrTargetField stays a blank FieldInfo.
                    if (sActualValue.FieldInfos.Count > 0)
                    {
                        actualOrTargetField = sActualValue.FieldInfos.First();
                        // Copies the Id from the matching entry in _fieldInfo by UniqueColumnName,
                        // so _fieldInfo must contain that column. The assignment changes the
                        // FieldInfo held in the widget's data group.
                        actualOrTargetField.Id = _fieldInfo.Find(u => u.UniqueColumnName == actualOrTargetField.UniqueColumnName).Id;
                    }
                    else if (sTargetValue.FieldInfos.Count > 0)
                    {
                        actualOrTargetField = sTargetValue.FieldInfos.First();
                        actualOrTargetField.Id = _fieldInfo.Find(u => u.UniqueColumnName == actualOrTargetField.UniqueColumnName).Id;
                    }
                    // The series field is optional; its Id is resolved from _fieldInfo the same
                    // way as the value field.
                    if (sSeries != null && sSeries.FieldInfos.Count > 0) { seriesFieldInfo = sSeries.FieldInfos.First(); seriesFieldInfo.Id = _fieldInfo.Find(u => u.UniqueColumnName == seriesFieldInfo.UniqueColumnName).Id; }
                    // The list order is value field, sparkline column, then the series field if
                    // one exists.
                    sparkLineProperty.Add(actualOrTargetField);
                    sparkLineProperty.Add(sparkLineColumn);
                    if (seriesFieldInfo != null) { sparkLineProperty.Add(seriesFieldInfo); }
                }
                // Turns the chosen fields into data source fields for the query.
                List<DataSourceField> sparkFields = new DataFetchHelper(this.DashboardObject).PortFieldInfo(sparkLineProperty, requiredDS);
                OperationResult<QueryResult> dt = coreConfHelper.GetDataTable(sparkFields, requiredDS, int.MaxValue);
                if (dt != null)
                {
                    coreConfHelper.GetData(dt?.Result?.Data, sparkLineProperty, _widgetInfo[0].ControlType);
                    List<object> sparkLineData = new List<object>();
                    Dictionary<string, string> sparkLineSeriesData = new Dictionary<string, string>();
                    // These unique column names are the keys used to read cells from each result
                    // row.
                    string column_Name = sparkLineColumn.UniqueColumnName;
                    string value_Name = actualOrTargetField.UniqueColumnName;
                    string seriesColumnName = seriesFieldInfo != null ? seriesFieldInfo.UniqueColumnName : "";
                    // With no series field, every row goes into one flat point list.
                    if (string.IsNullOrEmpty(seriesColumnName))
                    {
                        {
                            foreach (var row in dt?.Result?.Data.Rows)
                            {
                                // Null cells become "" for X and 0d for Y. For example, a row with
                                // X = "Jan" and a DBNull value gives { X = "Jan", Y = 0 }.
                                sparkLineData.Add(new { X = row != null ? row[column_Name] != DBNull.Value ? row[column_Name] : "" : dt?.Result?.Data.Rows[0][column_Name], Y = row != null ? row[value_Name] != DBNull.Value ? row[value_Name] : 0d : dt?.Result?.Data.Rows[0][value_Name] });
                            }
                            sparkLineInfo.Add("sparkLineData", sparkLineData);
                        }
                    }
                    else
                    {
                        // Gathers each row's series value, one entry per row, with the "(Null)"
                        // text mapped to "" so those rows group under the empty key.
                        List<string> columnValue = new List<string>();
                        foreach (var _seriesRow in dt?.Result?.Data.Rows.AsEnumerable())
                        {
                            columnValue.Add(_seriesRow[seriesColumnName].ToString() == "(Null)" ? "" : _seriesRow[seriesColumnName].ToString());
                        }
                        foreach (var seriesValue in columnValue)
                        {
                            // Selects all rows of this series, applying the same "(Null)" to ""
                            // mapping so the comparison matches the collected values.
                            var selectedValue = dt?.Result?.Data.Rows.AsEnumerable().Where(row => (row[seriesColumnName].ToString() == "(Null)" ? "" : row[seriesColumnName].ToString()) == seriesValue).ToList();
                            // The one list is reused per series; it is serialized before the next
                            // pass clears it.
                            sparkLineData.Clear();
                            foreach (var row in selectedValue)
                            {
                                sparkLineData.Add(new { X = row != null ? ((row[column_Name] != DBNull.Value) ? row[column_Name] : "") : "", Y = row != null ? (row[value_Name] != DBNull.Value ? row[value_Name] : 0d) : "" });
                            }
                            // A series value appears once per row in columnValue, so the first
                            // time it is seen decides its entry. For example, rows with series A,
                            // B, A give { A: two points, B: one point }.
                            if (!sparkLineSeriesData.ContainsKey(seriesValue))
                            {
                                // Each series' points are stored as a JSON string, not as objects.
                                sparkLineSeriesData.Add(seriesValue, Newtonsoft.Json.JsonConvert.SerializeObject(sparkLineData));
                            }
                        }
                        sparkLineInfo.Add("sparkLineData", sparkLineSeriesData);
                    }
                }
            }
            // Callers receive a List<object> of points, a Dictionary<string, string> of serialized
            // series, or an empty list when nothing was built.
            return sparkLineInfo.ContainsKey("sparkLineData") ? sparkLineInfo["sparkLineData"] : new List<object>();
        }
    }
}
