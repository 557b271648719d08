/*
 * Applies a designer's synchronize payload to one client's dashboard by handling each recognized
 * dictionary key in turn: dashboard properties, refresh settings, widget data, then filter
 * configuration. For the first two keys the code calls LoadDashboard, changes the shared
 * DashboardObject, then calls AutoSaveReport, so the object is always loaded for the same clientId
 * before it is modified. Widget and filter payloads are passed unchanged to SaveWidgetInformation
 * and SaveFilterInfo. Any exception stops the remaining keys and becomes a failed ResultModel
 * rather than being thrown.
 */
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.AutoRefreshConfiguration;
using Syncfusion.Dashboard.Service.Base.Models;
using Syncfusion.Dashboard.Web.Serialization.Utility;
namespace Syncfusion.Dashboard.Service.Base
{
    /// <summary>
    /// DashboardDesignerHelper
    /// </summary>
    public partial class DashboardDesignerHelper
    {
        /// <summary>
        /// This method is used to click on Synchronize button and coverting the json result to dashboard object.
        /// </summary>
        /// <param name="jsonResult">Returns IDictionary object</param>
        /// <param name="clientId">returns Report id of the current client.</param>
        /// <returns>results of synchronize process</returns>
        public async Task<ResultModel> SynchronizeToJsonAsync(System.Collections.Generic.IDictionary<string, object> jsonResult, string clientId)
        {
            ResultModel resultModel;
            try
            {
                // Keys that are absent are simply skipped, so an empty dictionary still reports
                // success.
                if (jsonResult.ContainsKey("dashboardJson"))
                {
                    DashboardProperties dashboardPropertModel = JsonConverter.Deserialize<DashboardProperties>(jsonResult["dashboardJson"].ToString());
                    this.LoadDashboard(clientId);
                    // Parameter columns are replaced, not merged: the list is cleared even when
                    // the payload carries none, so a null or empty ParameterColumns leaves the
                    // dashboard with no parameter columns.
                    this.DashboardObject.ParameterColumns.Clear();
                    if ((dashboardPropertModel.ParameterColumns?.Count > 0))
                    {
                        foreach (Web.Serialization.Model.DOM.Data.ParameterColumn parameterColumn in dashboardPropertModel.ParameterColumns)
                        {
                            ItemCollection<Core.DataSources.ParameterColumnItem> serializedColumnItems = SerializeParameterColumn(parameterColumn.ColumnList);
                            // Each column receives a fresh random Id, so ids from the payload are
                            // not kept and repeated synchronizations give different ids.
                            Core.DataSources.ParameterColumn deserializedParameterColumn = new Core.DataSources.ParameterColumn(this.DashboardObject)
                            {
                                Id = Guid.NewGuid().ToString(),
                                DatasourceId = parameterColumn.DatasourceId,
                                ColumnList = serializedColumnItems
                            };
                            this.DashboardObject.ParameterColumns.Add(deserializedParameterColumn);
                        }

                    }
                    this.DashboardObject.Name = (dashboardPropertModel.Name);
                    this.DashboardObject.Description = dashboardPropertModel.Description;
                    this.DashboardObject.EnableComment = dashboardPropertModel.EnableComments;
                    this.AutoSaveReport(clientId);
                }
                if (jsonResult.ContainsKey("refreshJson"))
                {
                    AutoRefreshSetting refreshJson = JsonConverter.Deserialize<AutoRefreshSetting>(jsonResult["refreshJson"].ToString());
                    this.LoadDashboard(clientId);
                    // A payload with a null interval leaves the existing RefreshSettings in place,
                    // although AutoSaveReport still runs.
                    if (refreshJson.interval != null)
                    {
                        this.DashboardObject.RefreshSettings = refreshJson;
                    }
                    this.AutoSaveReport(clientId);
                }
                if (jsonResult.ContainsKey("widgetJson"))
                {
                    var jsonObject = jsonResult["widgetJson"];
                    this.SaveWidgetInformation(jsonObject, clientId);
                }
                if (jsonResult.ContainsKey("FilterConfigurationJson"))
                {
                    var jsonObject = jsonResult["FilterConfigurationJson"];
                    this.SaveFilterInfo(jsonObject, clientId);
                }
                // Reached only when every present key was handled without an exception.
                resultModel = new ResultModel() { Status = true, Message = "Synchronization succeeded" };
            }
            catch (Exception e)
            {
                // Changes saved by earlier steps are not undone here; the error is logged and
                // reported only through the returned result.
                BaseLogHandler.LogError(e.ToString(), true, e, MethodBase.GetCurrentMethod());
                resultModel = new ResultModel() { Status = false, Message = "Synchronization failed" };
            }
            return resultModel;
        }
    }
}
