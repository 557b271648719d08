/*
 * Builds the data for a date picker widget. GetWidgetData asks WidgetHelper for the bound field's
 * minimum and maximum, then GetDatePickerData turns the first cell of each query row into a date
 * string in the current culture. It packs those strings with the min and max dates into one JSON
 * string, which is returned under the "data" key of a dictionary.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.JsonRepository;
using Syncfusion.Dashboard.CoreHelpers.Widget;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;

namespace Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget
{
    internal class DatePickerDataBuilder :IWidgetDataProvider
    {
        /// <summary>
        /// Widget Data builder for the Date Picker
        /// </summary>
        /// <param name="queryOperationResult">QueryResultTable</param>
        /// <param name="columnBindings">Column Bindings</param>
        /// <param name="widgetInfo">WidgetInfo</param>
        /// <param name="fields">List</param>
        /// <param name="requiredDs">requried datasource</param>
        /// <param name="DashboardObject">DashboardContainer</param>
        /// <returns>Dictionary holding the date picker data</returns>
        public object GetWidgetData(QueryResultTable queryOperationResult, Dictionary<string, string> columnBindings, List<WidgetInfo> widgetInfo,
                                           List<DataSourceField> fields, DataSource requiredDs, DashboardContainer DashboardObject, Dictionary<string, object> additionalColumn = null)
        {
            Dictionary<string, object> widgetData = new Dictionary<string, object>();
            // With no column bindings the dictionary comes back empty, with no "data" key and no
            // min/max lookup.
            if (columnBindings.Count != 0)
            {
                // widgetInfo, its first DataGroupInfo and that group's FieldInfos must each hold
                // at least one item. Only those first entries pick the field whose range is read.
                var getminmaxvalue = WidgetHelper.GetMinMaxValue(requiredDs, widgetInfo[0].DataGroupInfo[0].FieldInfos[0], DashboardObject);
                widgetData.Add("data", GetDatePickerData(queryOperationResult,getminmaxvalue));
            }
            return widgetData;
        }

        private object GetDatePickerData(QueryResultTable queryOperationResult, Dictionary<string, string> minMax)
        {
            var results = queryOperationResult;

            List<string> row = new List<string>();
            // The list and both bounds use the current culture's short date pattern, so the output
            // text changes with culture.
            string dateFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            
            // The seeds sit at opposite extremes, so the comparisons below always take the parsed
            // value. If Min or Max cannot be converted, the seed itself is serialized.
            DateTime min = DateTime.MaxValue;
            DateTime max = DateTime.MinValue;

            if (results.Rows.Count > 0)
            {
                // Rows whose first cell does not convert to a date are dropped, not replaced.
                foreach (QueryResultRow item in results.Rows.Where(r => r[0].CanConvertToDate()))
                {
                    DateTime val = item[0].ConvertDate() ?? DateTime.MinValue;
                    row.Add(val.GetStringDate(dateFormat));
                }
            }

            // minMax must contain both "Min" and "Max" keys, or the indexer throws
            // KeyNotFoundException.
            if (minMax["Min"].CanConvertToDate())
            {
                DateTime time = minMax["Min"].ConvertDate() ?? DateTime.MinValue;
                min = DateTime.Compare(min, time) > 0 ? time : min;
            }

            if (minMax["Max"].CanConvertToDate())
            {
                DateTime tieme = minMax["Max"].ConvertDate() ?? DateTime.MinValue;
                max = DateTime.Compare(max, tieme) < 0 ? tieme : max;
            }

			// Each date string is serialized again through JsonCustomDateConverter and its quotes
			// are trimmed, so DataSource holds bare strings. The whole object is then serialized,
			// so the caller gets a JSON string, not an object.
			return JsonConvert.SerializeObject(new DatePickerInit { DataSource = row.Select(s => JsonConvert.SerializeObject(s, new JsonCustomDateConverter()).Trim('\"')).ToArray(), MinDate = min.GetStringDate(dateFormat), MaxDate = max.GetStringDate(dateFormat) });
        }
    }
    
    /// <summary>
    /// The serialized date picker payload. It has no JsonProperty attributes, so the keys are
    /// DataSource, MinDate and MaxDate.
    /// </summary>
    class DatePickerInit
    {
        public string[] DataSource { get; set; }
        public string MinDate    { get; set; }
        public string MaxDate    { get; set; }
    }
}
