/*
 * Builds the range slider's bounds as a JSON string with minRange, maxRange and summaryType.
 * GetWidgetData asks WidgetHelper.GetMinMaxValue for the MIN and MAX of the first field in the
 * first data group, queried over the whole data source with that field's filter applied when it
 * has one. GetMinMaxValue uses the query result table only to check whether it has rows. With no
 * rows, or with no matched column field, it keeps the defaults "0" and "100". Date fields are
 * reduced to years or to their date part, depending on the summary type. DateTimeConversion turns
 * grouped date labels into short-date text, giving either the start or the end of the period.
 */
namespace Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Globalization;
    using Newtonsoft.Json;
    using Core.Connection;
    using Core.DataSources;
    using Syncfusion.Dashboard.CoreHelpers.Widget;
    using Model;
    using Web.Serialization.Model.DataSources;
    using Web.Serialization.Model.DataSources.Common;
    using Web.Serialization.Model.DOM.Common;
    using Core;
    using DataSource = Syncfusion.Dashboard.Core.DataSources.DataSource;

    /// <summary>
    ///  This class provides the data for range Filter.
    /// </summary>
    internal class RangeSliderDataBuilder : IWidgetDataProvider
    {
        /// <summary>
        /// Gets the widget data for range Filter.
        /// </summary>
        /// <param name="queryOperationResult">result table describing output of appliedoperation</param>
        /// <param name="columnBindings">Column bindings</param>
        /// <param name="widgetInfo">widget info</param>
        /// <param name="fields">DataSourceFields</param>
        /// <param name="DashboardObject">Dashboard Object</param>
        /// <param name="requiredDs">Required data Source</param>
        /// <param name="additionalColumn">Additonal column</param>
        /// <returns>Query result object</returns>
        public object GetWidgetData(
            QueryResultTable queryOperationResult,
            Dictionary<string, string> columnBindings,
            List<WidgetInfo> widgetInfo, List<DataSourceField> fields, DataSource requiredDs, DashboardContainer DashboardObject, Dictionary<string, object> additionalColumn = null)
        {
            Dictionary<string, object> widgetData = new Dictionary<string, object>();
            if (columnBindings.Count != 0)
            {
                // WidgetHelper runs two blocking queries, one for MIN and one for MAX. Its
                // dictionary always has "Min" and "Max" keys, and a value is null when the field
                // is found in neither the tables nor the expressions.
                var minMax = WidgetHelper.GetMinMaxValue(requiredDs, widgetInfo[0].DataGroupInfo[0].FieldInfos[0], DashboardObject);
                // The incoming result table is passed on, but the bounds themselves come from
                // minMax.
                widgetData.Add("data", this.GetMinMaxValue(queryOperationResult, widgetInfo.FirstOrDefault().DataGroupInfo, fields, minMax));
            }

            return widgetData;
        }

        private object GetMinMaxValue(QueryResultTable queryOperationResult, List<FieldContainer> dataGroupInfo, List<DataSourceField> fields, Dictionary<string, string> minMax)
        {
            QueryResultTable result = queryOperationResult;
            List<string> finalList = new List<string>();
            List<DataSourceField> levels = new List<DataSourceField>();
            // These defaults are returned unchanged when no level is matched or the result has no
            // rows.
            string min = "0";
            string max = "100";
            string summaryType = string.Empty;
            Dictionary<string, string> dataDictionary = new Dictionary<string, string>();
            // The column container is found by name, and its fields are matched to data source
            // fields by Name rather than by unique column name; a field with no match adds null.
            foreach (FieldInfo column in dataGroupInfo.Where(i => i.Name == FieldContainerCategory.Column.ToString()).FirstOrDefault().FieldInfos)
            {
                levels.Add(fields.Where(i => i.Name == column.Name).FirstOrDefault());
            }

            if (levels.Count > 0)
            {
                // The summary type is taken from the first matched level; a field without a
                // one-argument function expression gives the type of a
                // default OneArgFunctionInfo, lowercased, e.g. "year".
                summaryType = (levels[0].SourceQueryField.Expression?.Expression as OneArgFunctionInfo ?? new OneArgFunctionInfo()).Type.ToString().ToLower();
                // A null result makes this list null, which the Count check below treats as empty.
                var minMaxList = result?.Rows.Select(r => r.ItemArray()[0]?.ToString() ?? string.Empty).ToList();
                var fieldContainer = dataGroupInfo.First().ContainerType;
                // The first-column values are only counted here, so an empty result keeps the
                // default bounds even when minMax holds values.
                if (minMaxList?.Count > 0)
                {
                    if (levels[0].DesiredType == SimplifiedDataType.Date)
                    {
                        // A minimum or maximum that cannot be read as a date falls back to the
                        // current time.
                        DateTime dMin = ValueConversionHelper.ConvertDate(minMax["Min"]) ?? DateTime.Now;
                        DateTime dMax = ValueConversionHelper.ConvertDate(minMax["Max"]) ?? DateTime.Now;
                        // With a year summary, a minimum of 2015-03-04 becomes "2015".
                        if (summaryType == "year")
                        {
                            min = dMin.Year.ToString();
                            max = dMax.Year.ToString();
                        }
                        else
                        {
                            // The date is formatted in the current culture and cut at the first
                            // space, so "3/4/2015 12:00:00 AM" in en-US becomes "3/4/2015".
                            min = dMin.Date.ToString().Split(' ')[0];
                            max = dMax.Date.ToString().Split(' ')[0];
                        }
                    }
                    else
                    {
                        // Values for non-date fields are passed on exactly as the query returned
                        // them.
                        min = minMax["Min"];
                        max = minMax["Max"];
                    }
                }
            }

            dataDictionary.Add("minRange", min);
            dataDictionary.Add("maxRange", max);
            dataDictionary.Add("summaryType", summaryType);

            // The dictionary is serialized here, so the "data" entry holds JSON text rather than
            // an object.
            return JsonConvert.SerializeObject(dataDictionary);
        }

        /// <summary>
        /// Converts one grouped date label to the current culture's short date pattern. The
        /// aggregation type decides how the label is parsed, and isLastRow picks the end of the
        /// period instead of its start; any other type returns the label unchanged.
        /// </summary>
        private string DateTimeConversion(FunctionType aggregationType, string date, bool isLastRow = false)
        {
            switch (aggregationType)
            {
                case FunctionType.MONTH:
                    // Month labels are parsed with the invariant culture.
                    return Convert.ToDateTime(date, CultureInfo.InvariantCulture).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.ToString(), CultureInfo.CurrentCulture);

                case FunctionType.YEAR:
                    if (isLastRow)
                    {
                        // A year label such as "2020" becomes December 31 for the last row, so the
                        // range covers the whole year; other rows use January 1.
                        return Convert.ToDateTime(new DateTime(Convert.ToInt32(date, CultureInfo.CurrentCulture), 12, 31), CultureInfo.CurrentCulture).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.ToString(), CultureInfo.CurrentCulture);
                    }

                    return Convert.ToDateTime(new DateTime(Convert.ToInt32(date, CultureInfo.CurrentCulture), 1, 1), CultureInfo.CurrentCulture).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.ToString(), CultureInfo.CurrentCulture);

                case FunctionType.Yearmonth:
                    if (isLastRow)
                    {
                        // For "Feb 2020" the month has 29 days, so the text becomes "29 Feb 2020"
                        // and is parsed with the day-first pattern.
                        int month = DateTime.ParseExact(date, "MMM yyyy", CultureInfo.InvariantCulture).Month;
                        int daysInMonth = DateTime.DaysInMonth(DateTime.ParseExact(date, "MMM yyyy", CultureInfo.InvariantCulture).Year, month);
                        date = daysInMonth + " " + date;
                        return DateTime.ParseExact(date, "dd MMM yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.ToString(), CultureInfo.CurrentCulture);
                    }

                    return DateTime.ParseExact(date, "MMM yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.ToString(), CultureInfo.CurrentCulture);

                case FunctionType.Yearquarter:
                    if (isLastRow)
                    {
                        // The key includes its trailing space, so "Quarter 2 2020" becomes
                        // "06/30/2020", the quarter's last day. This month/day/year text is then
                        // parsed with the current culture.
                        Dictionary<string, string> quarterLastRow = new Dictionary<string, string>();
                        string convertedDate = date;

                        quarterLastRow.Add("Quarter 1 ", "03/31/");
                        quarterLastRow.Add("Quarter 2 ", "06/30/");
                        quarterLastRow.Add("Quarter 3 ", "09/30/");
                        quarterLastRow.Add("Quarter 4 ", "12/31/");

                        quarterLastRow.ToList().ForEach(i =>
                        {
                            if (date.Contains(i.Key))
                            {
                                convertedDate = date.Replace(i.Key, i.Value);
                            }
                        });

                        return Convert.ToDateTime(convertedDate, CultureInfo.CurrentCulture).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.ToString(), CultureInfo.CurrentCulture);
                    }
                    else
                    {
                        // For start rows, "Quarter 3 2021" becomes "07/01/2021", the quarter's
                        // first day.
                        Dictionary<string, string> quarter = new Dictionary<string, string>();
                        string convertedDate = date;

                        quarter.Add("Quarter 1 ", "01/01/");
                        quarter.Add("Quarter 2 ", "04/01/");
                        quarter.Add("Quarter 3 ", "07/01/");
                        quarter.Add("Quarter 4 ", "10/01/");

                        quarter.ToList().ForEach(i =>
                        {
                            if (date.Contains(i.Key))
                            {
                                convertedDate = date.Replace(i.Key, i.Value);
                            }
                        });

                        return Convert.ToDateTime(convertedDate, CultureInfo.CurrentCulture).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.ToString(), CultureInfo.CurrentCulture);
                    }

                case FunctionType.DATE:
                    // Plain dates are parsed with the current culture, not the invariant one.
                    return Convert.ToDateTime(date, CultureInfo.CurrentCulture).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.ToString(), CultureInfo.CurrentCulture);

                default:
                    return date;
            }
        }
    }
}
