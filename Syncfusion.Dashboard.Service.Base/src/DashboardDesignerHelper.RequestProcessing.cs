/*
 * Handles every designer request for one client's dashboard in a single method. It loads the
 * dashboard, works out which action the request asks for, runs that action against the dashboard's
 * data sources and connections, and returns an object for the caller to serialize. Some actions
 * are read-only: they query a cloned data source and return rows, date ranges or widget data.
 * Others edit data sources, tables, fields, expressions or connections and then call
 * AutoSaveReport so the change persists for the client. Connection actions build a connection from
 * a posted data source description and check it. All actions share DashboardObject, loaded first
 * from the client ID, and one CoreConfigurationHelper built on it; failures inside the try block
 * come back as an object with HasError and a message instead of an exception.
 */
namespace Syncfusion.Dashboard.Service.Base
{
    #region usings

    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Web;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Syncfusion.Dashboard.Json.Base.Google_Analytics;
    using Syncfusion.Dashboard.Web.Serialization.Helpers;
    using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
    using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos;
    using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo;
    using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
    using Syncfusion.Dashboard.Web.Serialization.Data;
    using Core.DataSources;
    using Core.Exceptions;
    using Syncfusion.Dashboard.CoreHelpers;
    using Syncfusion.Dashboard.Core.JsonRepository;
    using Core.Connection;
    using SffDataSource = Core.DataSources.DataSource;
    using DataSource = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.DataSource;
    using Core;
    using System;
    using Cache;
    using Core.Helpers;
    #endregion
    public partial class DashboardDesignerHelper
    {
        #region public methods

        /// <summary>
        /// The result takes one of several shapes: a Dictionary of named values, an anonymous
        /// object, a bare JSON string, or the plain object created first. Actions with no case in
        /// the switch, such as SaveReport or ImageLoad, return that plain object unchanged. Each
        /// case reads its own keys from jsonResult, and a required key missing from the request
        /// throws KeyNotFoundException, which the last catch turns into a HasError result. Most
        /// async calls are waited on with .Result; only the custom query paths in ExecuteQuery use
        /// await.
        /// </summary>
        public async Task<object> ProcessDesignerRequest(Dictionary<string, object> jsonResult, string clientID, HttpPostedFile httpPostedFile, IDashboardDesignerController designer)
        {
            // Cases that end with break and never assign designerResult, such as
            // SwitchtoDesignView, CancelJoin or a successful DeleteDataSet, return this empty
            // object as their success result.
            object designerResult = new object();
            // The assignment goes through the type name, so the controller is held statically and
            // shared by every DashboardDesignerHelper instance; each call replaces the controller
            // stored by the previous one.
            DashboardDesignerHelper.designerInstance = designer;
            // Created before the try block, so a failure here is the only one not converted into a
            // HasError result; GetData and FetchData use this helper to build the column bindings
            // they return.
            ColumnBindingHelper columnBindingHelper = new ColumnBindingHelper();

            try
            {
            // Must run before the configuration helper is created, because that helper is built
            // from DashboardObject and every case below reads the loaded dashboard.
            this.LoadDashboard(clientID);
            CoreConfigurationHelper coreConfigHelper = new CoreConfigurationHelper(this.DashboardObject);

            string designerActionValue = null;

            // The action is chosen by priority. A form value named reportPath gives SaveReport;
            // failing that, a form value named sharedData gives DownloadSharedDataSet. An uploaded
            // file then overrides either of these, and only when none of them applies is
            // designerAction read from the JSON. For example, a post carrying reportPath together
            // with an image/png upload resolves to ImageLoad.
            if (HttpContext.Current.Request.Form["reportPath"] != null)
            {
                designerActionValue = "SaveReport";
            }

            if (string.IsNullOrEmpty(designerActionValue) && HttpContext.Current.Request.Form["sharedData"] != null)
            {
                designerActionValue = "DownloadSharedDataSet";
            }

            // The content type is tested before the file name, so an image never reaches
            // IsDataBase; any upload that is neither an image nor accepted by IsDataBase is
            // treated as a report to load.
            if (httpPostedFile != null)
            {
                if (httpPostedFile.ContentType.Contains("image"))
                {
                    designerActionValue = "ImageLoad";
                }
                else if (IsDataBase(httpPostedFile.FileName))
                {
                    designerActionValue = "DBUpload";
                }
                else
                {
                    designerActionValue = "ReportLoad";
                }
            }
            else if (string.IsNullOrEmpty(designerActionValue))
            {
                // This line is reached only when there are no form markers and no upload; a
                // request without designerAction throws here, and the general catch reports the
                // error.
                designerActionValue = jsonResult["designerAction"].ToString();
            }

            // Parsing ignores case, so "getdata" and "GetData" both map to GetData. A name that is
            // not a DesignerAction member throws ArgumentException, which is reported as a
            // HasError result.
            DesignerAction action = (DesignerAction)Enum.Parse(typeof(DesignerAction), designerActionValue, true);
            string datasource = string.Empty;

            switch (action)
            {
                // Returns up to 100 distinct values of the first requested field, for filter value
                // lists. The dataset is cloned so that clearing its filters, dropping tables and
                // changing field settings below leave the dashboard's own data source unchanged.
                case DesignerAction.GetColumnData:
                    {
                          var returnResult = new Dictionary<string, object>();
                          List<FieldInfo> columnInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<FieldInfo>>(jsonResult["fieldInfo"].ToString());
                          string requireDS = jsonResult["dataset"].ToString();
                          SffDataSource clonedDataset = this.DashboardObject.DataSources.Get(requireDS).Clone() as SffDataSource;
                          // To skip global filters for filter values alone.
                          clonedDataset.MainFilters.Clear();
                          List<DataSourceField> requiredDataFields = new DataFetchHelper(this.DashboardObject).PortFieldInfo(columnInfo, clonedDataset);
                          // The loop runs over a ToList copy because tables are removed from the
                          // collection inside it. Only the table that holds the first requested
                          // field survives. An empty field list makes First() throw, and the
                          // general catch reports it.
                          foreach (var table in clonedDataset.Tables.ToList())
                          {
                              if (table.Id != requiredDataFields.First().SourceQueryField.TableId)
                              {
                                  clonedDataset.Tables.Remove(table);
                              }
                          }
                          // To disable primary key bit value
                          requiredDataFields.First().SourceQueryField.Distinct = true;
                          //to get original data for filter values
                          requiredDataFields.First().SourceQueryField.Conversion = null;
                          // The 100 limits how many distinct values come back. Null and blank
                          // cells are then normalized for the requested fields before the table
                          // becomes the JSON string stored under the key data.
                          var distinctDataResult = coreConfigHelper.GetDataTable(requiredDataFields, clonedDataset, 100);
                          distinctDataResult?.Result?.Data.ConvertNullAndBlanks(requiredDataFields);
                          returnResult.Add("data", distinctDataResult?.Result?.Data.ToJsonString());              
                          return returnResult;
                    }

                // Returns a date range, either resolved from a relative date option when
                // dateRangeType is RelativeDate, or taken as the minimum and maximum of a date
                // column. If the relative option deserializes to null, the case breaks and returns
                // the empty starting object.
                case DesignerAction.GetDateRange:
                    {
                        var returnDateResult = new Dictionary<string, object>();
                        string dateInfo = jsonResult["fieldInfo"].ToString();
                        string dataSet = jsonResult["dataset"].ToString();
                        SffDataSource requiredDataset = this.DashboardObject.DataSources.Get(dataSet).Clone() as SffDataSource;
                        if (jsonResult.ContainsKey("dateRangeType") && jsonResult["dateRangeType"].ToString() == "RelativeDate")
                        {
                              RelativeDateOption relativeDateFilter = Newtonsoft.Json.JsonConvert.DeserializeObject<RelativeDateOption>(dateInfo);
                              if (relativeDateFilter != null)
                              {
                                  // The relative filter is converted to the core date filter form,
                                  // and the cloned dataset resolves it to a concrete range; the
                                  // display text is returned beside the range so the client can
                                  // label it.
                                  Core.DataSources.DateRange selectedDateRange = requiredDataset?.getRelativeDateRange(new Web.Serialization.Helpers.DataFetchHelper(this.DashboardObject).PortDateFilterInfo(relativeDateFilter?.Filter));
                                  return new { DisplayText = relativeDateFilter.DisplayText, DateRange = selectedDateRange };
                              }
                        }
                        else
                        {
                              // In this branch fieldInfo holds a list of fields and only the first
                              // is used. Forcing its DateTimeFormat to Date means each returned
                              // value is compared as a date.
                              List<FieldInfo> dateColumnInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<FieldInfo>>(dateInfo);
                              if (dateColumnInfo != null && dateColumnInfo.Count > 0)
                              {
                                  dateColumnInfo.First().DateTimeFormat = DateTimeFormat.Date;

                                  // QueryFilter removes the clone's global filters so the range
                                  // spans all data. Any other type keeps the filters and reports
                                  // the range that remains visible under them.
                                  if (jsonResult.ContainsKey("dateRangeType") && "QueryFilter" == jsonResult["dateRangeType"].ToString())
                                  {
                                      requiredDataset?.MainFilters.Clear();
                                  }

                                  List<DataSourceField> requiredDateDataFields = new DataFetchHelper(this.DashboardObject).PortFieldInfo(dateColumnInfo, requiredDataset);
                                  UpdateJalritiaExtension(dataSet, jsonResult);
                                  // int.MaxValue removes the row limit so the extremes are taken
                                  // over every row, unlike the 100-row previews in the other
                                  // cases.
                                  var dateResult = coreConfigHelper.GetDataTable(requiredDateDataFields, requiredDataset, int.MaxValue);
                                   // The seeds are the opposite extremes, so the first valid date
                                   // replaces both. With rows holding day 3, day 9 and day 5, min
                                   // ends at day 3 and max at day 9. When no row converts to a
                                   // date the loop never runs, so MinValue is returned as
                                   // DateTime.MaxValue and MaxValue as DateTime.MinValue, both
                                   // formatted with the invariant culture.
                                   DateTime minDate = DateTime.MaxValue;
                                  DateTime maxDate = DateTime.MinValue;

                                  // Only first-column cells that ValueConversionHelper accepts as
                                  // dates are compared; other rows are skipped so a non-date cell
                                  // cannot fail the conversion inside the loop.
                                  var dateTimeResult = dateResult?.Result?.Data?.Rows.Where(r => ValueConversionHelper.CanConvertToDate(r[0]));

                                  foreach (var row in dateTimeResult)
                                  {
                                      DateTime? date = ValueConversionHelper.ConvertDate(row[0]);

                                      minDate = DateTime.Compare(minDate, date.GetValueOrDefault()) > 0 ? date.GetValueOrDefault() : minDate;
                                      maxDate = DateTime.Compare(maxDate, date.GetValueOrDefault()) < 0 ? date.GetValueOrDefault() : maxDate;

                                  }
                                  returnDateResult.Add("MinValue", minDate.ToString(CultureInfo.InvariantCulture));
                                  returnDateResult.Add("MaxValue", maxDate.ToString(CultureInfo.InvariantCulture));
                              }

                              return returnDateResult;
                        }

                        break;
                    }

                // Returns up to 100 rows for the dataset preview grid, plus serialized column
                // bindings from which the client builds its grid columns. The dataset is cloned,
                // so the filter changes made here are not kept.
                case DesignerAction.GetData:
                    {
                          var returnResult = new Dictionary<string, object>();
                          List<FieldInfo> gridFieldInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<FieldInfo>>(jsonResult["fieldInfo"].ToString());
                          string requireDS = jsonResult["dataset"].ToString();
                          SffDataSource requiredDS = this.DashboardObject.DataSources.Get(requireDS).Clone() as SffDataSource;

                          List<DataSourceField> requiredDSFields = new DataFetchHelper(this.DashboardObject).PortFieldInfo(gridFieldInfo, requiredDS);
                          // With filterType InitialFilter, the clone's dataset filters are cleared
                          // and each requested field's own filter is set to null, so the grid
                          // shows values those filters would otherwise hide. Any other filterType
                          // leaves all filters in place.
                          if (jsonResult.ContainsKey("filterType"))
                          {
                              string type = jsonResult["filterType"].ToString();
                              gridFieldInfo.ForEach(field =>
                              {
                                  if (type != null && type.ToString().Equals("InitialFilter"))
                                  {
                                  requiredDS.MainFilters.Clear();
                                  requiredDSFields.ForEach(dsField =>
                                  {
                                      if (dsField.Id.Equals(field.Id))
                                      {
                                          dsField.SourceQueryField.Filter = null;
                                      }
                                  });
                              }                             
                              });
                          }
                          UpdateJalritiaExtension(requireDS, jsonResult);
                          var result1 = coreConfigHelper.GetDataTable(requiredDSFields, requiredDS, 100);
                          result1?.Result?.Data.ConvertNullAndBlanks(requiredDSFields);
                          // binding column information for dynamic grid
                          returnResult.Add("data", result1?.Result?.Data.ToJsonString());
                          returnResult.Add("columnBindings", _serializer.Serialize(columnBindingHelper.GetColumnBindings(requiredDSFields)));
                          return returnResult;
                    }

                // A 20-row sample of the requested columns, returned as a bare JSON string rather
                // than a dictionary. Unlike GetColumnData, the dataset's filters and tables are
                // kept.
                case DesignerAction.GetColumnValues:
                    {
                        List<FieldInfo> columnInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<FieldInfo>>(jsonResult["fieldInfo"].ToString());
                        string requireDS = jsonResult["dataset"].ToString();
                        SffDataSource requiredDS = this.DashboardObject.DataSources.Get(requireDS).Clone() as SffDataSource;

                        List<DataSourceField> requiredDSFields = new DataFetchHelper(this.DashboardObject).PortFieldInfo(columnInfo, requiredDS);

                        var result = coreConfigHelper.GetDataTable(requiredDSFields, requiredDS, 20);
                        result?.Result?.Data.ConvertNullAndBlanks(requiredDSFields);
                        return result?.Result?.Data.ToJsonString();
                    }

                // Builds data for a widget. The field list is parsed twice: fieldInfo is trimmed
                // below to the fields actually queried, while columnInfo1 stays complete so spark
                // line fields can still look up their Ids after being removed from fieldInfo.
                case DesignerAction.FetchData:
                    {
                        string columnInfo = jsonResult["fieldInfo"].ToString();
                        var fieldInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<FieldInfo>>(columnInfo);
                        List<FieldInfo> columnInfo1 = Newtonsoft.Json.JsonConvert.DeserializeObject<List<FieldInfo>>(columnInfo);
                      
                        List<WidgetInfo> widgetInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<WidgetInfo>>(jsonResult["widgetInfo"].ToString());
                        string request = "";
                        if (jsonResult.ContainsKey("request"))
                        {
                            request = jsonResult["request"].ToString();
                        }
                        var selectedFields = new List<string>();
                        var selectedspark = new List<string>();
                        FieldInfo sparkLineColumn = null;

                        // Only the first widget's ControlType decides which trimming runs. For a
                        // chart, every field in the Column group after the first is removed from
                        // the query; with Column fields A, B and C, B and C are removed and A
                        // stays. A name with no match makes FirstOrDefault return null, and
                        // List.Remove(null) just returns false.
                        if (widgetInfo.FirstOrDefault().ControlType == "Chart")
                        {
                            FieldContainer requireChartDataGroup = widgetInfo.FirstOrDefault(i => i.ControlType == "Chart")?.DataGroupInfo.FirstOrDefault(j => j.Name == "Column");
                            if(requireChartDataGroup != null)
                            {
                                for(int i = 1; i < requireChartDataGroup.FieldInfos.Count; i++)
                                {
                                    selectedFields.Add(requireChartDataGroup.FieldInfos[i].UniqueColumnName);
                                }
                            }
                            
                            selectedFields.ForEach(i => { fieldInfo.Remove(fieldInfo.FirstOrDefault(j => j.UniqueColumnName == i)); });
                        }
                        // Remove initial spark line column in the datagrid
                        if (widgetInfo != null && widgetInfo.FirstOrDefault().ControlType == "Card")
                        {
                            // For a card, each Sparkline field takes the Id of the field with the
                            // same UniqueColumnName from the full list, is stored in
                            // sparkLineColumn and is then removed from the main query. When there
                            // are several, sparkLineColumn ends up holding the last one. A
                            // Sparkline field absent from the posted fieldInfo makes Find return
                            // null, and the Id read throws; the general catch reports it.
                            FieldContainer requiredCardDataGroup = widgetInfo.FirstOrDefault(i => i.ControlType == "Card")?.DataGroupInfo.FirstOrDefault(j => j.Name == "Sparkline");
                            if(requiredCardDataGroup != null && requiredCardDataGroup.FieldInfos != null && requiredCardDataGroup.FieldInfos.Count > 0)
                            {
                                for (int j = 0; j < requiredCardDataGroup.FieldInfos.Count; j++)
                                {
                                    sparkLineColumn = requiredCardDataGroup.FieldInfos[j];
                                    sparkLineColumn.Id = columnInfo1.Find(u => u.UniqueColumnName == sparkLineColumn.UniqueColumnName).Id;
                                    selectedspark.Add(requiredCardDataGroup.FieldInfos[j].UniqueColumnName);
                                }
                            }
                            
                            selectedspark.ForEach(d => { fieldInfo.Remove(fieldInfo.FirstOrDefault(j => j.UniqueColumnName == d)); });
                        }

                        // A dataset key with a null value, or an Id with no registered data
                        // source, skips the fetch and breaks, returning the empty starting object.
                        string requireDS = jsonResult["dataset"]?.ToString();
                        if (requireDS != null)
                        {
                            foreach (var field in fieldInfo)
                            {
                                // Measure formatting is kept only when the widget is a RangeSlider
                                // and the measure has no date format; in every other case it is
                                // set to null before the fields are ported to the query.
                                if (field.FieldType == FieldType.Measures)
                                {
                                    field.MeasureFormatting = widgetInfo.FirstOrDefault().ControlType == "RangeSlider" && field.DateTimeFormat == DateTimeFormat.None ? field.MeasureFormatting : null;
                                }
                            }

                            // Unlike the other fetch cases, this uses the registered data source
                            // itself rather than a clone.
                            SffDataSource clonedDataset = this.DashboardObject.DataSources.Get(requireDS);
                            if (clonedDataset != null)
                            {
                                var widgetData = new Dictionary<string, object>();
                                List<DataSourceField> requiredDataFields = new DataFetchHelper(this.DashboardObject).PortFieldInfo(fieldInfo, clonedDataset);
                                UpdateJalritiaExtension(requireDS, jsonResult);
                                // At most 100 rows are fetched, and the widget data, grid
                                // formatting values and data strings below are all derived from
                                // them.
                                var dataResult = coreConfigHelper.GetDataTable(requiredDataFields, clonedDataset, 100);
                                dataResult?.Result.Data.ConvertNullAndBlanks(requiredDataFields);
                               
                                // Widget data is built when the query succeeded, or when no fields
                                // were requested at all, even if the query reported an error.
                                // Otherwise the exception message is returned with HasError, along
                                // with the posted request text.
                                if (!dataResult.HasError || requiredDataFields?.Count == 0)
                                {
                                    var result = coreConfigHelper.GetWidgetData(dataResult?.Result?.Data, KpiColumnNameCheck(columnBindingHelper.GetColumnBindings(requiredDataFields), fieldInfo), widgetInfo, requiredDataFields, clonedDataset, fieldInfo, this.DashboardObject);
                                    widgetData.Add("widgetData", result);
                                    Dictionary<string, object> dictHighLowValues = null;

                                    #region To handle grid data conditional formatting

                                    // Grid templates with bar display or conditional formatting
                                    // need per-column minimum and maximum values. These are
                                    // computed once and shared: the ?? on the second use skips a
                                    // second scan when the bar step has already filled them. Both
                                    // steps run on the fetched table before GetData and
                                    // GetFormattedData read it.
                                    if (widgetInfo[0].GridTemplate != null)
                                    {
                                        if (widgetInfo[0].GridTemplate.Any(i => i.DisplayTypeEnum == DisplayType.Bar))
                                        {
                                            dictHighLowValues = ConditionalFormattingHelper.GetMinAndMaxValues(dataResult.Result.Data, requiredDataFields);
                                            BarHelper.SetGridBarData(dataResult?.Result?.Data, widgetInfo[0].GridTemplate, dictHighLowValues);
                                        }

                                        if (widgetInfo[0].GridTemplate.Any(i => i.ConditionalFormatting.Count > 0))
                                        {
                                            dictHighLowValues = dictHighLowValues ?? ConditionalFormattingHelper.GetMinAndMaxValues(dataResult.Result.Data, requiredDataFields);
                                            ConditionalFormattingHelper.GetConditionFormattingColorCode(dataResult?.Result?.Data, dictHighLowValues, widgetInfo[0].GridTemplate);
                                        }
                                    }


                                    #endregion

                                    // The raw and formatted row strings come from the same table.
                                    // The raw string is deserialized again below as a JSON array,
                                    // only to count its rows.
                                    var resultAsString = coreConfigHelper.GetData(dataResult?.Result?.Data, fieldInfo, widgetInfo[0].ControlType);
                                    widgetData.Add("data", resultAsString);
                                    var formattedAsString = coreConfigHelper.GetFormattedData(dataResult?.Result?.Data, fieldInfo, widgetInfo[0].ControlType);
                                    widgetData.Add("formattedData", formattedAsString);
                                    widgetData.Add("columnBindings", _serializer.Serialize(columnBindingHelper.GetColumnBindings(requiredDataFields)));
                                    widgetData.Add("Error", false);
                                    // noDataAvailable is true only when fields were requested and
                                    // the array is empty; an empty array from a request with no
                                    // fields reports false.
                                    if (_serializer.Deserialize<List<object>>(resultAsString.ToString()).Count == 0 && requiredDataFields?.Count>0)
                                    {
                                        widgetData.Add("noDataAvailable", true);
                                    }
                                    else
                                    {
                                        widgetData.Add("noDataAvailable", false);
                                    }
                                    // For a card with a spark line, the spark line series is built
                                    // from the same rows and the method returns at once, so the
                                    // DatePicker step below never runs for it.
                                    if(sparkLineColumn != null)
                                    {
                                        var sparkData = coreConfigHelper.GetWidgetData(dataResult?.Result?.Data, KpiColumnNameCheck(columnBindingHelper.GetColumnBindings(requiredDataFields), fieldInfo), widgetInfo, requiredDataFields, clonedDataset, fieldInfo, this.DashboardObject, sparkLineColumn);
                                        widgetData.Add("sparkLineData", sparkData);
                                        return widgetData;
                                    }

                                    // For a DatePicker whose fields carry relative date options,
                                    // those options are returned beside the widget data as a JSON
                                    // map from display text to a start and end pair. Display texts
                                    // must be unique across all fields, because Dictionary.Add
                                    // throws on a repeated key; the general catch reports that
                                    // case.
                                    if(widgetInfo.FirstOrDefault().ControlType == "DatePicker")
                                    {
                                        var getSelectedSlectedFields = fieldInfo?.FirstOrDefault(i => i.FilterInfo?.RelativeDateOptions != null)?.FilterInfo?.RelativeDateOptions;
                                        if(getSelectedSlectedFields != null)
                                        {
                                            var relativeDates = new Dictionary<string,List<string>>();
                                            fieldInfo.ForEach(field =>
                                            {
                                                field?.FilterInfo?.RelativeDateOptions.ForEach(dateInfo =>
                                                {
                                                    relativeDates.Add(dateInfo.DisplayText, new List<String>() { dateInfo.Filter.StartDate, dateInfo.Filter.EndDate });
                                                });
                                            });
                                            return new { widgetData = widgetData, relativeDates = Newtonsoft.Json.JsonConvert.SerializeObject(relativeDates) };
                                        }
                                    }
                                    return widgetData;
                                }
                                else
                                {
                                    return new { HasError = true, Message = "Sf_Exception - " + dataResult.Exception.Message, QueryString = request };
                                }
                            }
                        }
                        break;
                    }

                // databaseExt is parsed case-insensitively into FileType; an unknown extension
                // throws and is reported by the general catch.
                case DesignerAction.DataBaseLoad:
                    {
                          string ext = jsonResult["databaseExt"].ToString();
                          return new { OperationResult = GetAvailableDB((FileType)Enum.Parse(typeof(FileType), ext, true)) };
                    }

                // Returns query text for the code editor. EditCodeView returns the stored query of
                // the dataset's first table, or null when that table is not a custom query table.
                // Any other type generates a 100-row query on the registered dataset only to read
                // its query string.
                case DesignerAction.CodeView:
                    {
                          string datasetName = jsonResult["dataSetName"].ToString();
                          // The dataset is looked up by Name, not Id. When no dataset has that
                          // name, a new empty one is used; EditCodeView then yields null, and the
                          // generated query below is null as well.
                          SffDataSource dataset = this.DashboardObject?.DataSources?.FirstOrDefault(i => i.Name.Equals(datasetName)) ?? new SffDataSource(this.DashboardObject);
                          if (jsonResult["type"].ToString() == "EditCodeView")
                          {
                              return new
                              {
                                  OperationResult = (dataset?.Tables?.FirstOrDefault() as DataSourceCustomQueryTable)?.CustomQuery
                              };
                          }

                          dataset.Name = datasetName;
                          // The query columns are the visible source fields plus the expressions.
                          // The fetched data is discarded and only queryString is kept.
                          string result = this.DashboardObject?.DataSources?.FirstOrDefault(i => i.Name.Equals(datasetName))?.GetDataTableAsync(dataset?.GetVisibleSourceFields().Union(dataset.Expressions), 100, 0, null).Result?.Result?.queryString;
                          // Internal Ids in the query are replaced by display names, first for
                          // fields, then tables, then expressions, so the editor shows readable
                          // identifiers; a field with Id f1 and Name Sales turns every f1 in the
                          // text into Sales.
                          dataset?.Tables?.ForEach(i => { i.Fields?.ForEach(j => { result = result?.Replace(j.Id, j.Name); }); });
                          dataset?.Tables?.ForEach(i => { result = result?.Replace(i.Id, i.Name); });
                          dataset?.Expressions?.ForEach(i => { result = result?.Replace(i.Id, i.Name); });
                          return new
                          {
                              OperationResult = result
                          };
                    }
                // Removes every table from the dataset, or from a new dataset with the posted Id,
                // and registers it again so the design view starts empty. Removing before adding
                // leaves a single entry under that Id. The result is the empty starting object.
                case DesignerAction.SwitchtoDesignView:
                    {
                        string dataSetId = jsonResult["dataSetId"].ToString();
                        SffDataSource dataSet = this.DashboardObject.DataSources.Get(dataSetId) ?? new SffDataSource(this.DashboardObject) { Id = dataSetId };
                        dataSet.RemoveAllTable();
                        if (this.DashboardObject.DataSources.Any(i => i.Id.Equals(dataSet.Id)))
                        {
                            this.DashboardObject.DataSources.Remove(dataSet.Id);
                        }
                        this.DashboardObject.DataSources.Add(dataSet);
                        this.AutoSaveReport(clientID);
                        break;
                    }
                // Returns the preview grid for the dataset. An unknown Id previews a new empty
                // dataset, which is not added to the dashboard.
                case DesignerAction.EditDataSet:
                    {
                        string datasetName = jsonResult["dataSetName"].ToString();
                        string datasetId = jsonResult["dataSetId"].ToString();
                        SffDataSource dataSet = this.DashboardObject.DataSources.Get(datasetId) ?? new SffDataSource(this.DashboardObject) { Id = datasetId };
                        this.UpdateJalritiaExtension(datasetId, jsonResult);
                        return coreConfigHelper.GetPreviewGridData(dataSet);
                    }

                // Removes the dataset, then removes any connection whose Name equals the dataset's
                // Name, and saves. The inner catch logs the error and returns Status false with
                // the message; an unknown Id leaves currentdataSource null and ends there. Success
                // breaks and returns the empty starting object.
                case DesignerAction.DeleteDataSet:
                    {
                          try
                          {
                              string datasetId = jsonResult["dataSetId"].ToString();
                              SffDataSource currentdataSource = this.DashboardObject.DataSources.Get(datasetId);
                              this.DashboardObject.DataSources.Remove(datasetId);
                              if (this.DashboardObject.Connections.Any(i => i.Name.Equals(currentdataSource.Name)))
                              {
                                  ConnectionBase connectionBase = this.DashboardObject.Connections.FirstOrDefault(i => i.Name.Equals(currentdataSource.Name));
                                  this.DashboardObject.Connections.Remove(connectionBase.Id);
                              }
                              this.AutoSaveReport(clientID);
                          }
                          catch (Exception ex)
                          {
                              BaseLogHandler.LogError(ex.Message, true, ex, System.Reflection.MethodBase.GetCurrentMethod());
                              return new
                              {
                                  Status = false,
                                  ErrorDetails = ex.Message
                              };
                          }

                          break;
                    }

                // Checks a posted connection. If it is valid, this either reads its schema in
                // extract mode or registers the connection with the dashboard. The connection
                // comes from the plugin that matches the provider, is named after the data source,
                // and is then ported with the provider's connection extension.
                case DesignerAction.TestConnection:
                    {
                          datasource = jsonResult["datasource"].ToString();
                          DataSource dataSource = Newtonsoft.Json.JsonConvert.DeserializeObject<DataSource>(datasource);
                          Web.Data.Handler.DashboardServerHelpers.UpdateResult update = new Web.Data.Handler.DashboardServerHelpers.UpdateResult();
                          var crypto = new DataProvider(dataSource);
                          designerResult = new { OperationResult = crypto.IsTestConnection() };

                          ConnectionBase connection = coreConfigHelper.GetConnectionPlugin(this.GetConnectionId(dataSource.Provider)).BuildNewConnection(this.DashboardObject);

                          // For the Jalritia provider, the table list is built from the entity
                          // schema's links. It is stored as a comma-separated string on the data
                          // source and as a split list on the connection.
                          if (dataSource.Provider.Equals("Jalritia"))
                          {
                            var entitySchema = this.GetJalritiaSchema(dataSource.WebUrl);
                            if (entitySchema != null && entitySchema._links.Count > 0)
                            {
                                dataSource.Tables = this.GetEntitySchema(entitySchema._links);
                                connection.SelectedTablesInfo = dataSource.Tables.Split(',').ToList();
                            }
                          }
                          else
                          {
                              connection.SelectedTablesInfo = update?.UpdatedTableInfo;
                          }

                          connection.Name = dataSource.Name;

                          // Only the providers listed here keep their provider name as the
                          // connection Tag; every other provider gets a null Tag.
                          switch (dataSource.Provider)
                          {
                              case "AzureSQLDataWarehouse":
                              case "Redshift":
                              case "AmazonAuroraMySQL":
                              case "AmazonAuroraPostgreSQL":
                              case "GoogleCloudMySQL":
                              case "MemSQL":
                                case "MariaDB":
                                case "GoogleCloudPostgreSQL":
                                  connection.Tag = dataSource.Provider;
                                  break;
                              default:
                                  connection.Tag = null;
                                  break;
                          }



                          ConnectionBase IntializedConnection = new ConnectionPorter(connection).PortConnection(crypto.GetConnectionExtension());

                          // The ported connection takes the posted data source Id. Other cases
                          // find connections by Id, for example DatabaseSchema, which looks for
                          // the connection whose Id equals a dataset Id.
                          IntializedConnection.Id = dataSource.Id;

                          // Validity is checked on the connection as built before porting, and
                          // .Result blocks until the check completes. OperationResult is the
                          // string "true" on success, or the exception message otherwise.
                          var connectionValidCheckResult = connection.IsConnectionValidAsync();
                          designerResult = new { OperationResult = connectionValidCheckResult.Result ? "true" : connectionValidCheckResult.Exception?.Message?.ToString() };

                          object schemaTypes = null;
                          // On success, extract mode only reads the schema into tree views for the
                          // client and does not add the connection to the dashboard. Other modes
                          // add the connection, and when mode is connection they also create a
                          // data source for it.
                          if (connectionValidCheckResult?.Result == true)
                          {
                              SffDataSource ds = this.DashboardObject.DataSources.Get(dataSource.Id);
                              // Code to get extracted schema details
                              if (dataSource.Mode?.ToLower() == "extract")
                              {
                                  var categories = IntializedConnection.GetSchemaAsync(null, new SchemaDetails { isExtractMode = true }, false).Result?.Categories;
                                  schemaTypes = coreConfigHelper.GetTreeViewSchema(categories, false);
                                  var lazyResult = coreConfigHelper.GetTreeViewSchemaList(categories);
                                  var jsondata = this.GetJsonSourceSchema(lazyResult as Web.Serialization.Data.DataBase, "");
                                  designerResult = new { OperationResult = this.GetTableSchamas(jsondata, ""), DataSetId = "", Visible = true };
                              }
                              else
                              {
                                  this.DashboardObject.Connections.Add(IntializedConnection);

                                  // Auto add Datasource for the Server type connections
                                  string mode = jsonResult.ContainsKey("mode") ? jsonResult["mode"].ToString() : null;
                                  if (mode != null && mode == "connection")
                                  {
                                      this.AddDataSourceForServerMode(clientID, dataSource);
                                  }
                                  designerResult = null;
                              }
                              // DataSetId carries designerResult: in extract mode that is the
                              // schema object built above, and after registering a connection it
                              // is null. The report is saved whether or not the check passed.
                              designerResult = new { OperationResult = connectionValidCheckResult.Result ? "true" : connectionValidCheckResult.Exception?.Message?.ToString(), DataSetId = designerResult, DataSchema = schemaTypes };
                          }
                          this.AutoSaveReport(clientID);
                          break;
                    }

                // Lists the databases reachable with the posted connection details; nothing is
                // stored on the dashboard.
                case DesignerAction.DataBases:
                    datasource = jsonResult["datasource"].ToString();
                    DataSource dataSourceValue = Newtonsoft.Json.JsonConvert.DeserializeObject<DataSource>(datasource);
                    var dataProvider = new DataProvider(dataSourceValue);
                    return new
                    {
                        OperationResult = dataProvider.GetDataBases()
                    };

                // Lists server names for the posted data source; like DataBases, it changes no
                // dashboard state.
                case DesignerAction.ServerInstance:
                    datasource = jsonResult["datasource"].ToString();
                    DataSource dataSourceInstance = Newtonsoft.Json.JsonConvert.DeserializeObject<DataSource>(datasource);
                    DataProvider serverInstanceProvider = new DataProvider(dataSourceInstance);
                    return new
                    {
                        OperationResult = serverInstanceProvider.GetServerNames()
                    };

                // Loads the schema tree for a dataset's connection. When isEdit is True, the
                // report is saved with AutoSaveReport(clientID, true) before the dataset and
                // connections are changed below.
                case DesignerAction.DatabaseSchema:
                    {

                          if (jsonResult.ContainsKey("isEdit") && jsonResult["isEdit"].ToString().Equals("True"))
                          {
                              this.AutoSaveReport(clientID, true);
                          }
                          datasource = jsonResult["datasource"].ToString();

                          string viewType = string.Empty;
                          if (jsonResult.ContainsKey("viewType"))
                          {
                              viewType = jsonResult["viewType"].ToString();
                          }
                          DataSource dataSource = Newtonsoft.Json.JsonConvert.DeserializeObject<DataSource>(datasource);

                          string dataSetId = jsonResult["dataSetId"].ToString();
                          SffDataSource requiredDS = this.DashboardObject.DataSources.Get(dataSetId);
                          // A dataset missing from the dashboard is created with the posted Id,
                          // given the saved source connection as OriginalDataSource, and named
                          // after the data source. Because Get has just returned null, the inner
                          // lookup falls back to a new dataset.
                          if (requiredDS == null)
                          {
                              SffDataSource dataSet = this.DashboardObject.DataSources.Get(dataSetId) ?? new SffDataSource(this.DashboardObject) { Id = dataSetId };
                              if (this.DashboardObject.DataSources.Any(i => i.Id.Equals(dataSet.Id)))
                              {
                                  this.DashboardObject.DataSources.Remove(dataSet.Id);
                              }

                              if (dataSet.OriginalDataSource == null)
                              {
                                  dataSet.OriginalDataSource = this.LoadSavedSourceConnection(clientID, dataSource);
                              }

                              this.DashboardObject.DataSources.Add(dataSet);
                              requiredDS = this.DashboardObject.DataSources.Get(dataSetId);
                              if (requiredDS != null)
                              {
                                  requiredDS.Name = dataSource.Name;
                              }
                          }

                          // ReconnectWithRetainSchema rebinds the dataset to a changed connection.
                          // Unless its value is the string True, ClearDataSet empties the dataset
                          // for the new connection. For File, Excel, Parquet, file, web,
                          // Salesforce and MongoDB sources, the connection stored under
                          // oldDataSourceId is reused: it takes the Id of the connection
                          // registered under the new data source Id and the new name, and is
                          // written back with Update.
                          if (jsonResult.ContainsKey("ReconnectWithRetainSchema"))
                          {
                                    if (dataSource?.ConnectionProperties?.DataProviderType == ProviderType.File
                                        || dataSource?.ConnectionProperties?.DataProviderType == ProviderType.Excel
                                        || dataSource?.ConnectionProperties?.DataProviderType == ProviderType.Parquet
                                        || dataSource?.Provider?.ToLowerInvariant() == "file"
                                        || dataSource?.Provider?.ToLowerInvariant() == "web"
                                        || dataSource?.ConnectionProperties?.DataProviderType.ToString().ToLowerInvariant() == "salesforce"
                                        || dataSource?.ConnectionProperties?.DataProviderType.ToString().ToLowerInvariant() == "mongodb")
                                    {
                                        ConnectionBase requiredConnectionInfo = this.DashboardObject.Connections?.FirstOrDefault(i => i.Id.Equals(jsonResult["oldDataSourceId"].ToString()));
                                        requiredConnectionInfo.Id = this.DashboardObject.Connections.FirstOrDefault(i => i.Id.Equals(dataSource.Id)).Id;
                                        requiredConnectionInfo.Name = dataSource.Name;
                                        this.DashboardObject.Connections.Update(requiredConnectionInfo);

                                        if (!jsonResult["ReconnectWithRetainSchema"].ToString().Equals("True"))
                                        {
                                            requiredConnectionInfo?.ClearDataSet(requiredDS);
                                        }

                                        // OriginalDataSource is cleared and reloaded from the
                                        // saved connection, so the dataset points at the
                                        // reconnected source.
                                        requiredDS.OriginalDataSource = null;
                                        requiredDS.OriginalDataSource = this.LoadSavedSourceConnection(clientID, dataSource);
                                    }
                                    else
                                    {
                                        // Extract-mode server sources only clear the dataset
                                        // (unless retaining) and reload OriginalDataSource. Live
                                        // server sources build and port a fresh connection; if it
                                        // is valid, it takes the Id of the existing connection
                                        // with the same name, and Update replaces that connection.
                                        if (dataSource.Mode == "Extract")
                                        {
                                            ConnectionBase requiredConnectionInfo = this.DashboardObject.Connections?.FirstOrDefault(i => i.Id.Equals(jsonResult["oldDataSourceId"].ToString()));

                                            if (!jsonResult["ReconnectWithRetainSchema"].ToString().Equals("True"))
                                            {
                                                requiredConnectionInfo?.ClearDataSet(requiredDS);
                                            }
                                            requiredDS.OriginalDataSource = null;
                                            requiredDS.OriginalDataSource = this.LoadSavedSourceConnection(clientID, dataSource);
                                        }
                                        else
                                        {
                                            var crypto = new DataProvider(dataSource);
                                            ConnectionBase connection = coreConfigHelper.GetConnectionPlugin(this.GetConnectionId(dataSource.Provider)).BuildNewConnection(this.DashboardObject);
                                            connection.Name = dataSource.Name;
                                            ConnectionBase initializedConnection = new ConnectionPorter(connection).PortConnection(crypto.GetConnectionExtension());
                                            if (dataSource.Provider.Equals("Jalritia"))
                                            {
                                                var entitySchema = this.GetJalritiaSchema(dataSource.WebUrl);
                                                if (entitySchema != null && entitySchema._links.Count > 0)
                                                {
                                                    dataSource.Tables = this.GetEntitySchema(entitySchema._links);
                                                    initializedConnection.SelectedTablesInfo = dataSource.Tables.Split(',').ToList();
                                                }
                                            }
                                            if (connection.IsConnectionValidAsync().Result)
                                            {
                                                initializedConnection.Id = this.DashboardObject.Connections.FirstOrDefault(i => i.Name.Equals(connection.Name)).Id;
                                            }
                                            this.DashboardObject.Connections.Update(initializedConnection);

                                            if (!jsonResult["ReconnectWithRetainSchema"].ToString().Equals("True"))
                                            {
                                                initializedConnection?.ClearDataSet(requiredDS);
                                            }
                                        }
                                    }
                          }

                          // The dataset's connection is the one whose Id equals the dataset Id.
                          ConnectionBase currentConnection = this.DashboardObject.Connections.FirstOrDefault(i => i.Id.Equals(requiredDS?.Id));

                          string errorDetails = string.Empty;
                          // isFileConnection marks sources whose table names come from a lookup
                          // table instead of the live schema; isConnected covers extract mode or
                          // any extraction details. Together the two flags choose the schema call,
                          // decide whether shared tables are returned, and choose how the final
                          // tree is built.
                          bool isFileConnection = dataSource?.ConnectionProperties?.DataProviderType == ProviderType.Parquet || dataSource?.Provider?.ToLowerInvariant() == "mongodb" || dataSource?.ConnectionProperties?.DataProviderType == ProviderType.File || dataSource?.ConnectionProperties?.DataProviderType == ProviderType.Excel || dataSource?.Provider?.ToLowerInvariant() == "file" || dataSource?.Provider?.ToLowerInvariant() == "web" || dataSource?.ConnectionProperties?.DataProviderType == ProviderType.WEB || dataSource?.Provider?.ToLowerInvariant() == "salesforce";
                          bool isConnected = (dataSource.Mode?.Equals("Extract") ?? false) || dataSource.ExtractionParams?.ExtractionModeDetails != null;
                          // A live connection gets a lazy schema for viewType; an extracted one
                          // reads the full schema without a view type.
                          var schema = !isConnected ? currentConnection?.GetSchemaAsync(viewType, null, true)?.Result : currentConnection?.GetSchemaAsync(null, null, false)?.Result;
                          // The dataset's shared tables are returned separately only for extracted
                          // or file sources; otherwise SharedDataSchema is null.
                          object treeViewSchema = (isConnected || isFileConnection) ? this.GetSharedTablesOnLoad(jsonResult, requiredDS?.Tables.Where(i => i.IsShared).ToList(), schema?.Categories) : null;
                          var fetchRequiredTables = new List<string>();

                          // For file sources, table names come from the intermediate database's
                          // lookup table for this client and data source Id; when that yields
                          // none, the dataset's own table names are used. errorDetails holds the
                          // data source Id here and is returned as DataSetId.
                          if (isFileConnection)
                          {
                              var connectionString = currentConnection.GetIdentityParameters();
                              var connectionType = GetConnectionTypeFromPluginId(currentConnection.PluginUID);
                              var connectionInfo = PortConnectionStringBuilder(connectionString, connectionType);
                              var intermediateDBHelper = new Web.Data.Handler.IntermediateDbDataMover(connectionInfo, null);
                              errorDetails = dataSource.Id;
                              fetchRequiredTables = intermediateDBHelper.RetriveTableNameFromLookupTable(clientID, errorDetails);
                              if (fetchRequiredTables.Count == 0 && requiredDS != null && requiredDS.Tables != null)
                              {
                                  fetchRequiredTables = requiredDS.Tables.Select(i => i.Name).ToList();
                              }
                          }
                          else if (isConnected)
                          {
                              // The extracted schema lists tables from many sources, so only
                              // tables whose Schema equals this data source Id are kept, and their
                              // Ids are collected; for source s1, a category holding tables of s1
                              // and s2 keeps only the s1 tables.
                              schema?.Categories?.ForEach(i =>
                              {
                                  i.Tables.RemoveAll(j => j.Schema != dataSource.Id);
                              });
                              foreach (SchemaCategory category in schema.Categories)
                              {
                                  if (category.Tables.Count > 0)
                                  {
                                      foreach (SchemaTable table in category.Tables)
                                      {
                                          fetchRequiredTables.Add(table.Id);
                                      }
                                  }
                              }

                              errorDetails = dataSource.Id;
                          }

                          // Extracted and file sources get a flat tree of the collected table
                          // names under Tables; live sources get the lazy schema results for
                          // viewType.
                          object returnResult = (isFileConnection || isConnected) ? coreConfigHelper.GetTreeViewSchemaForFiles(fetchRequiredTables, errorDetails, "Tables") : coreConfigHelper.GetLazySchemaResults(viewType, schema?.GetLazyResults(), true);

                          designerResult = new { DataSchema = returnResult, DataSetId = errorDetails, SharedDataSchema = treeViewSchema };
                          this.AutoSaveReport(clientID);
                          break;
                    }

                // Reads the lazy schema of one table and reports whether any node is named Name or
                // ref. A dataset with no matching connection leaves schema null; reading .Result
                // then throws, and the general catch reports it.
                case DesignerAction.checkNestedColumnAvailability:
                    {
                          string requireddataSetId = jsonResult["dataSetId"].ToString();
                          string schemaName = jsonResult["schemaName"].ToString();
                          string viewType = jsonResult["viewType"].ToString();
                          string nodeName = jsonResult["tableName"].ToString();
                          SffDataSource requiredDS = this.DashboardObject.DataSources.Get(requireddataSetId);
                          ConnectionBase currentConnection = this.DashboardObject.Connections.FirstOrDefault(i => i.Id.Equals(requiredDS?.Id));

                          SchemaDetails schemaDetails = new SchemaDetails() { schemaName = schemaName, tableName = nodeName };
                          var schema = currentConnection?.GetSchemaAsync(viewType, schemaDetails, true);
                          return new
                          {
                              hasNestedColumns = schema.Result?.GetLazyResults().Any(i => i.Name == "Name" || i.Name == "ref") == true
                          };
                    }

                // Applies visibility changes to the child columns of one table. Only fields whose
                // visibility actually changes are updated, and ClearInitialFilter runs for each of
                // those with that column alone, so unchanged columns keep their filters. The
                // preview is built before saving and then returned.
                case DesignerAction.NodeExpandCollapseAction:
                    {
                          DashboardDesignerHelper me = this;
                          string datasetID = jsonResult["dataSetId"].ToString();
                          string tableID = jsonResult["tableId"].ToString();
                          List<ColumnFormat> childColumns = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ColumnFormat>>(jsonResult["childColumnList"].ToString());
                          SffDataSource requiredDS = this.DashboardObject.DataSources.Get(datasetID);
                          DataSourceTable requiredTable = requiredDS.Tables?.FirstOrDefault(i => i.Id == tableID);
                          childColumns.ForEach(column =>
                          {
                              DataSourceField field = requiredTable.Fields?.FirstOrDefault(i => i.Id == column.Id);
                              if (field != null)
                              {
                                  if (field.IsVisible != column.IsVisible)
                                  {
                                      field.IsVisible = column.IsVisible;
                                      me.ClearInitialFilter(requiredDS, field, new List<ColumnFormat> { column });
                                  }
                              }
                          });
                          UpdateJalritiaExtension(datasetID, jsonResult);
                          var dataResult = coreConfigHelper.GetPreviewGridData(requiredDS);
                          this.AutoSaveReport(clientID);
                          return dataResult;
                    }

                // Sets one visibility on every top-level field of the table, and on nested fields
                // whose parent Id appears in nestedColumnInfo. All dataset filters are then
                // cleared before the preview is built.
                case DesignerAction.ColumnVisibilityAction:
                    {
                        string datasetID = jsonResult["dataSetId"].ToString();
                        string tableID = jsonResult["tableId"].ToString();
                        List<string> nestedColumnList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(jsonResult["nestedColumnInfo"].ToString());
                        bool isVisible = jsonResult["isVisible"].ToString() == "True";
                        SffDataSource requiredDS = this.DashboardObject.DataSources.Get(datasetID);
                        // With nestedColumnInfo holding only p1, top-level fields and the children
                        // of p1 change, while the children of p2 keep their state; an unknown
                        // tableId makes FirstOrDefault return null and the field access throws.
                        requiredDS.Tables?.FirstOrDefault(i => i.Id == tableID).Fields?.FindAll(i => i.ParentFieldId == null || nestedColumnList.Any(j => j == i.ParentFieldId)).ForEach(i => { i.IsVisible = isVisible; });
                        requiredDS?.MainFilters?.Clear();
                        UpdateJalritiaExtension(datasetID, jsonResult);
                        var dataResult = coreConfigHelper.GetPreviewGridData(requiredDS);
                        this.AutoSaveReport(clientID);
                        return dataResult;
                    }

                // Keeps only the table fields whose Name appears in visibleColumnList, and
                // replaces the table's nested column info with the ported nestedColumnInfo fields.
                // The fields to remove are found on a ToList copy, so removing them from the
                // table's list does not disturb that search.
                case DesignerAction.updateDatasourceTableInfo:
                    {
                        string datasetID = jsonResult["dataSetId"].ToString();
                        string tableID = jsonResult["tableId"].ToString();
                        List<FieldInfo> nestedColumnInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<List<FieldInfo>>(jsonResult["nestedColumnInfo"].ToString());
                        List<string> requiredColumnInfoList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(jsonResult["visibleColumnList"].ToString());
                        SffDataSource requiredDS = this.DashboardObject.DataSources.Get(datasetID);
                        DataSourceTable requiredTable = requiredDS.Tables?.FirstOrDefault(i => i.Id == tableID);
                        List<DataSourceField> selectedColumnList = new DataFetchHelper(this.DashboardObject).PortFieldInfo(nestedColumnInfo, requiredDS);

                        List<DataSourceField> removableFields = requiredTable?.Fields?.ToList().FindAll(i => !requiredColumnInfoList.Any(j => i.Name == j));

                        removableFields?.ForEach(field => requiredTable?.Fields.Remove(field));

                        requiredTable?.NestedColumnInfo.Clear();
                        requiredTable?.NestedColumnInfo.AddRange(selectedColumnList);
                        this.AutoSaveReport(clientID);
                        break;
                    }

                // When tableData is present, each JSON item is parsed into its own request
                // dictionary and handled by GetChildList, and table data and names are collected
                // in order. jsonResult is replaced for each item, and the case returns right after
                // the loop.
                case DesignerAction.GetChildList:
                    {
                        var tableData = new List<object>();
                        var tableName = new List<string>();
                        var lastResult = new Dictionary<string, object>();
                        if (jsonResult.ContainsKey("tableData"))
                        {
                            foreach (var ls in ((dynamic)JsonConvert.DeserializeObject(jsonResult["tableData"].ToString())))
                            {
                                JObject tabledatas = (dynamic)JsonConvert.DeserializeObject(ls.ToString());
                                jsonResult = tabledatas.ToObject<Dictionary<string, object>>();
                                lastResult = this.GetChildList(jsonResult, coreConfigHelper);
                                tableData.Add(lastResult["tableData"]);
                                tableName.Add(lastResult["tableName"].ToString());
                            }
                            return new { tableData = tableData, tableName = tableName };
                        }

                        // A single request uses GetTreeViewTableData when hasNestedColumns is True
                        // and GetChildList otherwise. Either result must hold tableData, tableName
                        // and treeData, or the indexer throws; dynamicAliasName is optional.
                        lastResult = jsonResult.ContainsKey("hasNestedColumns") && jsonResult["hasNestedColumns"].ToString() == "True" ? this.GetTreeViewTableData(jsonResult, coreConfigHelper, clientID) : this.GetChildList(jsonResult, coreConfigHelper);
                        return new { tableData = lastResult["tableData"], tableName = lastResult["tableName"].ToString(), tables = lastResult["treeData"], dynamicAliasName = lastResult.ContainsKey("dynamicAliasName") ? lastResult["dynamicAliasName"] : null };
                    }

                // File, Excel, Parquet and Salesforce providers, compared case-insensitively with
                // the enum names, go to FileTypeReconnect; every other provider goes to
                // ServerTypeReconnect.
                case DesignerAction.ReconnectDatabase:
                    {
                          datasource = jsonResult["datasource"].ToString();
                          DataSource datasourceObj = Newtonsoft.Json.JsonConvert.DeserializeObject<DataSource>(datasource);
                          string requiredDSId = jsonResult["dataSetId"].ToString();
                          SffDataSource requiredDS = this.DashboardObject.DataSources.Get(requiredDSId);
                          string codeView = jsonResult["codeView"].ToString();

                          if (datasourceObj?.Provider.ToLowerInvariant() == ProviderType.File.ToString().ToLowerInvariant()
                              || datasourceObj?.Provider.ToLowerInvariant() == ProviderType.Excel.ToString().ToLowerInvariant()
                              || datasourceObj?.Provider.ToLowerInvariant() == ProviderType.Parquet.ToString().ToLowerInvariant()
                              || datasourceObj?.Provider.ToLowerInvariant() == "salesforce")
                          {
                              return this.FileTypeReconnect(jsonResult, datasourceObj, requiredDSId, codeView, coreConfigHelper);
                          }

                          return this.ServerTypeReconnect(jsonResult, datasourceObj, requiredDSId, codeView, coreConfigHelper);
                    }

                // Adds a table through GetSchemaFields, then rebuilds joins from the posted
                // joinInfo. Existing relations are always cleared, and new joins are built only
                // when the dataset holds more than one table, so a single table ends with no
                // relations.
                case DesignerAction.AddNewTable:
                    {
                        string datasetName = jsonResult["dataSetName"].ToString();
                        string datasetId = jsonResult["dataSetId"].ToString();
                        string joininfo = jsonResult["joinInfo"].ToString();
                        string tableID = jsonResult["tableId"].ToString();
                        Convert.ToBoolean(jsonResult["addProcedure"].ToString());
                        List<JoinTableInfo> joinDetails = Web.Serialization.Utility.JsonConverter.Deserialize<List<JoinTableInfo>>(joininfo);
                        SffDataSource dataSet = this.DashboardObject.DataSources.Get(datasetId) ?? new SffDataSource(this.DashboardObject) { Id = datasetId, Name = datasetName };
                        dataSet = this.GetSchemaFields(false, jsonResult, dataSet);
                        UpdateJalritiaExtension(datasetId, jsonResult);
                        dataSet?.TableRelations?.Clear();
                        // to disable the visibility of columns on adding new table in jalritia
                        if (jsonResult["tableSchema"].ToString() == ProviderType.OData.ToString())
                        {
                            // For an OData table schema, every field of the newly added table
                            // starts hidden.
                            dataSet?.Tables?.FirstOrDefault(i => i.Id == tableID)?.Fields.ForEach(field =>
                            {
                                field.IsVisible = false;
                            });
                        }

                        if (dataSet.Tables.Count > 1)
                        {
                            this.BuildJoinInfoCore(joinDetails, dataSet);
                        }

                        var dataResult = coreConfigHelper.GetPreviewGridData(dataSet);

                        this.AutoSaveReport(clientID);
                        return dataResult;
                    }

                // Lists columns for the field picker: the requested table's columns first, then
                // the columns of the other tables, then the dataset expressions. Expression fields
                // inside the other tables report their FullId; plain fields report their Id.
                case DesignerAction.GetTableFields:
                    {
                        string datasetName = jsonResult["dataSetName"].ToString();
                        string datasetId = jsonResult["dataSetId"].ToString();
                        string tableID = jsonResult["tableId"].ToString();
                        bool isJalritiaConnection = jsonResult["tableSchema"].ToString() == ProviderType.OData.ToString();
                        // Columns are forced hidden only for a new table on an OData schema. With
                        // isNewTable True and tableSchema OData, every table column reports
                        // Visibility false, while expressions keep their own visibility.
                        bool isColVisible = jsonResult["isNewTable"].ToString() == "True" & isJalritiaConnection ? false : true;
                        SffDataSource dataSet = this.DashboardObject.DataSources.Get(datasetId) ?? new SffDataSource(this.DashboardObject) { Id = datasetId, Name = datasetName };
                        dataSet = this.GetSchemaFields(true, jsonResult, dataSet);
                        List<TableCol> columns = new List<TableCol>();
                        dataSet?.Tables.ForEach(tables =>
                        {
                            if (tables.Id.Equals(tableID))
                            {
                                tables?.Fields.ForEach(column => columns.Add(new TableCol()
                                {
                                    ColumnName = column.Name,
                                    AliasName = column.SourceQueryField.Alias,
                                    DataType = column.Type.Type.ToString(),
                                    Visibility = isColVisible ? column.IsVisible : false,
                                    Id = column.Id,
                                    sourceTableId = column.SourceQueryField.TableId
                                }));
                            }
                        });

                        dataSet?.Tables.ForEach(tables =>
                        {
                            if (!tables.Id.Equals(tableID))
                            {
                                tables?.Fields.ForEach(column => columns.Add(new TableCol()
                                {
                                    ColumnName = column.Name,
                                    AliasName = column.SourceQueryField.Alias,
                                    DataType = column.Type.Type.ToString(),
                                    Visibility = isColVisible ? column.IsVisible : false,
                                    Id = column is DataSourceExpressionField ? column.FullId : column.Id,
                                    sourceTableId = column.SourceQueryField.TableId
                                }));
                            }
                        });

                        dataSet?.Expressions.ForEach(fields => columns.Add(new TableCol()
                        {
                            ColumnName = fields.Name,
                            AliasName = fields.Name,
                            DataType = fields.Type.Type.ToString(),
                            Visibility = fields.IsVisible,
                            Id = fields.FullId,
                            sourceTableId = fields.SourceQueryField.TableId
                        }));

                        string serializedColumns = _serializer.Serialize(columns);
                        this.AutoSaveReport(clientID);
                        // With IsReconnect, the Ids of every table in the dataset are returned
                        // beside the columns; otherwise only the column string is returned. The
                        // report is saved in both cases.
                        if (jsonResult.ContainsKey("IsReconnect"))
                        {
                            List<string> validTables = new List<string>();
                            dataSet?.Tables.ForEach(i => validTables.Add(i.Id));
                            return new { Columns = _serializer.Serialize(columns), ValidTables = _serializer.Serialize(validTables) };
                        }
                        else
                        {
                            return serializedColumns;
                        }
                    }

                // Removes the table with tableId through its TableIdentifier and saves. An Id that
                // matches no table leaves table null and throws, which the general catch reports.
                case DesignerAction.CancelJoin:
                    {
                        string datasetName = jsonResult["dataSetName"].ToString();
                        string datasetId = jsonResult["dataSetId"].ToString();
                        string tableId = jsonResult["tableId"].ToString();
                        SffDataSource dataSet = this.DashboardObject.DataSources.Get(datasetId) ?? new SffDataSource(this.DashboardObject) { Id = datasetId, Name = datasetName };
                        DataSourceTable table = dataSet.Tables.FirstOrDefault(i => i.Id.Equals(tableId));
                        dataSet.RemoveTable(table.TableIdentifier);
                        this.AutoSaveReport(clientID);
                        break;
                    }

                // Replaces the dataset's initial filters with ones generated from the posted
                // schema info, and previews the filtered data. The dataset is then registered
                // again under its Id and the report is saved.
                case DesignerAction.InitialFilterAction:
                    {
                        var filter = jsonResult["filter"]?.ToString();
                        List<InitialFilterSchemaInfo> initialFilterInfo = Web.Serialization.Utility.JsonConverter.Deserialize<List<InitialFilterSchemaInfo>>(filter);
                        string requireDSId = jsonResult["dataSetId"].ToString();
                        SffDataSource requiredDataset = this.DashboardObject.DataSources.Get(requireDSId);
                        List<DataSourceField> dataSourceField = new InitialFilterHelper(this.DashboardObject).GenerateInitialFilterInfo(initialFilterInfo, requiredDataset);
                        requiredDataset.MainFilters?.Clear();
                        requiredDataset.MainFilters?.AddRange(dataSourceField);
                        UpdateJalritiaExtension(requireDSId, jsonResult);

                        var dataResult = coreConfigHelper.GetPreviewGridData(requiredDataset);
                        if (this.DashboardObject.DataSources.Any(i => i.Id.Equals(requiredDataset.Id)))
                        {
                            this.DashboardObject.DataSources.Remove(requiredDataset.Id);
                        }
                        this.DashboardObject.DataSources.Add(requiredDataset);
                        this.AutoSaveReport(clientID);
                        return dataResult;
                    }

                // Handles four kinds of request: closing a table, editing expressions, running a
                // procedure, and running or reconnecting a custom query. The procedure branch
                // saves and returns at once. For the others, the change is committed to the
                // dashboard only when the result's HasError property is false.
                case DesignerAction.ExecuteQuery:
                    {
                        var returnResult = new object();
                        string datasetName = jsonResult["dataSetName"].ToString();
                        string datasetId = jsonResult["dataSetId"].ToString();

                        SffDataSource dataSet = this.DashboardObject.DataSources.Get(datasetId);
                        if (dataSet == null)
                        {
                            dataSet = new SffDataSource(this.DashboardObject) { Id = datasetId };
                        }

                        SffDataSource dataSetClone = null;

                        // Closing removes the table with the posted name and schema, using the
                        // posted extraction details and join info. For a programmability table,
                        // the cache entry keyed by the dataset Id is removed first.
                        if (jsonResult.ContainsKey("action") && jsonResult["action"]?.ToString().Equals("close") == true)
                        {
                                  SortedList<string, string> extractionDetails = Web.Serialization.Utility.JsonConverter.Deserialize<SortedList<string, string>>(jsonResult["selectedItem"].ToString());
                                  string tableToRemove = jsonResult["tableName"].ToString();
                                  string tableSchema = jsonResult["tableSchema"].ToString();
                                  List<JoinTableInfo> joinTableInfos = Web.Serialization.Utility.JsonConverter.Deserialize<List<JoinTableInfo>>(jsonResult["joinInfo"].ToString());
                                  var requiredTableInfo = dataSet.Tables.FirstOrDefault(i => i.Name.Equals(tableToRemove) && i.Schema.Equals(tableSchema));

                                if (requiredTableInfo is DataSourceProgrammabilityTable)
                                {
                                    CacheManager programmabilityConnectionProject = new CacheManager();
                                    string ProductId = jsonResult["dataSetId"].ToString();
                                    programmabilityConnectionProject.RemoveFromCache(ProductId);
                                }
                                  this.RemoveTableInfo(requiredTableInfo, dataSet, extractionDetails, joinTableInfos);
                                  returnResult = coreConfigHelper.GetPreviewGridData(dataSet);
                        }
                        else if (jsonResult.ContainsKey("isExpression").ToString().Equals("True"))
                        {
                            // This branch is chosen only by whether isExpression is present:
                            // ContainsKey's bool becomes the string True for any value. Expression
                            // edits work on a clone, so a failed preview leaves the registered
                            // dataset unchanged.
                            datasource = jsonResult["datasource"].ToString();
                            JsonConvert.DeserializeObject<DataSource>(datasource);
                            var expAction = jsonResult["ExpAction"].ToString();
                            string expression = jsonResult["Expression"].ToString();
                            string selectedExpression = jsonResult["selectedExpression"].ToString();
                            string displayText = jsonResult["DisplayText"].ToString();
                            var validconn = this.DashboardObject?.Connections?.FirstOrDefault(i => i.Id.Equals(datasetId));
                            // The clone replaces the registered dataset only after the HasError
                            // check at the end of this case.
                            dataSetClone = dataSet?.Clone() as SffDataSource;
                            validconn?.GetProgrammabilityConnectionStatus();
                            // expAction 4 treats Expression as a JSON list of expression Ids and
                            // removes each of them. 0 adds the expression. 3 adds when the text
                            // equals selectedExpression and otherwise edits, as 1 does. So 3 with
                            // both texts Profit adds Profit, while 3 with Profit changed to Margin
                            // edits the selected expression into Margin.
                            if (expAction == "4")
                            {
                                Web.Serialization.Utility.JsonConverter.Deserialize<List<string>>(expression).ForEach(i => dataSetClone.RemoveExpression(i));
                            }
                            else if (expAction == "0" || (selectedExpression == expression && expAction == "3"))
                            {
                                dataSetClone?.AddExpression(validconn, expression, displayText);
                            }
                            else if (expAction == "1" || expAction == "3")
                            {
                                dataSetClone?.EditExpression(validconn, selectedExpression, expression, displayText);
                            }

                            UpdateJalritiaExtension(datasetId, jsonResult);
                            returnResult = coreConfigHelper.GetPreviewGridData(dataSetClone);
                        }
                        else if (jsonResult.ContainsKey("commandType") && jsonResult["commandType"].ToString().Equals("Procedure"))
                        {
                            // In code view, a procedure first removes the cached programmability
                            // entry for the dataset and then reloads the schema fields. A posted
                            // parameters key reloads them again and keeps the dataset that comes
                            // back.
                            if (jsonResult.ContainsKey("isCodeView") && jsonResult["isCodeView"].ToString().Equals("True"))
                            {
                                if (jsonResult.ContainsKey("dataSetId") && jsonResult["dataSetId"] != null && !string.IsNullOrEmpty(jsonResult["dataSetId"].ToString()))
                                {
                                    CacheManager programmabilityConnectionProject = new CacheManager();
                                    string ProductId = jsonResult["dataSetId"].ToString();
                                    programmabilityConnectionProject.RemoveFromCache(ProductId);
                                }
                                this.GetSchemaFields(false, jsonResult, dataSet);
                            }
                            //Method implemented for given parameterized query
                            if (jsonResult.ContainsKey("parameters").ToString().Equals("True") && jsonResult["parameters"].ToString() != null)
                            {
                                // The parameters test, like the isExpression one, depends only on
                                // the key being present.
                                dataSet = this.GetSchemaFields(false, jsonResult, dataSet);
                            }
                                // This branch saves and returns its preview directly, so the
                                // HasError check and the registration at the end of the case do
                                // not apply to it.
                                var finalResult = coreConfigHelper.GetPreviewGridData(dataSet);
                                this.AutoSaveReport(clientID);
                                return(finalResult);
                        }
                        else
                        {
                              // Runs or rebuilds a custom query. The connection is found by the
                              // posted data source Name, and its schema read is started without
                              // being awaited.
                              datasource = jsonResult["datasource"].ToString();
                              string queryValue = jsonResult["sqlQuery"].ToString();

                              dataSet.Name = datasetName;
                              DataSource datasource1 = JsonConvert.DeserializeObject<DataSource>(datasource);
                              ConnectionBase connection = this.DashboardObject.Connections.FirstOrDefault(i => i.Name.Equals(datasource1.Name));
                              connection?.GetSchemaAsync(null, null, false);

                              bool isCodeView = jsonResult["isCodeView"].ToString().Equals("True");

                              string dataSetException = null;

                              // The dashboard is cloned before any change, so RetainSchema later
                              // receives the state from before the rebuild.
                              var backupDataSource = this.DashboardObject?.Clone();

                              if (isCodeView)
                              {
                                  // On reconnect, the current fields are captured first: from the
                                  // custom query table when isExecute is True, otherwise from the
                                  // first table. The dataset is then cleared, a new custom query
                                  // table is built from sqlQuery, and UpdateFields maps the
                                  // captured columns onto it. A build error is kept as text for
                                  // the preview instead of being thrown.
                                  if (jsonResult.ContainsKey("isReconnect").ToString().Equals("True"))
                                  {
                                      string queryValue1 = jsonResult["sqlQuery"].ToString();
                                      string isExecute = jsonResult["isExecute"].ToString();
                                      List<DataSourceField> columnInfo = isExecute.Equals("True") ? (dataSet.Tables?.FirstOrDefault() as DataSourceCustomQueryTable)?.Fields?.ToList() : dataSet.Tables?.FirstOrDefault()?.Fields?.ToList();
                                      connection?.ClearDataSet(dataSet);
                                      DataSourceCustomQueryTable newCustomQuery = dataSet.AddCustomQueryTable(connection.Id);
                                      newCustomQuery.CustomQuery = queryValue1;
                                      var retainSchemaStatus = await newCustomQuery.BuildSourceFieldsAsync();
                                      dataSetException = retainSchemaStatus.HasError ? retainSchemaStatus.Exception?.Message : null;
                                      connection?.UpdateFields(null, newCustomQuery, columnInfo);
                                      dataSet?.RetainSchema(backupDataSource, isCodeView);
                                      columnInfo = null;
                                      newCustomQuery = null;
                                  }
                                  else
                                  {
                                      // A new code view query starts empty: tables, expressions
                                      // and filters are all cleared. Expressions are removed
                                      // through a copied list because RemoveExpression changes the
                                      // collection. The text then becomes either a stored
                                      // procedure or a custom query table.
                                      dataSet.RemoveAllTable();
                                      List<DataSourceExpressionField> expressions = dataSet.Expressions.ToList();
                                      foreach (DataSourceExpressionField expression in expressions)
                                      {
                                          dataSet.RemoveExpression(expression.FullId);
                                      }
                                      dataSet.MainFilters.Clear();

                                      if (this.isStoreProcedureQuery(queryValue))
                                      {
                                          this.BuildStoredProcedureforCodeview(queryValue, dataSet);
                                      }
                                      else
                                      {
                                          DataSourceCustomQueryTable table = dataSet.AddCustomQueryTable(connection.Id);
                                          table.CustomQuery = queryValue;
                                          var retainSchemaStatus = await table.BuildSourceFieldsAsync();
                                          dataSetException = retainSchemaStatus.HasError ? retainSchemaStatus.Exception?.Message : null;
                                      }
                                  }
                              }

                              UpdateJalritiaExtension(datasetId, jsonResult);
                              // RetainSchema runs on every custom query path, including the
                              // reconnect path, which has already called it once.
                              dataSet?.RetainSchema(backupDataSource, isCodeView);
                              returnResult = coreConfigHelper.GetPreviewGridData(dataSet, isCodeView, null, dataSetException);
                              connection = null;
                              backupDataSource = null;
                        }

                        // The commit check reads HasError by reflection because results are
                        // anonymous objects; a result without that property is returned without
                        // saving. When HasError is false, the clone from an expression edit, or
                        // otherwise the edited dataset, replaces any entry with its Id, and the
                        // report is saved.
                        var returnResultValue2 = returnResult.GetType().GetProperty("HasError");
                        if (returnResultValue2 != null && !bool.Parse(returnResultValue2.GetValue(returnResult).ToString()))
                        {
                            dataSet = dataSetClone != null ? dataSetClone : dataSet;
                            if (this.DashboardObject.DataSources.Any(i => i.Id.Equals(dataSet.Id)))
                            {
                                this.DashboardObject.DataSources.Remove(dataSet.Id);
                            }
                            this.DashboardObject.DataSources.Add(dataSet);
                            this.AutoSaveReport(clientID);
                        }
                        return returnResult;
                    }

                // Only sets the result to the query schema of the dataset; the dashboard is not
                // saved.
                case DesignerAction.QuerySchema:
                    designerResult = GetQuerySchema(jsonResult["dataSetId"].ToString());
                    break;
                // Renames the dataset and the connection that had the dataset's old name together,
                // and only when both exist, so that name-based connection lookups such as those in
                // DeleteDataSet and ColumnFormatting keep matching. The report is saved either
                // way.
                case DesignerAction.EditDataSetName:
                    {
                          string datasetName = jsonResult["dataSetName"].ToString();
                          string datasetId = jsonResult["dataSetId"].ToString();
                          SffDataSource requiredDS = this.DashboardObject.DataSources.Get(datasetId);
                          ConnectionBase connection = this.DashboardObject.Connections.FirstOrDefault(i => i.Name.Equals(requiredDS?.Name));
                          if (connection != null && requiredDS != null)
                          {
                              requiredDS.Name = datasetName;
                              connection.Name = datasetName;
                          }
                          this.AutoSaveReport(clientID);
                        break;
                    }

                // Undoes an edit of an existing dataset by reloading the dashboard with
                // LoadDashboard(clientID, true). Abandoning a new dataset instead removes the
                // dataset with datasetId and the connection with the posted data source Id. The
                // resulting state is then saved.
                case DesignerAction.CancelDataSetEdit:
                    {
                        if (jsonResult["isEdit"].ToString().Equals("True"))
                        {
                            this.LoadDashboard(clientID, true);
                        }
                        else
                        {
                        datasource = jsonResult["datasource"].ToString();
                        DataSource dataSource = Newtonsoft.Json.JsonConvert.DeserializeObject<DataSource>(datasource);
                        string dataSetId = jsonResult["datasetId"].ToString();

                        if (this.DashboardObject.DataSources.Any(i => i.Id.Equals(dataSetId)))
                        {
                            SffDataSource requiredDataset = this.DashboardObject.DataSources.FirstOrDefault(i => i.Id.Equals(dataSetId));
                            this.DashboardObject.DataSources.Remove(requiredDataset.Id);
                        }

                        if (this.DashboardObject.Connections.Any(i => i.Id.Equals(dataSource.Id)))
                        {
                            ConnectionBase conn = this.DashboardObject.Connections.FirstOrDefault(i => i.Id.Equals(dataSource.Id));
                            this.DashboardObject.Connections.Remove(conn.Id);
                        }
                        }

                        this.AutoSaveReport(clientID);
                        break;
                    }

                // Changes one field, the first in columnInfo, found in the table that matches both
                // tableId and tableSchema; format selects visibility, nameEdit or typeEdit. A
                // preview is returned even when the field is not found, but the report is saved
                // only when it is.
                case DesignerAction.ColumnFormatting:
                    {
                          string columnInfo = jsonResult["columnInfo"].ToString();
                          List<ColumnFormat> filterObject = Web.Serialization.Utility.JsonConverter.Deserialize<List<ColumnFormat>>(columnInfo);
                          string dataset = jsonResult["dataSet"].ToString();
                          string reqTableId = jsonResult["tableId"].ToString();
                          string reqTableSchema = jsonResult["tableSchema"].ToString();
                          string tableSchema = jsonResult["schema"].ToString();
                          string format = jsonResult["format"].ToString();
                          SffDataSource reqDS = this.DashboardObject.DataSources.Get(dataset);
                          DataSourceField reqField = reqDS?.Tables?.FirstOrDefault(i => i.Id == reqTableId && i.Schema.Equals(reqTableSchema))?.Fields?.FirstOrDefault(i => i.Id == filterObject.First().Id);
                        
                        //To handle the issue in the dynamically added query
                            if (reqField == null && reqDS?.Tables?.Count == 1 && reqDS.Tables.First() is DataSourceProgrammabilityTable)
                            {
                                // When the table and schema match finds nothing and the dataset
                                // holds exactly one programmability table, the field is looked up
                                // in that table by Id alone.
                                reqField = reqDS.Tables.First()?.Fields?.FirstOrDefault(i => i.Id == filterObject.First().Id);
                            }
                        ConnectionBase connectionBase = this.DashboardObject.Connections.FirstOrDefault(i => i.Name.Equals(reqDS?.Name));
                          if (reqField != null)
                          {
                              reqField.IsVisible = filterObject.FirstOrDefault().IsVisible;
                              
                              // A posted columnAliasName sets the source field Id from columnName
                              // and the alias from columnAliasName. If the field has no alias yet,
                              // the posted ColumnName is first stored as ParentFieldId.
                              if (jsonResult.ContainsKey("columnAliasName"))
                              {
                                  if (reqField.SourceQueryField.Alias == null)
                                  {
                                      reqField.ParentFieldId = filterObject.FirstOrDefault().ColumnName;
                                  }
                                  reqField.SourceQueryField.Id = jsonResult["columnName"].ToString();
                                  reqField.SourceQueryField.Alias = jsonResult["columnAliasName"].ToString();
                              }

                              // Changing a field's visibility clears the initial filters tied to
                              // it, and updates expressions that use the field through the
                              // connection found by dataset Name.
                              if (format.Equals("visibility"))
                              {
                                  this.ClearInitialFilter(reqDS, reqField, filterObject);
                                  connectionBase.UpdateExpressions(reqDS, QueryFieldFactory.GetQueryField(Enumerable.Repeat(reqField, 1)));
                              }

                              if (format.Equals("nameEdit"))
                              {
                                  reqField.SourceQueryField.Alias = filterObject?.FirstOrDefault()?.AliasName;
                              }

                              // Type conversion
                              if (format.Equals("typeEdit"))
                              {
                                  string filterDataType = filterObject.FirstOrDefault().DataType;
                                  if (!string.IsNullOrWhiteSpace(filterDataType))
                                  {
                                      
                                      // isdefaultdatatype true removes the conversion, so the
                                      // field keeps its source type. Otherwise the field's initial
                                      // filters are cleared and a new conversion is set from
                                      // DataType. With columnAliasName, only integer and string
                                      // apply, and the source type is changed as well. Without it,
                                      // date, integer, string, boolean and real set the output
                                      // type. Any other type leaves no conversion.
                                      if (jsonResult.ContainsKey("isdefaultdatatype") && jsonResult["isdefaultdatatype"].ToString().ToLower() == "true")
                                      {
                                          reqField.SourceQueryField.Conversion = null;
                                      }
                                      else
                                      {
                                          this.ClearInitialFilter(reqDS, reqField, filterObject);
                                          reqField.SourceQueryField.Conversion = new ConversionInfo();

                                          if (jsonResult.ContainsKey("columnAliasName"))
                                          {
                                              switch (filterDataType.ToLower())
                                              {
                                                      case "integer":
                                                      reqField.SourceQueryField.Type.ConnectionTypeString = "integer";
                                                      reqField.SourceQueryField.Type.Type = Core.SimplifiedDataType.Integer;
                                                      reqField.SourceQueryField.Conversion.OutputType = Core.SimplifiedDataType.Integer;
                                                      break;

                                                      case "string":
                                                      reqField.SourceQueryField.Type.ConnectionTypeString = "string";
                                                      reqField.SourceQueryField.Type.Type = Core.SimplifiedDataType.String;
                                                      reqField.SourceQueryField.Conversion.OutputType = Core.SimplifiedDataType.String;
                                                      break;

                                                      default:
                                                      reqField.SourceQueryField.Conversion = null;
                                                      break;
                                              }
                                          }
                                          else
                                          {
                                              switch (filterDataType.ToLower())
                                              {
                                                  case "date":
                                                      reqField.SourceQueryField.Conversion.OutputType = Core.SimplifiedDataType.Date;
                                                      break;
                                                  case "integer":
                                                      reqField.SourceQueryField.Conversion.OutputType = Core.SimplifiedDataType.Integer;
                                                      break;
                                                  case "string":
                                                      reqField.SourceQueryField.Conversion.OutputType = Core.SimplifiedDataType.String;
                                                      break;
                                                  case "boolean":
                                                      reqField.SourceQueryField.Conversion.OutputType = Core.SimplifiedDataType.Boolean;
                                                      break;
                                                  case "real":
                                                      reqField.SourceQueryField.Conversion.OutputType = Core.SimplifiedDataType.Real;
                                                      break;
                                                  default:
                                                      reqField.SourceQueryField.Conversion = null;
                                                      break;
                                              }
                                          }
                                      }
                                  }
                              }

                              this.AutoSaveReport(clientID);
                          }
                        this.UpdateJalritiaExtension(dataset, jsonResult);
                          // The preview is built even when no field matched, and it is returned
                          // through designerResult after the switch.
                          designerResult = coreConfigHelper.GetPreviewGridData(reqDS);
                          break;
                    }

            }
            // Reached only by cases that break; cases that return skip this line.
            coreConfigHelper = null;
            }
            catch (System.Data.DataException ex)
            {
                // Data exceptions are reported with their message only and are not logged.
                designerResult = new { HasError = true, Message = "Sf_Exception - " + ex.Message };
            }
            catch (DashboardException ex)
            {
                BaseLogHandler.LogError(ex.Message, true, ex, System.Reflection.MethodBase.GetCurrentMethod());
                // Dashboard exceptions are logged. An ApplicationError hides its details behind
                // the generic internal error text, while other error codes send the full exception
                // text.
                designerResult = new { HasError = true, Message = "Sf_Exception - " + (ex.ErrorCode == DashboardErrorCode.ApplicationError ? Core.Properties.Resources.Err_InternalError : ex.ToString()), ExceptionMessage = ex.Message };
            }
            catch (Exception ex)
            {
                // Any other exception, including missing request keys and failed enum parsing,
                // returns the full exception text and is not logged.
                designerResult = new { HasError = true, Message = "Sf_Exception - " + ex.ToString(), ExceptionMessage = ex.Message };
            }
            return designerResult;
        }

        #endregion
    }
}
