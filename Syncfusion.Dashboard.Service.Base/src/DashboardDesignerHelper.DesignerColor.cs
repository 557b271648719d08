/*
 * Builds the data that the dashboard designer uses to preview colour customization, or the minimum
 * and maximum of a field. GetDesignerColor reads the dataset, field info, action and control type
 * from the request dictionary, loads the client's dashboard, clones the named data source and
 * ports the posted fields onto it. The GetMinMax action queries MAX and MIN aggregates of the
 * first field and returns them serialized under "minMax". Any other action fetches up to 100 rows;
 * for Card controls it adds a computed PrimaryValueColumn and collects icon images, then applies
 * the colour set with FillColorValue and returns the serialized table and icons. Exceptions in the
 * card and colouring steps are logged and returned as an error object rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.CustomColor;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Service.Base.CoreHelpers;
using Syncfusion.Dashboard.Service.Base.Implementation.DataService;
using Syncfusion.Dashboard.Web.Serialization.Helpers;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;

namespace Syncfusion.Dashboard.Service.Base
{
    /// <summary>
    /// Class - DashboardDesignerHelper
    /// </summary>
    public partial class DashboardDesignerHelper
    {
        /// <summary>
        /// Get the data result for designer surface based on action.
        /// </summary>
        /// <param name="clientID">Client ID</param>
        /// <param name="jsonResult">JSON result</param>
        /// <returns>object</returns>
        public async Task<object> GetDesignerColor(string clientID, Dictionary<string, object> jsonResult)
        {
            var result = new object();
            var dataSetWidgetResult = new Dictionary<string, object>();
            var icons = new List<object>();
            // The keys dataset, fieldInfo, designerAction and controlType must all be present, or
            // the indexer throws KeyNotFoundException; Enum.Parse ignores case but throws for a
            // name that is not in DesignerAction.
            var datasetName = jsonResult["dataset"].ToString();
            var fieldInfo = jsonResult["fieldInfo"].ToString();
            var designerAction = jsonResult["designerAction"].ToString();
            var type = jsonResult["controlType"].ToString();
            var designerActionType = (DesignerAction)Enum.Parse(typeof(DesignerAction), designerAction, true);
            // Called before DashboardObject is read on the next line.
            LoadDashboard(clientID, false);
            // The named data source is cloned and cast with as, so a clone that is not a
            // DataSource gives null here.
            var requiredDS = this.DashboardObject.DataSources.Get(datasetName).Clone(false) as DataSource;
            var fieldInfoSer = JsonConvert.DeserializeObject<List<FieldInfo>>(fieldInfo);
            // The posted field descriptions are mapped onto the cloned data source; the result is
            // both the query field list and, for min/max, the template for the aggregates.
            var requiredDSFields = new DataFetchHelper(this.DashboardObject).PortFieldInfo(fieldInfoSer, requiredDS);
            if (designerActionType == DesignerAction.GetMinMax)
            {
                // Only the first posted field is aggregated; with an empty field list
                // FirstOrDefault returns null and the Clone call throws.
                var minmaxField = requiredDSFields.Select(i => i.Clone())?.ToList();
                var colField = minmaxField.FirstOrDefault().Clone();
                colField.SourceQueryField.Expression = minmaxField.FirstOrDefault().BuildAggregateFunction(FunctionType.MAX);
                var oneArgFun = (OneArgFunctionInfo)colField.SourceQueryField.Expression.Expression;
                var fieldArgInfo = (FieldReferenceInfo)oneArgFun.Arg1.Expression;
                fieldArgInfo.TableId = null;
                fieldArgInfo.FieldId = colField.UniqueColumnName;
                colField.UniqueColumnName = null;
                colField.SourceQueryField.Expression.Expression = oneArgFun;
                var customFieldCol = new List<DataSourceField>();
                customFieldCol.Add(colField);
                // Repeats the MAX steps with FunctionType.MIN on a second clone, so customFieldCol
                // holds MAX first and MIN second.
                var minField = minmaxField.FirstOrDefault().Clone();
                minField.SourceQueryField.Expression = minmaxField.FirstOrDefault().BuildAggregateFunction(FunctionType.MIN);
                var oneArgFunc = (OneArgFunctionInfo)minField.SourceQueryField.Expression.Expression;
                var fieldArgInf = (FieldReferenceInfo)oneArgFunc.Arg1.Expression;
                fieldArgInf.TableId = null;
                fieldArgInf.FieldId = minField.UniqueColumnName;
                minField.UniqueColumnName = null;
                minField.SourceQueryField.Expression.Expression = oneArgFunc;
                customFieldCol.Add(minField);
                // The row limit of Int32.MaxValue - 1 with offset 0 requests every row; .Result
                // blocks synchronously inside this async method.
                var reslt = requiredDS.GetDataTableAsync(requiredDSFields, Int32.MaxValue - 1, 0, customFieldCol).Result;
                // Any null in the result chain gives a null table, which JsonConvert serializes as
                // "null".
                var dtMinMaxValue = reslt?.Result?.Data?.ToDataTable();
                dataSetWidgetResult.Add("minMax", JsonConvert.SerializeObject(dtMinMaxValue));
                result = dataSetWidgetResult;
            }
            else
            {
                // colorSet is read only in this branch, so GetMinMax requests need not send it.
                var colorSet = JsonConvert.DeserializeObject<ColorSets>(jsonResult["colorSet"].ToString());
                // Colour previews use only the first 100 rows. If the fetch returns no data, an
                // empty table is used.
                var ds = requiredDS.GetDataTableAsync(requiredDSFields, 100, 0, null).Result?.Result?.Data?.ToDataTable() ?? new DataTable();
                ColorCustomizationBase colorCustomizationBase = new ColorCustomizationBase();
                // The comparison with "Card" is case-sensitive.
                if (type == "Card")
                {
                    // Card mode reads fieldInfoSer[0] as the primary value and fieldInfoSer[1],
                    // when present, as the comparison value; modes other than Actual Value need
                    // both fields in that order.
                    var primaryValueColumn = fieldInfoSer.First();
                    // Card mode reads fieldInfoSer[0] as the primary value and fieldInfoSer[1],
                    // when present, as the comparison value; modes other than Actual Value need
                    // both fields in that order.
                    var sparkLineColumn = fieldInfoSer.Count > 1 ? fieldInfoSer[1] : null;
                    var methodKey = jsonResult["valuetype"].ToString();
                    var PrimaryValueColumn = "PrimaryValueColumn";
                    // Adding this column throws if the table already has a column named
                    // PrimaryValueColumn.
                    DataColumn dataColumn = new DataColumn(PrimaryValueColumn, typeof(double));
                    ds.Columns.Add(dataColumn);
                    // The first colour setting's BasedOn is pointed at the computed column, so
                    // ranges are matched against the derived value instead of a raw field; this
                    // line runs outside the try, so an empty ColorSettingsList throws to the
                    // caller.
                    colorSet.ColorSettingsList.First().AdvancedColorSettings.BasedOn = new ColumnType
                    { UniqueColumnName = PrimaryValueColumn };
                    try
                    {
                        // A valuetype that matches no case leaves the new column DBNull in every
                        // row.
                        switch (methodKey)
                        {
                            case "Percent of Target":
                                foreach (var rw in ds.Rows)
                                {
                                    // DBNull counts as 0; example: primary 50, target 200 gives 50
                                    // / 200 * 100 = 25. A zero target yields Infinity or NaN, not
                                    // an exception, because the arithmetic is double.
                                    var primaryValue = Convert.ToDouble(((System.Data.DataRow)rw)[primaryValueColumn.UniqueColumnName] == DBNull.Value ? 0 : ((System.Data.DataRow)rw)[primaryValueColumn.UniqueColumnName]);
                                    var sparkLineValue = Convert.ToDouble(((System.Data.DataRow)rw)[sparkLineColumn.UniqueColumnName] == DBNull.Value ? 0 : ((System.Data.DataRow)rw)[sparkLineColumn.UniqueColumnName]);
                                    var findPercentOfTarget = primaryValue / sparkLineValue * 100;
                                    ((System.Data.DataRow)rw)[dataColumn] = findPercentOfTarget;
                                }
                                break;
                            case "Percent of Change":
                                foreach (var rw in ds.Rows)
                                {
                                    var primaryValue = Convert.ToDouble(((System.Data.DataRow)rw)[primaryValueColumn.UniqueColumnName] == DBNull.Value ? 0 : ((System.Data.DataRow)rw)[primaryValueColumn.UniqueColumnName]);
                                    var sparkLineValue = Convert.ToDouble(((System.Data.DataRow)rw)[sparkLineColumn.UniqueColumnName] == DBNull.Value ? 0 : ((System.Data.DataRow)rw)[sparkLineColumn.UniqueColumnName]);
                                    // Example: primary 120, previous 100 gives (120 - 100) / 100 *
                                    // 100 = 20.
                                    var findPercentOfChange = ((primaryValue - sparkLineValue) / sparkLineValue) * 100;
                                    ((System.Data.DataRow)rw)[dataColumn] = findPercentOfChange;
                                }
                                break;
                            case "Actual Value":
                                foreach (var rw in ds.Rows)
                                {
                                    var primaryValue = Convert.ToDouble(((System.Data.DataRow)rw)[primaryValueColumn.UniqueColumnName] == DBNull.Value ? 0 : ((System.Data.DataRow)rw)[primaryValueColumn.UniqueColumnName]);
                                    ((System.Data.DataRow)rw)[dataColumn] = primaryValue;
                                }
                                break;
                            case "Percent of Difference":
                                foreach (var rw in ds.Rows)
                                {
                                    var primaryValue = Convert.ToDouble(((System.Data.DataRow)rw)[primaryValueColumn.UniqueColumnName] == DBNull.Value ? 0 : ((System.Data.DataRow)rw)[primaryValueColumn.UniqueColumnName]);
                                    var sparkLineValue = Convert.ToDouble(((System.Data.DataRow)rw)[sparkLineColumn.UniqueColumnName] == DBNull.Value ? 0 : ((System.Data.DataRow)rw)[sparkLineColumn.UniqueColumnName]);
                                    // The difference is taken relative to the mean of both values;
                                    // example: 120 and 80 give 40 / 100 * 100 = 40.
                                    var findPercentOfDifference = ((primaryValue - sparkLineValue) / ((primaryValue + sparkLineValue) / 2)) * 100;
                                    ((System.Data.DataRow)rw)[dataColumn] = findPercentOfDifference;
                                }
                                break;
                            case "Absolute Difference":
                                foreach (var rw in ds.Rows)
                                {
                                    var primaryValue = Convert.ToDouble(((System.Data.DataRow)rw)[primaryValueColumn.UniqueColumnName] == DBNull.Value ? 0 : ((System.Data.DataRow)rw)[primaryValueColumn.UniqueColumnName]);
                                    var sparkLineValue = Convert.ToDouble(((System.Data.DataRow)rw)[sparkLineColumn.UniqueColumnName] == DBNull.Value ? 0 : ((System.Data.DataRow)rw)[sparkLineColumn.UniqueColumnName]);
                                    // Example: 120 and 80 give 40.
                                    var findangentDifference = primaryValue - sparkLineValue;
                                    ((System.Data.DataRow)rw)[dataColumn] = findangentDifference;
                                }
                                break;
                        }
                        // Icons are gathered only in Card mode: for each range of each colour
                        // setting, the first Icon-type image is fetched with the user id, or "-1"
                        // when there is no user data, and its Data is appended in setting and
                        // range order.
                        var wid = new DataServiceHelper(clientID);
                        var response = this.response();
                        foreach (var item in colorSet.ColorSettingsList.Select(i => i.AdvancedColorSettings.Ranges))
                        {
                            var images = item.Select(j => j.PropertyColorPair.Where(k => k.Image != null &&
                        k.Image.ImageType == ImageType.Icon)).ToList();
                            foreach (var img in images)
                            {
                                if (img.Any())
                                {
                                    var imageResult = wid.GetImage(img.First().Image.ImageURL, this.UserData?.UserId ?? "-1", response);
                                    icons.Add(imageResult.Data);
                                }
                            }
                        }
                    }
                    catch (System.Exception dataEx)
                    {
                        BaseLogHandler.LogError(dataEx.Message, true, dataEx, System.Reflection.MethodBase.GetCurrentMethod());
                        // Returns an anonymous error object whose message carries the
                        // "Sf_Exception - " prefix; the icons and data collected so far are
                        // dropped.
                        return result = new { Error = true, Message = "Sf_Exception - " + dataEx.Message };
                    }
                }
                try
                {
                    // Colouring applies to every control type and works on the preview table,
                    // after any Card column has been filled.
                    colorCustomizationBase.FillColorValue(ds, colorSet, null, true);
                }
                catch (System.Exception dataEx)
                {
                    BaseLogHandler.LogError(dataEx.Message, true, dataEx, System.Reflection.MethodBase.GetCurrentMethod());
                    // Colouring failures are reported the same way as Card failures.
                    return result = new { Error = true, Message = "Sf_Exception - " + dataEx.Message };
                }
                dataSetWidgetResult.Add("data", JsonConvert.SerializeObject(ds));
                // For controls other than Card, icons stays empty and serializes as "[]".
                dataSetWidgetResult.Add("icon", JsonConvert.SerializeObject(icons));
                result = dataSetWidgetResult;
            }
            // The caller gets the result dictionary; the error paths return an anonymous object
            // directly.
            return result;
        }
    }
}
