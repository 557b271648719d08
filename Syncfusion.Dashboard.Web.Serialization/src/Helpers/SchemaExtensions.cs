/*
 * Converts dashboard schema data between three models: the DOM types under Model.DataSources, the
 * Core query types (DataSourceTable, DataSourceField, QueryField and FunctionType) and the Base
 * serialization types (Table and FieldInfo). Most members are switch mappings between enums or
 * display strings that return a fallback for unlisted input, with FunctionType as the meeting
 * point for summaries and date formats; the relative-date and date-instance mappings throw a
 * DashboardException instead. Tables are written through ToMainProductTable, getFieldInfos and
 * ToFieldInfo, and read back through ToDataSourceTable, GetSchemaFromKey, ToDataSourceFields and
 * ToSimplifiedDataType, so the key and type strings written on one path must match what the other
 * path parses. Expression text is rewritten by scanning every field of every table.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Core.DataSources;
using DomDataSources = Syncfusion.Dashboard.Web.Serialization.Model.DataSources;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos;
using System.Diagnostics;
using Syncfusion.Dashboard.Core.Exceptions;
using System.Reflection;
using System.Globalization;
using DOM = Syncfusion.Dashboard.Web.Serialization.Model;
using Syncfusion.Dashboard.Web.Serialization;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources;
using Syncfusion.Dashboard.Base.Filter;
using DataValueFormat = Syncfusion.Dashboard.Base.Data.DataValueFormat;
using NumberFilterOption = Syncfusion.Dashboard.Base.Filter.NumberFilterOption;
using FilterInfo = Syncfusion.Dashboard.Core.Connection.FilterInfo;

namespace Syncfusion.Dashboard.Web.Serialization.Helpers
{    
    public static class SchemaExtensions
    {
        /// <summary>
        /// Maps a Core query order to a Base sort direction. Asc gives Ascending, Desc gives
        /// Descending, and Undefined or any value without a case gives None. ToFieldInfo and
        /// ToExpressionFieldInfo feed it the result of Sorting.GetSortOrder().
        /// </summary>
        public static SortDirection ToSortDirection(this QueryOrder Order)
        {
            switch (Order)
            {
                case QueryOrder.Asc:
                    return SortDirection.Ascending;
                case QueryOrder.Desc:
                    return SortDirection.Descending;
                case QueryOrder.Undefined:
                    return SortDirection.None;
                default:
                    return SortDirection.None;

            }
        }
        /// <summary>
        /// Turns the DOM sorting order into a Core QueryOrder. None and any value without a case
        /// both give Undefined, so after the conversion a caller cannot tell an explicit None from
        /// an unknown value.
        /// </summary>
        public static QueryOrder ToQueryOrderDOM(this Model.DataSources.Common.SortingOrder direction)
        {
            switch (direction)
            {
                case Model.DataSources.Common.SortingOrder.Ascending:
                    return QueryOrder.Asc;
                case Model.DataSources.Common.SortingOrder.Descending:
                    return QueryOrder.Desc;
                case Model.DataSources.Common.SortingOrder.None:
                    return QueryOrder.Undefined;
                default:
                    return QueryOrder.Undefined;
            }
        }

        /// <summary>
        /// Builds a Core sorting object from a DOM custom sort. CustomSortType is compared as an
        /// exact, case-sensitive string: "Alphabetic" yields an AlphabeticOrder, "Field" yields a
        /// FieldSortOrder, and any other type, including null, yields null, so callers must handle
        /// a null result. The order itself must not be null, because its CustomSortType is read
        /// first.
        /// </summary>
        public static SortingBase ToQueryCustomOrderDOM(this Model.DOM.Data.CustomSort order)
        {
            QueryOrder convertedOrder;
            if (order.CustomSortType == "Alphabetic")
            {
                // Both branches share ConvertCustomSortOrder. An order string such as "ascending"
                // in lower case therefore still produces a sort object, but with an Undefined
                // order.
                convertedOrder = ConvertCustomSortOrder(order.CustomSortOrder);
                AlphabeticOrder alphaOrder = new AlphabeticOrder() { Order = convertedOrder };
                return alphaOrder;
            }
            if (order.CustomSortType == "Field")
            {
                convertedOrder = ConvertCustomSortOrder(order.CustomSortOrder);
                // ToFieldInfo and ToExpressionFieldInfo test Sorting for FieldSortOrder to set
                // IsCustomSortApplied. As a result only the "Field" type marks a field as
                // custom-sorted, and an AlphabeticOrder does not.
                Core.Connection.FieldSortOrder fieldOrder = new Core.Connection.FieldSortOrder() { Order = convertedOrder };
                return fieldOrder;
            }
            return null;
        }

        /// <summary>
        /// Matches only the exact strings "Ascending" and "Descending". Case differences, other
        /// text and null all fall to Undefined, because a null string in a C# switch reaches the
        /// default branch.
        /// </summary>
        private static QueryOrder ConvertCustomSortOrder(string sortOrder)
        {
            switch (sortOrder)
            {
                case "Ascending":
                    return QueryOrder.Asc;
                case "Descending":
                    return QueryOrder.Desc;
                default:
                    return QueryOrder.Undefined;
            }
        }


        /// <summary>
        /// Reads a summary name written as text. The accepted names are the ones ToSummaryType
        /// produces, plus "StandardDeviation". Anything else, including "None", null or a
        /// differently cased name, leaves the starting NONE. Example: FunctionType.AVG goes through
        /// ToSummaryType to "Average", and this method turns that into AVG. No text maps to
        /// TextCount.
        /// </summary>
        public static Model.DataSources.Common.SummaryType GetSummaryTypeFromString(string oldSummaryType)
        {
            DomDataSources.Common.SummaryType summaryOption = DomDataSources.Common.SummaryType.NONE;
            switch (oldSummaryType)
            {
                case "Sum":
                    summaryOption = DomDataSources.Common.SummaryType.SUM;
                    break;
                case "Average":
                    summaryOption = DomDataSources.Common.SummaryType.AVG;
                    break;
                case "Maximum":
                    summaryOption = DomDataSources.Common.SummaryType.MAX;
                    break;
                case "Minimum":
                    summaryOption = DomDataSources.Common.SummaryType.MIN;
                    break;
                case "StandardDeviation":
                    summaryOption = DomDataSources.Common.SummaryType.STDEV;
                    break;
                case "Variance":
                    summaryOption = DomDataSources.Common.SummaryType.VAR;
                    break;
                case "Count":
                    summaryOption = DomDataSources.Common.SummaryType.COUNT;
                    break;
                case "DistinctCount":
                    summaryOption = DomDataSources.Common.SummaryType.DistinctCount;
                    break;
            }
            return summaryOption;
        }


        /// <summary>
        /// Maps the DOM date format to the Base one, mostly name for name; YearDecadeSecond becomes
        /// YearAndDecadeSecond. DOM values without a case here, such as AbsoluteDate,
        /// WeekOfMonthNameTypeWithOrder and DayOfYearNameTypeWithOrder, fall to Day rather than
        /// None. An explicit None stays None.
        /// </summary>
        public static DateTimeFormat ToDateTimeFormatDOM(this Model.DataSources.Common.DateTimeFormat dateFormat)
        {
            switch (dateFormat)
            {
                case Model.DataSources.Common.DateTimeFormat.DayOfWeek:
                    return DateTimeFormat.DayOfWeek;
                case Model.DataSources.Common.DateTimeFormat.DayOfYear:
                    return DateTimeFormat.DayOfYear;
                case Model.DataSources.Common.DateTimeFormat.Day:
                    return DateTimeFormat.Day;
                case Model.DataSources.Common.DateTimeFormat.HalfYears:
                    return DateTimeFormat.HalfYears;
                case Model.DataSources.Common.DateTimeFormat.Hour:
                    return DateTimeFormat.Hour;
                case Model.DataSources.Common.DateTimeFormat.Milliseconds:
                    return DateTimeFormat.Milliseconds;
                case Model.DataSources.Common.DateTimeFormat.Minute:
                    return DateTimeFormat.Minute;
                case Model.DataSources.Common.DateTimeFormat.Month:
                    return DateTimeFormat.Month;
                case Model.DataSources.Common.DateTimeFormat.MonthsFull:
                    return DateTimeFormat.MonthsFull;
                case Model.DataSources.Common.DateTimeFormat.MonthsShort:
                    return DateTimeFormat.MonthsShort;
                case Model.DataSources.Common.DateTimeFormat.Quarter:
                    return DateTimeFormat.Quarter;
                case Model.DataSources.Common.DateTimeFormat.Year:
                    return DateTimeFormat.Year;
                case Model.DataSources.Common.DateTimeFormat.Second:
                    return DateTimeFormat.Second;
                case Model.DataSources.Common.DateTimeFormat.None:
                    return DateTimeFormat.None;
                case Model.DataSources.Common.DateTimeFormat.WeekOfMonth:
                    return DateTimeFormat.WeekOfMonth;
                case Model.DataSources.Common.DateTimeFormat.WeekOfYear:
                    return DateTimeFormat.WeekOfYear;
                case Model.DataSources.Common.DateTimeFormat.Week:
                    return DateTimeFormat.Week;
                case Model.DataSources.Common.DateTimeFormat.YearDecade:
                    return DateTimeFormat.YearDecade;
                case Model.DataSources.Common.DateTimeFormat.YearDecadeSecond:
                    return DateTimeFormat.YearAndDecadeSecond;
                case Model.DataSources.Common.DateTimeFormat.YearsFull:
                    return DateTimeFormat.YearsFull;
                case Model.DataSources.Common.DateTimeFormat.YearsShort:
                    return DateTimeFormat.YearsShort;
                case Model.DataSources.Common.DateTimeFormat.HalfYearNameTypeWithOrder:
                    return DateTimeFormat.HalfYearNameTypeWithOrder;
                case Model.DataSources.Common.DateTimeFormat.WeekOfYearNameTypeWithOrder:
                    return DateTimeFormat.WeekOfYearNameTypeWithOrder;
                case Model.DataSources.Common.DateTimeFormat.DayOfWeekNameTypeWithOrder:
                    return DateTimeFormat.DayOfWeekNameTypeWithOrder;
                default:
                    return DateTimeFormat.Day;

            }
        }
        /// <summary>
        /// Measure maps to Measures and Dimension to Dimensions. Every other function type gives
        /// Dimension.
        /// </summary>
        public static DOM.DataSources.Common.FieldType ToColumnTypeDOM(this FunctionType columnType)
        {
            switch (columnType)
            {
                case FunctionType.MEASURE:
                    return DOM.DataSources.Common.FieldType.Measures;

                case FunctionType.DIMENSION:
                    return DOM.DataSources.Common.FieldType.Dimensions;

                default:
                    return DOM.DataSources.Common.FieldType.Dimensions;
            }
        }
        /// <summary>
        /// Reverse of ToColumnTypeDOM for field kinds. Measures gives MEASURE, Dimensions and
        /// NamedSet both give DIMENSION, and every other kind gives Variable. A round trip is not
        /// exact: Variable goes to Dimensions through ToColumnTypeDOM and comes back as DIMENSION.
        /// </summary>
        public static FunctionType ToColumnFunctionType(this DomDataSources.Common.FieldType columnType)
        {
            switch (columnType)
            {
                case DomDataSources.Common.FieldType.Measures:
                    return FunctionType.MEASURE;

                case DomDataSources.Common.FieldType.Dimensions:
                case DomDataSources.Common.FieldType.NamedSet:
                    return FunctionType.DIMENSION;
                default:
                    return FunctionType.Variable;
            }
        }
        /// <summary>
        /// Folds the Base field kinds into the two function types. CalculatedDimension counts as
        /// DIMENSION and CalculatedMeasure as MEASURE, so a value produced by ToExpressionFieldInfo
        /// still classifies. None and other kinds give Variable.
        /// </summary>
        public static FunctionType ColumnTypeConversion(this Base.Data.FieldType columnType)
        {
            switch (columnType)
            {
                case Base.Data.FieldType.Dimension:
                case Base.Data.FieldType.CalculatedDimension:
                    return FunctionType.DIMENSION;

                case Base.Data.FieldType.Measure:
                case Base.Data.FieldType.CalculatedMeasure:
                    return FunctionType.MEASURE;

                default:
                    return FunctionType.Variable;
            }
        }
        /// <summary>
        /// AbsoluteDate maps to Minute, which ToDOMDateTimeFilterFormat reads back as AbsoluteDate.
        /// Unlisted filter formats fall back to Days.
        /// </summary>
        public static DateTimeFormat ToDateTimeFormatDOM(this DateTimeFormatForFilter dateFormat)
        {

            switch (dateFormat)
            {
                case DateTimeFormatForFilter.AbsoluteDate:
                    return DateTimeFormat.Minute;
                case DateTimeFormatForFilter.DayOfWeek:
                    return DateTimeFormat.DayOfWeek;
                case DateTimeFormatForFilter.Day:
                    return DateTimeFormat.Day;
                case DateTimeFormatForFilter.HalfYearsWithOrdering:
                    return DateTimeFormat.HalfYearNameTypeWithOrder;
                case DateTimeFormatForFilter.Hour:
                    return DateTimeFormat.Hour;
                case DateTimeFormatForFilter.MonthYear:
                    return DateTimeFormat.MonthsFull;
                case DateTimeFormatForFilter.MonthsYearsAbbr:
                    return DateTimeFormat.MonthsShort;
                case DateTimeFormatForFilter.Quarter:
                    return DateTimeFormat.Quarter;
                case DateTimeFormatForFilter.Year:
                    return DateTimeFormat.Year;
                case DateTimeFormatForFilter.Second:
                    return DateTimeFormat.Second;
                case DateTimeFormatForFilter.WeekOfMonth:
                    return DateTimeFormat.WeekOfMonth;
                case DateTimeFormatForFilter.WeekOfYear:
                    return DateTimeFormat.WeekOfYear;
                case DateTimeFormatForFilter.Week:
                    return DateTimeFormat.Week;
                case DateTimeFormatForFilter.YearsFull:
                    return DateTimeFormat.YearsFull;
                case DateTimeFormatForFilter.WeekOfYearWithOrdering:
                    return DateTimeFormat.WeekOfYearNameTypeWithOrder;
                default:
                    return DateTimeFormat.Day;
            }
        }

        /// <summary>
        /// Turns a DOM summary into the aggregate function that ToDataSourceFieldDOM hands to
        /// BuildAggregateFunction. DistinctCount becomes COUNTD and TextCount becomes Text. NONE
        /// and unlisted values give Variable, which ToSummaryTypeEnum and ToSummaryType both read
        /// back as None.
        /// </summary>
        public static FunctionType ToFuntionTypeDOM(this DomDataSources.Common.SummaryType summaryType)
        {
            switch (summaryType)
            {
                case DomDataSources.Common.SummaryType.AVG:
                    return FunctionType.AVG;
                case DomDataSources.Common.SummaryType.COUNT:
                    return FunctionType.COUNT;
                case DomDataSources.Common.SummaryType.DistinctCount:
                    return FunctionType.COUNTD;
                case DomDataSources.Common.SummaryType.MAX:
                    return FunctionType.MAX;
                case DomDataSources.Common.SummaryType.MIN:
                    return FunctionType.MIN;
                case DomDataSources.Common.SummaryType.NONE:
                    return FunctionType.Variable;
                case DomDataSources.Common.SummaryType.STDEV:
                    return FunctionType.STDEV;
                case DomDataSources.Common.SummaryType.SUM:
                    return FunctionType.SUM;
                case DomDataSources.Common.SummaryType.VAR:
                    return FunctionType.VAR;
                case DomDataSources.Common.SummaryType.TextCount:
                    return FunctionType.Text;
                default:
                    return FunctionType.Variable;
            }
        }
        /// <summary>
        /// Maps a DOM summary to a Base summary. TextCount has no counterpart, so it falls to None
        /// along with any other unlisted value.
        /// </summary>
        public static Base.Data.SummaryType ToSummaryTypeDOM(this DomDataSources.Common.SummaryType summaryType)
        {
            switch (summaryType)
            {
                case DomDataSources.Common.SummaryType.AVG:
                    return Base.Data.SummaryType.Average;
                case DomDataSources.Common.SummaryType.COUNT:
                    return Base.Data.SummaryType.Count;
                case DomDataSources.Common.SummaryType.DistinctCount:
                    return Base.Data.SummaryType.DistinctCount;
                case DomDataSources.Common.SummaryType.MAX:
                    return Base.Data.SummaryType.Maximum;
                case DomDataSources.Common.SummaryType.MIN:
                    return Base.Data.SummaryType.Minimum;
                case DomDataSources.Common.SummaryType.NONE:
                    return Base.Data.SummaryType.None;
                case DomDataSources.Common.SummaryType.STDEV:
                    return Base.Data.SummaryType.StandardDeviation;
                case DomDataSources.Common.SummaryType.SUM:
                    return Base.Data.SummaryType.Sum;
                case DomDataSources.Common.SummaryType.VAR:
                    return Base.Data.SummaryType.Variance;
                default:
                    return Base.Data.SummaryType.None;
            }
        }
        /// <summary>
        /// Inverse of ToSummaryTypeDOM for the nine listed values. Unlisted Base values fall to
        /// SUM, not NONE; only an explicit None yields NONE.
        /// </summary>
        public static DomDataSources.Common.SummaryType ToDOMSummaryType(this Base.Data.SummaryType type)
        {
            switch (type)
            {
                case Base.Data.SummaryType.Sum:
                    return DomDataSources.Common.SummaryType.SUM;
                case Base.Data.SummaryType.Average:
                    return DomDataSources.Common.SummaryType.AVG;

                case Base.Data.SummaryType.Minimum:

                    return DomDataSources.Common.SummaryType.MIN;

                case Base.Data.SummaryType.Maximum:
                    return DomDataSources.Common.SummaryType.MAX;

                case Base.Data.SummaryType.Count:
                    return DomDataSources.Common.SummaryType.COUNT;

                case Base.Data.SummaryType.DistinctCount:
                    return DomDataSources.Common.SummaryType.DistinctCount;

                case Base.Data.SummaryType.StandardDeviation:
                    return DomDataSources.Common.SummaryType.STDEV;

                case Base.Data.SummaryType.Variance:
                    return DomDataSources.Common.SummaryType.VAR;
                case Base.Data.SummaryType.None:
                    return DomDataSources.Common.SummaryType.NONE;
                default:
                    return DomDataSources.Common.SummaryType.SUM;
            }
        }
        /// <summary>
        /// Maps a Base date format to a DOM date format. YearAndDecadeSecond is renamed to
        /// YearDecadeSecond, and every value without a case, such as Week, Second and None, ends up
        /// as Day. Paired with ToDateTimeFormatDOM, a value like WeekOfMonthNameTypeWithOrder
        /// survives this direction but returns from the other one as Day.
        /// </summary>
        public static DomDataSources.Common.DateTimeFormat ToDOMDateFormat(this Base.Data.DateTimeFormat type)
        {

            switch (type)
            {
                case DateTimeFormat.Day:
                    return DomDataSources.Common.DateTimeFormat.Day;
                case DateTimeFormat.Hour:
                    return DomDataSources.Common.DateTimeFormat.Hour;
                case DateTimeFormat.MonthsShort:
                    return DomDataSources.Common.DateTimeFormat.MonthsShort;
                case DateTimeFormat.Year:
                    return DomDataSources.Common.DateTimeFormat.Year;
                case DateTimeFormat.Month:
                    return DomDataSources.Common.DateTimeFormat.Month;
                case DateTimeFormat.WeekOfYear:
                    return DomDataSources.Common.DateTimeFormat.WeekOfYear;
                case DateTimeFormat.Quarter:
                    return DomDataSources.Common.DateTimeFormat.Quarter;
                case DateTimeFormat.DayOfYear:
                    return DomDataSources.Common.DateTimeFormat.DayOfYear;
                case DateTimeFormat.HalfYears:
                    return DomDataSources.Common.DateTimeFormat.HalfYears;
                case DateTimeFormat.MonthsFull:
                    return DomDataSources.Common.DateTimeFormat.MonthsFull;
                case DateTimeFormat.WeekOfMonth:
                    return DomDataSources.Common.DateTimeFormat.WeekOfMonth;
                case DateTimeFormat.DayOfWeek:
                    return DomDataSources.Common.DateTimeFormat.DayOfWeek;
                case DateTimeFormat.YearsShort:
                    return DomDataSources.Common.DateTimeFormat.YearsShort;
                case DateTimeFormat.YearsFull:
                    return DomDataSources.Common.DateTimeFormat.YearsFull;
                case DateTimeFormat.Minute:
                    return DomDataSources.Common.DateTimeFormat.Minute;
                case DateTimeFormat.Milliseconds:
                    return DomDataSources.Common.DateTimeFormat.Milliseconds;
                case DateTimeFormat.YearDecade:
                    return DomDataSources.Common.DateTimeFormat.YearDecade;
                case DateTimeFormat.WeekOfYearNameTypeWithOrder:
                    return DomDataSources.Common.DateTimeFormat.WeekOfYearNameTypeWithOrder;
                case DateTimeFormat.WeekOfMonthNameTypeWithOrder:
                    return DomDataSources.Common.DateTimeFormat.WeekOfMonthNameTypeWithOrder;
                case DateTimeFormat.DayOfYearNameTypeWithOrder:
                    return DomDataSources.Common.DateTimeFormat.DayOfYearNameTypeWithOrder;
                case DateTimeFormat.DayOfWeekNameTypeWithOrder:
                    return DomDataSources.Common.DateTimeFormat.DayOfWeekNameTypeWithOrder;
                case DateTimeFormat.HalfYearNameTypeWithOrder:
                    return DomDataSources.Common.DateTimeFormat.HalfYearNameTypeWithOrder;
                case DateTimeFormat.YearAndDecadeSecond:
                    return DomDataSources.Common.DateTimeFormat.YearDecadeSecond;
                default:
                    return DomDataSources.Common.DateTimeFormat.Day;
            }

        }

        /// <summary>
        /// Maps a Base date format to the smaller filter format set. Minute is read as
        /// AbsoluteDate. Values with no filter counterpart, such as Month, DayOfYear, Milliseconds
        /// and YearsShort, fall to Day. Example: filter MonthYear goes through ToDateTimeFormatDOM
        /// to MonthsFull, and this method gives MonthYear again.
        /// </summary>
        public static DomDataSources.FilterInfos.DateTimeFormatForFilter ToDOMDateTimeFilterFormat(this Base.Data.DateTimeFormat type)
        {

            switch (type)
            {
                case DateTimeFormat.DayOfWeek:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.DayOfWeek;
                case DateTimeFormat.Day:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.Day;
                case DateTimeFormat.HalfYearNameTypeWithOrder:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.HalfYearsWithOrdering;
                case DateTimeFormat.Hour:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.Hour;
                case DateTimeFormat.Minute:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.AbsoluteDate;
                case DateTimeFormat.MonthsFull:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.MonthYear;
                case DateTimeFormat.MonthsShort:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.MonthsYearsAbbr;
                case DateTimeFormat.Quarter:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.Quarter;
                case DateTimeFormat.Second:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.Second;
                case DateTimeFormat.Week:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.Week;
                case DateTimeFormat.WeekOfMonth:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.WeekOfMonth;
                case DateTimeFormat.WeekOfYear:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.WeekOfYear;
                case DateTimeFormat.WeekOfYearNameTypeWithOrder:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.WeekOfYearWithOrdering;
                case DateTimeFormat.Year:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.Year;
                case DateTimeFormat.YearsFull:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.YearsFull;
                default:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.Day;
            }
        }

        /// <summary>
        /// Summary and date settings are applied in this order, and the last step wins. A field
        /// that is not a Dimension and has a summary gets an aggregate expression. A DateTime field
        /// with a date format then has that expression replaced by the date-format function. Any
        /// other field whose summary is None ends with a null expression. Reordering these steps
        /// changes which expression survives.
        /// </summary>
        public static Core.DataSources.DataSourceField ToDataSourceFieldDOM(this DomDataSources.Common.FieldInfo fieldInfo, Core.DataSources.DataSourceField sourceField)
        {
            // The aggregate is built only for a field that has a summary and is not a Dimensions
            // field. A Dimensions field with SUM set skips this block entirely.
            if (fieldInfo.SummaryTypeEnum != DomDataSources.Common.SummaryType.NONE && fieldInfo.FieldType != DomDataSources.Common.FieldType.Dimensions)
            {

                // BuildAggregateFunction receives the function type from ToFuntionTypeDOM; for
                // example, SummaryType.SUM gives FunctionType.SUM. It returns a field whose
                // Expression is read below.
                var aggregatedField = sourceField.BuildAggregateFunction(fieldInfo.SummaryTypeEnum.ToFuntionTypeDOM());

                // The aggregate expression is read as a OneArgFunctionInfo. For any other shape of
                // expression, the cast gives null.
                OneArgFunctionInfo Info = aggregatedField.Expression as OneArgFunctionInfo;

                // The converted expression is written onto sourceField.SourceQueryField, so the
                // incoming field is changed in place.
                sourceField.SourceQueryField.Expression = Info.ToExpressionField();
            }
            // The test uses the query field's DesiredType together with the DOM date format. A
            // None format skips the date step and moves on to the summary check.
            if (sourceField.SourceQueryField.DesiredType == SimplifiedDataType.Date && fieldInfo.DateTimeFormat != DomDataSources.Common.DateTimeFormat.None)
            {
                // ConvertToFunctionType picks the date function; for example, MonthsShort gives
                // ShortMonth and Year gives YearBasedOnFiscalYear. Formats it has no case for,
                // such as Month or Minute, build an AbsoluteDate function.
                sourceField.SourceQueryField.Expression = sourceField.BuildDateFormatFunction(ConvertToFunctionType(fieldInfo.DateTimeFormat));
            }
            // Without a date format, None is the only summary that clears the expression. Every
            // other summary keeps whatever expression the steps above produced.
            else if (fieldInfo.SummaryTypeEnum == DomDataSources.Common.SummaryType.NONE)
                sourceField.SourceQueryField.Expression = null;
            // Returns the same instance that was passed in, so a caller may use either reference.
            return sourceField;
        }

        internal static DataValueFormat ConvertToXmlFormat(this DomDataSources.Common.MeasureFormatting.DataValueFormat dataValueFormat)
        {
            // Default covers every DOM format other than Currency, Number and Percentage.
            // Percentage is the only one whose name changes, to Percent.
            var dataFormat = DataValueFormat.Default;
            switch (dataValueFormat)
            {
                case DomDataSources.Common.MeasureFormatting.DataValueFormat.Currency:
                    dataFormat = DataValueFormat.Currency;
                    break;               
                case DomDataSources.Common.MeasureFormatting.DataValueFormat.Number:
                    dataFormat = DataValueFormat.Number;
                    break;
                case DomDataSources.Common.MeasureFormatting.DataValueFormat.Percentage:
                    dataFormat = DataValueFormat.Percent;
                    break;               
            }
            return dataFormat;
        }

        /// <summary>
        /// Matches the display text of a measure filter condition exactly, including spaces and
        /// case. "Greater Than Or Equal To" uses a capital "Or" while "Less Than or Equal To" uses
        /// a lower-case one, and a mismatch in either gives Equals. Null or unknown text also gives
        /// Equals. ToBaseKpiFieldInfo calls this on the measure filter's Conditions string.
        /// </summary>
        public static NumberFilterOption ConvertConditionForMeasureFilter(this string conditionType)
        {
            NumberFilterOption EnumFilterCondition = NumberFilterOption.Equals;
            switch (conditionType)
            {
                case "Equals":
                    EnumFilterCondition = NumberFilterOption.Equals;
                    break;
                case "Greater Than":
                    EnumFilterCondition = NumberFilterOption.GreaterThan;
                    break;
                case "Greater Than Or Equal To":
                    EnumFilterCondition = NumberFilterOption.GreaterThanOrEquals;
                    break;
                case "Between":
                    EnumFilterCondition = NumberFilterOption.IsBetween;
                    break;
                case "Not Between":
                    EnumFilterCondition = NumberFilterOption.IsNotBetween;
                    break;
                case "Less Than":
                    EnumFilterCondition = NumberFilterOption.LessThan;
                    break;
                case "Less Than or Equal To":
                    EnumFilterCondition = NumberFilterOption.LessThanOrEquals;
                    break;
                case "Does Not Equal":
                    EnumFilterCondition = NumberFilterOption.NotEquals;
                    break;
            }
            return EnumFilterCondition;
        }

        /// <summary>
        /// Six relative formats map name for name. Any other value throws a DashboardException with
        /// InvalidDashboardProperty, carrying a trace built from the current stack frame and the
        /// value's name. Unknown input therefore stops the conversion instead of falling back to a
        /// default.
        /// </summary>
        public static DOM.DataSources.FilterInfos.RelativeDateFormat ToDOMRelativeDateFormat(this Base.Data.RelativeDateFormat type)
        {

            switch (type)
            {
                case Base.Data.RelativeDateFormat.LastDay:
                    return DomDataSources.FilterInfos.RelativeDateFormat.LastDay;
                case Base.Data.RelativeDateFormat.LastMonth:
                    return DomDataSources.FilterInfos.RelativeDateFormat.LastMonth;
                case Base.Data.RelativeDateFormat.LastYear:
                    return DomDataSources.FilterInfos.RelativeDateFormat.LastYear;
                case Base.Data.RelativeDateFormat.NextDay:
                    return DomDataSources.FilterInfos.RelativeDateFormat.NextDay;
                case Base.Data.RelativeDateFormat.NextMonth:
                    return DomDataSources.FilterInfos.RelativeDateFormat.NextMonth;
                case Base.Data.RelativeDateFormat.NextYear:
                    return DomDataSources.FilterInfos.RelativeDateFormat.NextYear;
                default:
                    throw new DashboardException(DashboardErrorCode.InvalidDashboardProperty, new StackFrame(true).ToCustomDashboardExpectionTrace(type.ToString()), true, null, MethodBase.GetCurrentMethod());
            }
        }
        public static DOM.DataSources.FilterInfos.DateInstance ToDOMDateInstance(this Base.Serialization.DateInstance type)
        {

            switch (type)
            {
                case Base.Serialization.DateInstance.Current:
                    return DomDataSources.FilterInfos.DateInstance.Current;
                case Base.Serialization.DateInstance.First:
                    return DomDataSources.FilterInfos.DateInstance.First;
                case Base.Serialization.DateInstance.Last:
                    return DomDataSources.FilterInfos.DateInstance.Last;
                case Base.Serialization.DateInstance.MonthToDate:
                    return DomDataSources.FilterInfos.DateInstance.MonthToDate;
                case Base.Serialization.DateInstance.QuarterToDate:
                    return DomDataSources.FilterInfos.DateInstance.QuarterToDate;
                case Base.Serialization.DateInstance.WeekToDate:
                    return DomDataSources.FilterInfos.DateInstance.WeekToDate;
                case Base.Serialization.DateInstance.YearToDate:
                    return DomDataSources.FilterInfos.DateInstance.YearToDate;
                case Base.Serialization.DateInstance.DateRange:
                    return DomDataSources.FilterInfos.DateInstance.DateRange;
                default:
                    throw new DashboardException(DashboardErrorCode.InvalidDashboardProperty, new StackFrame(true).ToCustomDashboardExpectionTrace(type.ToString()), true, null, MethodBase.GetCurrentMethod());
            }
        }
        public static Base.Data.RelativeDateFormat ConvertDateFormattoXmlFormat(this DomDataSources.FilterInfos.RelativeDateFormat relativeDate)
        {
            switch (relativeDate)
            {
                case DomDataSources.FilterInfos.RelativeDateFormat.LastDay:
                    return Base.Data.RelativeDateFormat.LastDay;
                case DomDataSources.FilterInfos.RelativeDateFormat.LastMonth:
                    return Base.Data.RelativeDateFormat.LastMonth;
                case DomDataSources.FilterInfos.RelativeDateFormat.LastYear:
                    return Base.Data.RelativeDateFormat.LastYear;
                case DomDataSources.FilterInfos.RelativeDateFormat.NextDay:
                    return Base.Data.RelativeDateFormat.NextDay;
                case DomDataSources.FilterInfos.RelativeDateFormat.NextMonth:
                    return Base.Data.RelativeDateFormat.NextMonth;
                case DomDataSources.FilterInfos.RelativeDateFormat.NextYear:
                    return Base.Data.RelativeDateFormat.NextYear;
                default:
                    throw new DashboardException(DashboardErrorCode.InvalidDashboardProperty, new StackFrame(true).ToCustomDashboardExpectionTrace(relativeDate.ToString()), true, null, MethodBase.GetCurrentMethod());
            }
        }
        public static Base.Serialization.DateInstance ConvertDateInstancetoXmlFormat(this DomDataSources.FilterInfos.DateInstance instance)
        {
            switch (instance)
            {
                case DomDataSources.FilterInfos.DateInstance.Current:
                    return Base.Serialization.DateInstance.Current;
                case DomDataSources.FilterInfos.DateInstance.First:
                    return Base.Serialization.DateInstance.First;
                case DomDataSources.FilterInfos.DateInstance.Last:
                    return Base.Serialization.DateInstance.Last;
                case DomDataSources.FilterInfos.DateInstance.MonthToDate:
                    return Base.Serialization.DateInstance.MonthToDate;
                case DomDataSources.FilterInfos.DateInstance.QuarterToDate:
                    return Base.Serialization.DateInstance.QuarterToDate;
                case DomDataSources.FilterInfos.DateInstance.WeekToDate:
                    return Base.Serialization.DateInstance.WeekToDate;
                case DomDataSources.FilterInfos.DateInstance.YearToDate:
                    return Base.Serialization.DateInstance.YearToDate;
                case DomDataSources.FilterInfos.DateInstance.DateRange:
                    return Base.Serialization.DateInstance.DateRange;
                default:
                    throw new DashboardException(DashboardErrorCode.InvalidDashboardProperty, new StackFrame(true).ToCustomDashboardExpectionTrace(instance.ToString()), true, null, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Builds a Base KPI field from a DOM field. It reads field.KPIColumnInfo and its
        /// ActualColumn and TargetColumn without null checks, so all three must be set. The three
        /// KPI enums are converted by name through Enum.Parse, so each DOM member name must also
        /// exist in the matching Base enum, or Enum.Parse throws an ArgumentException.
        /// </summary>
        public static Base.Serialization.FieldInfo ToBaseKpiFieldInfo(this DomDataSources.Common.FieldInfo field)
        {
            Base.Serialization.FieldInfo baseField = new Base.Serialization.FieldInfo();
            baseField.Caption = field.Name;
            baseField.UniqueColumnName = field.UniqueColumnName;
            baseField.IsKpiSchema = true;
            baseField.KpiInfo = new Base.Data.KpiInformation();
            // Only the unique column names of the actual and target columns are taken from the DOM
            // KPI info.
            baseField.KpiInfo.ActualColumn = new Base.Data.KpiColumnInfo() { Key = "", UniqueColumName = field.KPIColumnInfo.ActualColumn.UniqueColumnName };
            baseField.KpiInfo.TargetColumn = new Base.Data.KpiColumnInfo() { Key = "", UniqueColumName = field.KPIColumnInfo.TargetColumn.UniqueColumnName };
            baseField.KpiInfo.ColumnType = (Base.Serialization.DeltaColumnType)Enum.Parse(typeof(Base.Serialization.DeltaColumnType), field.KPIColumnInfo.KpiDisplayTypeEnum.ToString());
            baseField.KpiInfo.KpiCalculationType = (Base.Serialization.DeltaCalculationType)Enum.Parse(typeof(Base.Serialization.DeltaCalculationType), field.KPIColumnInfo.KpiCalculationTypeEnum.ToString());
            baseField.KpiInfo.Indication = (Base.Serialization.RangeIndicator)Enum.Parse(typeof(Base.Serialization.RangeIndicator), field.KPIColumnInfo.IndicationEnum.ToString());
            baseField.KpiInfo.DisplayExpression = field.KPIColumnInfo.DisplayExpression;
            baseField.KpiInfo.DisplayName = field.KPIColumnInfo.DisplayColumnName;
            baseField.KpiInfo.SetBackground = field.KPIColumnInfo.SetBackground;

            // This replaces the caption set from field.Name above. The KPI display column name is
            // the caption that remains, and it is also what the measure filter below stores as
            // ColumnFullName.
            baseField.Caption = field.KPIColumnInfo.DisplayColumnName;

            // Every field kind other than Dimensions, NamedSet included, is treated as a Measure
            // here.
            baseField.CustomColumnType = field.FieldType == DomDataSources.Common.FieldType.Dimensions ? Base.Data.FieldType.Dimension : Base.Data.FieldType.Measure;

            // Without MeasureFormatting, the field gets a default MeasureFormat and Format is left
            // as it was.
            if (field.MeasureFormatting != null)
            {
                // Format and FormatProperties.FormatType receive the same converted value. Inside
                // this block DecimalSeparator and GroupSeparator are read directly, so both must
                // be set whenever MeasureFormatting is. Null Prefix and Suffix become
                // string.Empty, and NegativeValueFormat is fixed at Default. Unit is converted by
                // name with Enum.Parse, so an unknown unit name throws.
                baseField.Format = field.MeasureFormatting.FormatType.ConvertToXmlFormat();
                baseField.FormatProperties = new Base.Data.MeasureFormat
                {
                    Culture = field.MeasureFormatting.Culture,
                    DecimalPoints = field.MeasureFormatting.DecimalPoints,
                    FormatType = field.MeasureFormatting.FormatType.ConvertToXmlFormat(),
                    NegativeValueFormat = Base.Data.NegativeValueFormat.Default,
                    DecimalSeparator = new Base.Data.Separators
                    {
                        AliasValue = field.MeasureFormatting.DecimalSeparator.AliasValue,
                        CurrentValue = field.MeasureFormatting.DecimalSeparator.CurrentValue
                    },
                    GroupSeparator = new Base.Data.Separators
                    {
                        AliasValue = field.MeasureFormatting.GroupSeparator.AliasValue,
                        CurrentValue = field.MeasureFormatting.GroupSeparator.CurrentValue
                    },
                    Prefix = String.IsNullOrEmpty(field.MeasureFormatting.Prefix) ? string.Empty : field.MeasureFormatting.Prefix,
                    Suffix = String.IsNullOrEmpty(field.MeasureFormatting.Suffix) ? string.Empty : field.MeasureFormatting.Suffix,
                    Unit = (Base.Data.NumberFormat)Enum.Parse(typeof(Base.Data.NumberFormat), field.MeasureFormatting.Unit.ToString()),
                };
            }
            else
            {
                baseField.FormatProperties = new Base.Data.MeasureFormat();
            }
            // A filter settings object is created whenever the DOM field has FilterInfo, even if
            // it holds no measure filter. IsMeasureFilter and MeasureFilterInfo are set only when
            // MeasureFilterInfo is present.
            if (field.FilterInfo != null)
            {
                baseField.FilterFieldInfo = new Base.Serialization.FilterColumnSettings();
                if (field.FilterInfo.MeasureFilterInfo != null)
                {
                    baseField.IsMeasureFilter = true;

                    // Conditions is a string converted by ConvertConditionForMeasureFilter, so
                    // unknown text becomes Equals. Values are passed through as they are.
                    baseField.FilterFieldInfo.MeasureFilterInfo = new Base.Filter.MeasureFilters
                    {
                        ColumnFullName = baseField.Caption,
                        Conditions = field.FilterInfo.MeasureFilterInfo.Conditions.ConvertConditionForMeasureFilter(),
                        Values = field.FilterInfo.MeasureFilterInfo.Values
                    };
                }
            }
            return baseField;
        }

        /// <summary>
        /// Maps a DOM date format to the date function used by ToDataSourceFieldDOM. Year gives
        /// YearBasedOnFiscalYear and Quarter gives QuarterOfFiscalYear, while YearsShort and
        /// YearsFull both give YEAR. Formats without a case, such as Month, Minute, YearDecade and
        /// None, give AbsoluteDate. Traced back through ToDateTimeFormatFromFunctionType,
        /// YearsShort returns as YearsFull.
        /// </summary>
        public static FunctionType ConvertToFunctionType(Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.DateTimeFormat type)
        {
            switch (type)
            {
                case DomDataSources.Common.DateTimeFormat.DayOfYear:
                    return FunctionType.DAYOFYEAR;

                case DomDataSources.Common.DateTimeFormat.DayOfWeek:
                    return FunctionType.DAYOFWEEK;

                case DomDataSources.Common.DateTimeFormat.HalfYears:
                    return FunctionType.HalfYear;

                case DomDataSources.Common.DateTimeFormat.Day:
                    return FunctionType.DAY;

                case DomDataSources.Common.DateTimeFormat.YearsShort:
                case DomDataSources.Common.DateTimeFormat.YearsFull:
                    return FunctionType.YEAR;

                case DomDataSources.Common.DateTimeFormat.Year:
                    return FunctionType.YearBasedOnFiscalYear;

                case DomDataSources.Common.DateTimeFormat.WeekOfMonth:
                    return FunctionType.WeekOfMonth;

                case DomDataSources.Common.DateTimeFormat.WeekOfYear:
                    return FunctionType.WEEKOFYEAR;

                case DomDataSources.Common.DateTimeFormat.Week:
                    return FunctionType.WEEK;

                case DomDataSources.Common.DateTimeFormat.Hour:
                    return FunctionType.HOUR;

                case DomDataSources.Common.DateTimeFormat.MonthsShort:
                    return FunctionType.ShortMonth;

                case DomDataSources.Common.DateTimeFormat.MonthsFull:
                    return FunctionType.LongMonth;

                case DomDataSources.Common.DateTimeFormat.Quarter:
                    return FunctionType.QuarterOfFiscalYear;

                case DomDataSources.Common.DateTimeFormat.Milliseconds:
                    return FunctionType.Millisecond;

                case DomDataSources.Common.DateTimeFormat.Second:
                    return FunctionType.SECOND;

                case DomDataSources.Common.DateTimeFormat.DayOfWeekNameTypeWithOrder:
                    return FunctionType.DayOfWeekWithNameTypeAndOrder;

                case DomDataSources.Common.DateTimeFormat.AbsoluteDate:
                    return FunctionType.AbsoluteDate;
                default:
                    return FunctionType.AbsoluteDate;
            }
        }


        /// <summary>
        /// Maps a function type to a Base summary. Variable gives None. STDEV and every function
        /// without a case, date functions included, fall to Sum.
        /// </summary>
        public static Base.Data.SummaryType ToSummaryTypeEnum(this FunctionType functionType)
        {
            switch (functionType)
            {
                case FunctionType.AVG:
                    return Base.Data.SummaryType.Average;
                case FunctionType.COUNT:
                    return Base.Data.SummaryType.Count;
                case FunctionType.SUM:
                    return Base.Data.SummaryType.Sum;
                case FunctionType.MAX:
                    return Base.Data.SummaryType.Maximum;
                case FunctionType.MIN:
                    return Base.Data.SummaryType.Minimum;
                case FunctionType.VAR:
                    return Base.Data.SummaryType.Variance;
                case FunctionType.COUNTD:
                    return Base.Data.SummaryType.DistinctCount;
                case FunctionType.Variable:
                    return Base.Data.SummaryType.None;
                default:
                    return Base.Data.SummaryType.Sum;
            }
        }

        /// <summary>
        /// Only DIMENSION and MEASURE have Base field kinds. Every other function type, aggregates
        /// included, gives None.
        /// </summary>
        public static Base.Data.FieldType ToColumnTypeEnum(this FunctionType functionType)
        {
            switch (functionType)
            {
                case FunctionType.DIMENSION:
                    return Base.Data.FieldType.Dimension;

                case FunctionType.MEASURE:
                    return Base.Data.FieldType.Measure;

                default:
                    return Base.Data.FieldType.None;
            }
        }

        /// <summary>
        /// Maps a function type to a Base date format. YearBasedOnFiscalYear gives Year while YEAR
        /// gives YearsFull, matching the split in ConvertToFunctionType. AbsoluteDate, aggregates
        /// and Variable give None.
        /// </summary>
        public static Base.Data.DateTimeFormat ToDateFormatEnum(this FunctionType functionType)
        {
            switch (functionType)
            {
                case FunctionType.DAYOFWEEK:
                    return Base.Data.DateTimeFormat.DayOfWeek;
                case FunctionType.DayOfWeekWithNameTypeAndOrder:
                    return Base.Data.DateTimeFormat.DayOfWeekNameTypeWithOrder;
                case FunctionType.DAYOFYEAR:
                    return Base.Data.DateTimeFormat.DayOfYear;
                case FunctionType.DAY:
                    return Base.Data.DateTimeFormat.Day;
                case FunctionType.HalfYearWithNameTypeAndOrder:
                    return Base.Data.DateTimeFormat.HalfYearNameTypeWithOrder;
                case FunctionType.HalfYear:
                    return Base.Data.DateTimeFormat.HalfYears;
                case FunctionType.HOUR:
                    return Base.Data.DateTimeFormat.Hour;
                case FunctionType.Millisecond:
                    return Base.Data.DateTimeFormat.Milliseconds;
                case FunctionType.LongMonth:
                    return Base.Data.DateTimeFormat.MonthsFull;
                case FunctionType.ShortMonth:
                    return Base.Data.DateTimeFormat.MonthsShort;
                case FunctionType.QuarterOfFiscalYear:
                    return Base.Data.DateTimeFormat.Quarter;
                case FunctionType.SECOND:
                    return Base.Data.DateTimeFormat.Second;
                case FunctionType.WEEK:
                    return Base.Data.DateTimeFormat.Week;
                case FunctionType.WeekOfMonth:
                    return Base.Data.DateTimeFormat.WeekOfMonth;
                case FunctionType.WEEKOFYEAR:
                    return Base.Data.DateTimeFormat.WeekOfYear;
                case FunctionType.WeekOfYearWithNameTypeAndOrder:
                    return Base.Data.DateTimeFormat.WeekOfYearNameTypeWithOrder;
                case FunctionType.YearBasedOnFiscalYear:
                    return Base.Data.DateTimeFormat.Year;
                case FunctionType.YEAR:
                    return Base.Data.DateTimeFormat.YearsFull;
                case FunctionType.Variable:
                    return Base.Data.DateTimeFormat.None;
                default:
                    return Base.Data.DateTimeFormat.None;
            }
        }


        /// <summary>
        /// Maps a function type to a DOM date format. WEEK returns WeekOfYear, the same as
        /// WEEKOFYEAR, so a DOM Week that went through ConvertToFunctionType as WEEK comes back as
        /// WeekOfYear. Millisecond and AbsoluteDate have no case and give None.
        /// </summary>
        public static DomDataSources.Common.DateTimeFormat ToDateTimeFormatFromFunctionType(this FunctionType dateTimeFormat)
        {
            switch (dateTimeFormat)
            {
                case FunctionType.DAY:
                    return DomDataSources.Common.DateTimeFormat.Day;

                case FunctionType.DAYOFWEEK:
                    return DomDataSources.Common.DateTimeFormat.DayOfWeek;

                case FunctionType.DAYOFYEAR:
                    return DomDataSources.Common.DateTimeFormat.DayOfYear;

                case FunctionType.HalfYear:
                    return DomDataSources.Common.DateTimeFormat.HalfYears;

                case FunctionType.YearBasedOnFiscalYear:
                    return DomDataSources.Common.DateTimeFormat.Year;

                case FunctionType.WeekOfMonth:
                    return DomDataSources.Common.DateTimeFormat.WeekOfMonth;

                case FunctionType.WEEKOFYEAR:
                    return DomDataSources.Common.DateTimeFormat.WeekOfYear;

                case FunctionType.WEEK:
                    return DomDataSources.Common.DateTimeFormat.WeekOfYear;

                case FunctionType.HOUR:
                    return DomDataSources.Common.DateTimeFormat.Hour;

                case FunctionType.ShortMonth:
                    return DomDataSources.Common.DateTimeFormat.MonthsShort;

                case FunctionType.LongMonth:
                    return DomDataSources.Common.DateTimeFormat.MonthsFull;

                case FunctionType.QuarterOfFiscalYear:
                    return DomDataSources.Common.DateTimeFormat.Quarter;

                case FunctionType.SECOND:
                    return DomDataSources.Common.DateTimeFormat.Second;

                case FunctionType.WeekOfYearWithNameTypeAndOrder:
                    return DomDataSources.Common.DateTimeFormat.WeekOfYearNameTypeWithOrder;

                case FunctionType.DayOfWeekWithNameTypeAndOrder:
                    return DomDataSources.Common.DateTimeFormat.DayOfWeekNameTypeWithOrder;

                case FunctionType.HalfYearWithNameTypeAndOrder:
                    return DomDataSources.Common.DateTimeFormat.HalfYearNameTypeWithOrder;

                case FunctionType.YEAR:
                    return DomDataSources.Common.DateTimeFormat.YearsFull;
                default:
                    return DomDataSources.Common.DateTimeFormat.None;
            }
        }
        /// <summary>
        /// Serializes a Core field into a Base FieldInfo. A null field gives null, which
        /// getFieldInfos and getNestedColumnInfos add to their lists as is. When called from those
        /// helpers, UniqueTableName receives the table's Id, not its name.
        /// </summary>
        public static Base.Serialization.FieldInfo ToFieldInfo(this Core.DataSources.DataSourceField dsField, string UniqueTableName, string dataSourceName, Base.Data.ConnectionProviderType type, bool isQueryMode, ConnectionOption connectOption)
        {
            if (dsField != null)
            {
                // UniqueColumnName holds the Core field's Id and ColumnName holds the query
                // field's Id. ToDataSourceFields reads them back in the same roles.
                var data = new Base.Serialization.FieldInfo { UniqueColumnName = dsField.Id, ColumnName = dsField.SourceQueryField.Id };
                // The key depends on the mode. Query mode uses GetColumnKeyForQueryMode, which
                // gives null for Odbc and unlisted providers. A stored procedure uses the bare
                // bracketed column id. Otherwise GenerateKey joins table id and column id; for
                // example, SqlServer with "t1" and "Amount" gives "[t1].[Amount]".
                if (isQueryMode)
                    data.Key = GetColumnKeyForQueryMode(dsField, type);

                else if (connectOption == ConnectionOption.StoredProcedure)
                    data.Key = "[" + dsField.SourceQueryField.Id + "]";
                else
                    data.Key = GenerateKey(UniqueTableName, dsField.SourceQueryField.Id, type);

                // ColumnType is judged from the source type, while CustomColumnType below is
                // judged from the output type.
                data.ColumnType = dsField.SourceQueryField.Type.Type.IsMeasure() ?
                    Base.Data.FieldType.Measure : Base.Data.FieldType.Dimension;



                data.CustomColumnType = dsField.SourceQueryField.OutpuType.IsMeasure() ?
                         Base.Data.FieldType.Measure : Base.Data.FieldType.Dimension;
                data.ActualDataType = dsField.SourceQueryField.Type.ConnectionTypeString;


                // Without a Conversion, the output type is mapped by ToMainProductDataType. With
                // one, the desired type is used, except that Real is written as "Double" instead
                // of the "Decimal" that ToMainProductDataType would give. ToDataSourceFields reads
                // either string back as Real.
                data.DataType = dsField.SourceQueryField.Conversion == null
                    ? dsField.SourceQueryField.OutpuType.ToMainProductDataType()
                : dsField.SourceQueryField.DesiredType == SimplifiedDataType.Real ? "Double" : dsField.SourceQueryField.DesiredType.ToMainProductDataType();

                // DefaultDataType keeps the source type's written name. ToDataSourceFields turns
                // it back into the query field's Type together with ActualDataType.
                data.DefaultDataType = dsField.SourceQueryField.Type.Type.ToMainProductDataType();
                // IsDataTypeChanged is what makes ToDataSourceFields recreate a ConversionInfo
                // from DataType. When it is false, DataType is not used on the way back.
                data.IsDataTypeChanged =dsField.DesiredType != dsField.Type.Type;
                data.IsCustomSortApplied = dsField.SourceQueryField.Sorting is Core.Connection.FieldSortOrder ? true : false;
                data.IsSelected = dsField.IsVisible;
                data.TreeNodeType = Base.Serialization.NodeType.TableColumn;
                // A null or empty alias falls back to the column id. ToDataSourceFields reverses
                // this by storing a null alias whenever caption and column name match.
                data.Caption = string.IsNullOrEmpty(dsField.SourceQueryField.Alias) ? dsField.SourceQueryField.Id : dsField.SourceQueryField.Alias;
                // In effect, a field without Sorting gets None whether it is a measure or not, and
                // a sorted field gets its order through ToSortDirection.
                data.SortDirection = dsField.SourceQueryField.Type.Type.IsMeasure() && dsField.SourceQueryField.Sorting == null ?
                    Base.Data.SortDirection.None : (dsField.SourceQueryField.Sorting != null) ? dsField.SourceQueryField.Sorting.GetSortOrder().ToSortDirection() : Base.Data.SortDirection.None;
                data.DataSourceName = dataSourceName;
                // Without an expression, a dimension reports "DistinctCount" and a measure reports
                // "None". With an expression that is a FunctionInfo, its function type goes
                // through ToSummaryType; for example, SUM gives "Sum". In any other case, such as
                // an expression that is not a FunctionInfo, SummaryType is left null.
                data.SummaryType = (dsField.SourceQueryField.Expression == null && dsField.SourceQueryField.Type.Type.IsDimension()) ? "DistinctCount" :
                    (dsField.SourceQueryField.Expression == null && dsField.SourceQueryField.Type.Type.IsMeasure()) ? "None" : (dsField.SourceQueryField.Expression?.Expression as FunctionInfo)?.Type.ToSummaryType();

                data.Parent = null;
                // True only when a filter exists and either it has no IN element or it has an IN
                // element whose value is null. Example: a filter holding just a greater-than
                // element gives true, while one holding an IN element with a value and no
                // null-valued IN element gives false. The filter is read as an
                // AndOrRoot<FilterInfo>.
                data.IsSelectAllForAllowFilter = dsField.SourceQueryField != null && dsField.SourceQueryField.Filter != null &&
                                              ( !(dsField.SourceQueryField.Filter as AndOrRoot<FilterInfo>).Elements.Any(item => item.Element.FilterType == FunctionType.IN)
                                             || (dsField.SourceQueryField.Filter as AndOrRoot<FilterInfo>).Elements.Any(item => item.Element.FilterType == FunctionType.IN && item.Element.Value.Value == null));
                data.IsExpression = dsField.SourceQueryField.IsExpressionField;
                // Fields without a custom expression report false.
                data.IsAggregation = dsField.SourceQueryField.CustomExpression != null ? dsField.SourceQueryField.CustomExpression.IsAggregation : false;
                data.ParentKey = dsField.ParentFieldId;
                return data;
            }
            return null;
        }
        /// <summary>
        /// Rebuilds Core fields from Base field infos for one table. A null list gives an empty
        /// list. Each QueryField is created with the table's Id, so that Id must be set before this
        /// runs; ToDataSourceTable assigns it first.
        /// </summary>
        public static List<Core.DataSources.DataSourceField> ToDataSourceFields(this List<Base.Serialization.FieldInfo> fieldInfo, DashboardContainer dashboardContainer, Core.DataSources.DataSourceTable dataSourceTable)
        {
            var queryfields = new List<Core.DataSources.DataSourceField>();
            if (fieldInfo != null)
                foreach (var col in fieldInfo)
                {
                    // Each field is keyed by the table's TableIdentifier and the info's
                    // UniqueColumnName. The ParentKey written by ToFieldInfo comes back as
                    // ParentFieldId.
                    var objField = new Core.DataSources.DataSourceField(dashboardContainer, dataSourceTable.TableIdentifier, col.UniqueColumnName, new QueryField(dataSourceTable.Id));
                    objField.ParentFieldId = col.ParentKey;
                    objField.SourceQueryField.IsInResult = col.IsSelected;
                    objField.SourceQueryField.Id = col.ColumnName;
                    // Alias is null when the caption equals the column name, which undoes the
                    // fallback in ToFieldInfo.
                    objField.SourceQueryField.Alias = (col.Caption != col.ColumnName) ? col.Caption : null;
                    objField.SourceQueryField.DataSourceFieldId = col.UniqueColumnName;
                    // The type is rebuilt from the text that ToMainProductDataType wrote. "Double"
                    // and "Decimal" both read back as Real, "DateTime" as Date or Time depending
                    // on ActualDataType, "Boolean" as Boolean, and anything else as String. An
                    // Integer source type written as "Double" therefore returns as Real.
                    objField.SourceQueryField.Type = new DataTypeInfo(col.DefaultDataType.ToSimplifiedDataType(col.ActualDataType), col.ActualDataType);
                    // A ConversionInfo is created only when IsDataTypeChanged is set. Its output
                    // type is read from DataType by the same parsing rules.
                    objField.SourceQueryField.Conversion = col.IsDataTypeChanged ? new ConversionInfo() { OutputType = col.DataType.ToSimplifiedDataType(col.ActualDataType) } : null;
                    queryfields.Add(objField);
                }
            return queryfields;
        }

        /// <summary>
        /// Writes the type names stored in FieldInfo. Integer is written as "Double" and Real as
        /// "Decimal". Date and Time both become "DateTime", and every other type, Byte included,
        /// becomes "String".
        /// </summary>
        private static string ToMainProductDataType(this SimplifiedDataType simplifiedType)
        {
            switch (simplifiedType)
            {
                case SimplifiedDataType.Boolean:
                    return "Boolean";
                case SimplifiedDataType.Integer:
                    return "Double";
                case SimplifiedDataType.Real:
                    return "Decimal";
                case SimplifiedDataType.Date:
                case SimplifiedDataType.Time:
                    return "DateTime";
                default:
                    return "String";
            }
        }


        /// <summary>
        /// Parses a stored type name case-insensitively. Date-like names are split by
        /// ActualDataType: "time", "time without time zone" and "time with time zone" give Time,
        /// and any other actual type gives Date. Both strings must be non-null on the paths that
        /// call ToLower on them. Names without a case give String, and ToDataType below accepts
        /// more names than this method does.
        /// </summary>
        private static SimplifiedDataType ToSimplifiedDataType(this string simplifiedType, string ActualDataType)
        {
            switch (simplifiedType.ToLower())
            {
                case "bit":
                case "boolean":
                    return SimplifiedDataType.Boolean;
                case "dbdate":
                case "datetime2":
                case "smalldatetime":
                case "datetimelowercase":
                case "date":
                case "date1":
                case "datetime":
                    // Example: DefaultDataType "DateTime" with ActualDataType "time with time
                    // zone" gives Time; with "timestamp" it gives Date.
                    if (ActualDataType.ToLower() == "time" || ActualDataType.ToLower() == "time without time zone" || ActualDataType.ToLower() == "time with time zone")
                    {
                        return SimplifiedDataType.Time;
                    }
                    return SimplifiedDataType.Date;
                case "bigint":
                case "long":
                case "short":
                case "smallint":
                case "numeric":
                case "integer":
                case "int16":
                case "int32":
                case "int64":
                    return SimplifiedDataType.Integer;
                case "double":
                case "decimal":
                case "float":
                    return SimplifiedDataType.Real;
                default:
                    return SimplifiedDataType.String;
            }
        }
        /// <summary>
        /// Writes the summary name that GetSummaryTypeFromString reads. Seven aggregates have
        /// names. STDEV, Variable and every other function type give "None", so "StandardDeviation"
        /// is never produced here.
        /// </summary>
        public static string ToSummaryType(this FunctionType functionType)
        {
            var summaryType = "None";
            switch (functionType)
            {
                case FunctionType.SUM:
                    summaryType = "Sum";
                    break;
                case FunctionType.COUNT:
                    summaryType = "Count";
                    break;
                case FunctionType.AVG:
                    summaryType = "Average";
                    break;
                case FunctionType.MAX:
                    summaryType = "Maximum";
                    break;
                case FunctionType.MIN:
                    summaryType = "Minimum";
                    break;
                case FunctionType.VAR:
                    summaryType = "Variance";
                    break;

                case FunctionType.COUNTD:
                    summaryType = "DistinctCount";
                    break;
                default:
                    break;
            }
            return summaryType;
        }

        /// <summary>
        /// Covers the same seven aggregates as ToSummaryType but yields the DOM enum. Everything
        /// else, STDEV included, stays NONE.
        /// </summary>
        public static DomDataSources.Common.SummaryType FuncTypeToSummaryType(this FunctionType functionType)
        {
            var summaryType = DomDataSources.Common.SummaryType.NONE;
            switch (functionType)
            {
                case FunctionType.SUM:
                    summaryType = DomDataSources.Common.SummaryType.SUM;
                    break;
                case FunctionType.COUNT:
                    summaryType = DomDataSources.Common.SummaryType.COUNT;
                    break;
                case FunctionType.AVG:
                    summaryType = DomDataSources.Common.SummaryType.AVG;
                    break;
                case FunctionType.MAX:
                    summaryType = DomDataSources.Common.SummaryType.MAX;
                    break;
                case FunctionType.MIN:
                    summaryType = DomDataSources.Common.SummaryType.MIN;
                    break;
                case FunctionType.VAR:
                    summaryType = DomDataSources.Common.SummaryType.VAR;
                    break;
                case FunctionType.COUNTD:
                    summaryType = DomDataSources.Common.SummaryType.DistinctCount;
                    break;
                default:
                    break;
            }
            return summaryType;
        }

        /// <summary>
        /// Maps a function type to a filter date format. AbsoluteDate and any function without a
        /// case give AbsoluteDate. Paired with ConvertToFunctionType below, MonthYear becomes
        /// LongMonth and then MonthYear again, and Year becomes YearBasedOnFiscalYear and then Year
        /// again.
        /// </summary>
        public static DomDataSources.FilterInfos.DateTimeFormatForFilter FunctionTypeToFilterDateFormat(this FunctionType type)
        {
            switch (type)
            {
                case FunctionType.AbsoluteDate:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.AbsoluteDate;
                case FunctionType.DAYOFWEEK:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.DayOfWeek;
                case FunctionType.DAY:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.Day;
                case FunctionType.WeekOfMonth:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.WeekOfMonth;
                case FunctionType.WEEKOFYEAR:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.WeekOfYear;
                case FunctionType.WEEK:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.Week;
                case FunctionType.YearBasedOnFiscalYear:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.Year;
                case FunctionType.HOUR:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.Hour;
                case FunctionType.LongMonth:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.MonthYear;
                case FunctionType.ShortMonth:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.MonthsYearsAbbr;
                case FunctionType.QuarterOfFiscalYear:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.Quarter;
                case FunctionType.SECOND:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.Second;
                case FunctionType.HalfYearWithNameTypeAndOrder:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.HalfYearsWithOrdering;
                case FunctionType.WeekOfYearWithNameTypeAndOrder:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.WeekOfYearWithOrdering;
                case FunctionType.YEAR:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.YearsFull;
                default:
                    return DomDataSources.FilterInfos.DateTimeFormatForFilter.AbsoluteDate;
            }
        }

        /// <summary>
        /// Maps a filter date format to a function type. It is the inverse of
        /// FunctionTypeToFilterDateFormat for each listed format, and unknown formats give
        /// AbsoluteDate.
        /// </summary>
        public static FunctionType ConvertToFunctionType(this DomDataSources.FilterInfos.DateTimeFormatForFilter type)
        {
            switch (type)
            {
                case DomDataSources.FilterInfos.DateTimeFormatForFilter.AbsoluteDate:
                    return FunctionType.AbsoluteDate;
                case DomDataSources.FilterInfos.DateTimeFormatForFilter.DayOfWeek:
                    return FunctionType.DAYOFWEEK;
                case DomDataSources.FilterInfos.DateTimeFormatForFilter.Day:
                    return FunctionType.DAY;
                case DomDataSources.FilterInfos.DateTimeFormatForFilter.WeekOfMonth:
                    return FunctionType.WeekOfMonth;
                case DomDataSources.FilterInfos.DateTimeFormatForFilter.WeekOfYear:
                    return FunctionType.WEEKOFYEAR;
                case DomDataSources.FilterInfos.DateTimeFormatForFilter.Week:
                    return FunctionType.WEEK;
                case DomDataSources.FilterInfos.DateTimeFormatForFilter.Year:
                    return FunctionType.YearBasedOnFiscalYear;
                case DomDataSources.FilterInfos.DateTimeFormatForFilter.MonthYear:
                    return FunctionType.LongMonth;
                case DomDataSources.FilterInfos.DateTimeFormatForFilter.Hour:
                    return FunctionType.HOUR;
                case DomDataSources.FilterInfos.DateTimeFormatForFilter.MonthsYearsAbbr:
                    return FunctionType.ShortMonth;
                case DomDataSources.FilterInfos.DateTimeFormatForFilter.Quarter:
                    return FunctionType.QuarterOfFiscalYear;
                case DomDataSources.FilterInfos.DateTimeFormatForFilter.Second:
                    return FunctionType.SECOND;
                case DomDataSources.FilterInfos.DateTimeFormatForFilter.HalfYearsWithOrdering:
                    return FunctionType.HalfYearWithNameTypeAndOrder;
                case DomDataSources.FilterInfos.DateTimeFormatForFilter.WeekOfYearWithOrdering:
                    return FunctionType.WeekOfYearWithNameTypeAndOrder;
                case DomDataSources.FilterInfos.DateTimeFormatForFilter.YearsFull:
                    return FunctionType.YEAR;
                default:
                    return FunctionType.AbsoluteDate;
            }
        }
        /// <summary>
        /// Serializes a Core table into a Base Table; a null table gives null. The caption falls
        /// back to the name when no alias is set, and NodeType is View only for a
        /// DataSourceViewTable. mdataSource and its ConnectionProperties must be set, because the
        /// key and every field read them.
        /// </summary>
        public static Base.Serialization.Table ToMainProductTable(this Core.DataSources.DataSourceTable queryTable, Base.Serialization.DataSource mdataSource)
        {

            if (queryTable != null)
            {

                // TableKey quotes schema and name for the provider; for example, PostgreSql with
                // schema "public" and name "orders" gives "\"public\".\"orders\"".
                // ToDataSourceTable later passes this key and the header to GetSchemaFromKey to
                // recover the schema. Field keys, by contrast, are built from the table Id.
                return new Base.Serialization.Table
                {
                    LocationX = 0,
                    LocationY = 0,
                    Header = queryTable.Name,
                    Caption = String.IsNullOrEmpty(queryTable.Alias) ? queryTable.Name : queryTable.Alias,
                    NodeType = (queryTable is Core.DataSources.DataSourceViewTable) ?
                        Base.Serialization.NodeType.View : Base.Serialization.NodeType.Table,
                    UniqueColumnName = queryTable.Id,
                    TableKey = GenerateKey(queryTable.Schema, queryTable.Name, mdataSource.ConnectionProperties.ConnectionType),
                    Fields = getFieldInfos(queryTable, mdataSource),
                    SchemaName = queryTable.Schema,
                    IsShared = queryTable.IsShared,
                    SourceId = queryTable.SourceId,
                    NestedColumnInfo = getNestedColumnInfos(queryTable, mdataSource)
                };
            }
            return null;
        }

        /// <summary>
        /// Recovers the schema from a table key made by GenerateKey. It splits the key at the
        /// dot-prefixed quoted table name and strips the provider's quote characters from the part
        /// before it. Example: SqlServer key "[dbo].[Orders]" with table "Orders" splits at
        /// ".[Orders]" into "[dbo]", which becomes "dbo". It returns null early only when both
        /// inputs are blank, and providers without a case also give null.
        /// </summary>
        private static string GetSchemaFromKey(string tableName, string key, Base.Data.ConnectionProviderType type)
        {
            if (string.IsNullOrWhiteSpace(tableName) && string.IsNullOrWhiteSpace(key))
                return null;

            switch (type)
            {
                case Base.Data.ConnectionProviderType.SqlServer:
                case Base.Data.ConnectionProviderType.Odbc:
                    return key.Split(new string[] { string.Format(".[{0}]", tableName) }, StringSplitOptions.None)?.First()?.Replace("[", string.Empty)?.Replace("]", string.Empty);
                case Base.Data.ConnectionProviderType.MySQL:
                    return key.Split(new string[] { string.Format(".`{0}`", tableName) }, StringSplitOptions.None)?.First()?.Replace("`", string.Empty)?.Replace("`", string.Empty);
                case Base.Data.ConnectionProviderType.PostgreSql:
                case Base.Data.ConnectionProviderType.Snowflake:
                    return key.Split(new string[] { string.Format(".\"{0}\"", tableName) }, StringSplitOptions.None)?.First()?.Replace("\"", string.Empty);
            }
            return null;
        }
       
        /// <summary>
        /// Rebuilds a Core table from a Base Table, recovering the schema with GetSchemaFromKey for
        /// the connection type. A view node becomes a DataSourceViewTable. For stored-procedure
        /// connections that choice is replaced by a DataSourceProgrammabilityTable, which takes its
        /// parameters from queryParameters, its ProgrammabilityId from the header and the
        /// StoredProcedure type.
        /// </summary>
        public static Core.DataSources.DataSourceTable ToDataSourceTable(this Base.Serialization.Table table, string connectionId, DashboardContainer dashboardContainer, ConnectionSettings connectionSettings, ObservableCollection<QueryParameters> queryParameters)
        {

            var schema = GetSchemaFromKey(table.Header, table.TableKey, connectionSettings.ConnectionType);

            var sourceTable = table.NodeType == Base.Serialization.NodeType.View ? (Core.DataSources.DataSourceTable)new Core.DataSources.DataSourceViewTable() : new Core.DataSources.DataSourceTable();
            if (connectionSettings.ConnectionOption == ConnectionOption.StoredProcedure)
            {
                sourceTable = new Core.DataSources.DataSourceProgrammabilityTable(dashboardContainer);
                (sourceTable as Core.DataSources.DataSourceProgrammabilityTable).Parameters.AddRange(ToDsPgmTableParameters(queryParameters, dashboardContainer));
                (sourceTable as Core.DataSources.DataSourceProgrammabilityTable).ProgrammabilityId = table.Header;
                (sourceTable as Core.DataSources.DataSourceProgrammabilityTable).Type = ProgrammabilityType.StoredProcedure;
            }
            // Id and the other properties are assigned before the fields are converted, because
            // ToDataSourceFields reads the table's Id when it creates each QueryField.
            sourceTable.Id = table.UniqueColumnName;
            sourceTable.ConnectionId = connectionId;
            sourceTable.Name = table.Header;
            sourceTable.Alias = table.Caption;
            sourceTable.Schema = schema;
            sourceTable.IsShared = table.IsShared;
            sourceTable.SourceId = table.SourceId;
            // Nested columns go through the same ToDataSourceFields, but they are stored in
            // NestedColumnInfo rather than added as fields.
            sourceTable.NestedColumnInfo = table.NestedColumnInfo.ToDataSourceFields(dashboardContainer, sourceTable);
            // Expression fields are filtered out before conversion. If Fields is null, the
            // null-conditional chain passes null to AddDataSourceFields.
            sourceTable.AddDataSourceFields(table.Fields?.Where(i => !i.IsExpression)?.ToList()?.ToDataSourceFields(dashboardContainer, sourceTable));
            
            return sourceTable;
        }

        /// <summary>
        /// Turns each query parameter into a programmability parameter keyed by its name. The type
        /// is derived by ToDataType, while the raw type string is kept as ConnectionTypeString.
        /// queryParameters must not be null; an empty collection gives an empty list.
        /// </summary>
        private static List<Core.DataSources.DataSourceProgrammabilityParameter> ToDsPgmTableParameters(ObservableCollection<QueryParameters> queryParameters, DashboardContainer dashboardContainer)
        {
            List<Core.DataSources.DataSourceProgrammabilityParameter> parameter = new List<Core.DataSources.DataSourceProgrammabilityParameter>();
            foreach (QueryParameters param in queryParameters)
            {
                var pm = new Core.DataSources.DataSourceProgrammabilityParameter(dashboardContainer) { Id = param.Name };
                pm.Value.Value = param.Value;
                pm.Type = new DataTypeInfo() { Type = ToDataType(param.DataType), ConnectionTypeString = param.DataType };
                parameter.Add(pm);
            }
            return parameter;
        }
        /// <summary>
        /// Parses type names for procedure parameters, case-insensitively. Unlike
        /// ToSimplifiedDataType, it also accepts tinyint, int, money, smallmoney and real, and maps
        /// binary, image and varbinary to Byte. It treats datetimeoffset as Date, and "timestamp"
        /// and "time" as Time. Unknown names give String, and a null name throws on ToLower.
        /// </summary>
        private static SimplifiedDataType ToDataType(string dataType)
        {
            switch (dataType.ToLower())
            {
                case "bit":
                case "boolean":
                    return SimplifiedDataType.Boolean;
                case "dbdate":
                case "datetime2":
                case "smalldatetime":
                case "datetimelowercase":
                case "date":
                case "date1":
                case "datetime":
                case "datetimeoffset":
                    return SimplifiedDataType.Date;
                case "bigint":
                case "long":
                case "short":
                case "tinyint":
                case "smallint":
                case "numeric":
                case "integer":
                case "int":
                case "int16":
                case "int32":
                case "int64":
                    return SimplifiedDataType.Integer;
                case "double":
                case "decimal":
                case "float":
                case "money":
                case "smallmoney":
                case "real":
                    return SimplifiedDataType.Real;
                case "binary":
                case "image":
                case "varbinary":
                    return SimplifiedDataType.Byte;
                case "timestamp":
                case "time":
                    return SimplifiedDataType.Time;
                default:
                    return SimplifiedDataType.String;
            }
        }

        /// <summary>
        /// Serializes nested columns with the same arguments as getFieldInfos.
        /// table.NestedColumnInfo must not be null.
        /// </summary>
        private static List<Base.Serialization.FieldInfo> getNestedColumnInfos(Core.DataSources.DataSourceTable table, Base.Serialization.DataSource mdataSource)
        {
            List<Base.Serialization.FieldInfo> fields = new List<Base.Serialization.FieldInfo>();
            table.NestedColumnInfo.ForEach(i => fields.Add(i.ToFieldInfo(table.Id, mdataSource.Name, mdataSource.ConnectionProperties.ConnectionType,
                    mdataSource.ConnectionProperties.IsQueryMode, mdataSource.ConnectionProperties.ConnectionOption)));
            return fields;
        }
        /// <summary>
        /// Serializes every field of the table in order via ToFieldInfo. It passes the table Id as
        /// the table part of each key, and the data source's name and connection settings for the
        /// rest.
        /// </summary>
        private static List<Base.Serialization.FieldInfo> getFieldInfos(Core.DataSources.DataSourceTable table, Base.Serialization.DataSource mdataSource)
        {
            List<Base.Serialization.FieldInfo> fields = new List<Base.Serialization.FieldInfo>();
            table.Fields.ForEach(i => fields.Add(i.ToFieldInfo(table.Id, mdataSource.Name, mdataSource.ConnectionProperties.ConnectionType,
                mdataSource.ConnectionProperties.IsQueryMode, mdataSource.ConnectionProperties.ConnectionOption)));
            return fields;
        }         
        /// <summary>
        /// Builds the column key used in query mode. SqlServer and MySQL prefix the column with the
        /// DashboardSelectSubQuery alias; for example, "Amount" gives
        /// "[DashboardSelectSubQuery].[Amount]". PostgreSql and Snowflake give only the quoted
        /// column, "\"Amount\"". Odbc and other providers give null.
        /// </summary>
        public static string GetColumnKeyForQueryMode(Core.DataSources.DataSourceField field, Base.Data.ConnectionProviderType type)
        {

            switch (type)
            {
                case Base.Data.ConnectionProviderType.SqlServer:
                    return $"[DashboardSelectSubQuery].[{field.SourceQueryField.Id}]";
                case Base.Data.ConnectionProviderType.MySQL:
                    return $"`DashboardSelectSubQuery`.`{field.SourceQueryField.Id}`";
                case Base.Data.ConnectionProviderType.PostgreSql:
                case Base.Data.ConnectionProviderType.Snowflake:
                    return $"\"{field.SourceQueryField.Id}\"";
                case Base.Data.ConnectionProviderType.Odbc:
                default:
                    return null;

            }
        }
        /// <summary>
        /// Joins up to two name parts into a quoted, dot-separated key. Blank parts are dropped, so
        /// for SqlServer ("dbo", "Orders") gives "[dbo].[Orders]" and (null, "Orders") gives
        /// "[Orders]". Both parts blank gives null, as does a provider without a case. MySQL uses
        /// backticks, while PostgreSql and Snowflake use double quotes.
        /// </summary>
        public static string GenerateKey(string parentuniqueColumnName, string currentFieldOrTableName, Base.Data.ConnectionProviderType type)
        {
            if (string.IsNullOrWhiteSpace(parentuniqueColumnName) && string.IsNullOrWhiteSpace(currentFieldOrTableName))
                return null;
            switch (type)
            {
                case Base.Data.ConnectionProviderType.SqlServer:
                case Base.Data.ConnectionProviderType.Odbc:
                    return string.Join(".", new List<string> { parentuniqueColumnName, currentFieldOrTableName }.Where(i => !string.IsNullOrWhiteSpace(i)).Select(j => string.Format(CultureInfo.InvariantCulture, "[" + j + "]")).ToList());
                case Base.Data.ConnectionProviderType.MySQL:
                    return string.Join(".", new List<string> { parentuniqueColumnName, currentFieldOrTableName }.Where(i => !string.IsNullOrWhiteSpace(i)).Select(j => string.Format(CultureInfo.InvariantCulture, "`" + j + "`")).ToList());
                case Base.Data.ConnectionProviderType.PostgreSql:
                case Base.Data.ConnectionProviderType.Snowflake:
                    return string.Join(".", new List<string> { parentuniqueColumnName, currentFieldOrTableName }.Where(i => !string.IsNullOrWhiteSpace(i)).Select(j => string.Format(CultureInfo.InvariantCulture, "\"" + j + "\"")).ToList());

            }
            return null;
        }

        public static DomDataSources.Common.AutoRefreshSetting ToDOMautoRefreshSetting(this Core.AutoRefreshConfiguration.AutoRefreshSetting coreSettings)
        {
            return new DomDataSources.Common.AutoRefreshSetting
            {
                enableAutoRefresh = coreSettings.enableAutoRefresh,
                enableClientCaching = coreSettings.enableClientCaching,
                interval = coreSettings.interval,
                isRefreshRowCount = coreSettings.isRefreshRowCount,
                isRefreshWidget = coreSettings.isRefreshWidget,
                widgetCollection = coreSettings.widgetCollection != null ? coreSettings.widgetCollection.ToDOMautoRefreshWidget() : null
            };
        }

        public static List<DomDataSources.Common.AutoRefreshWidget> ToDOMautoRefreshWidget(this List<Core.AutoRefreshConfiguration.AutoRefreshWidget> widgetCollection)
        {
            return widgetCollection.Select(x => new DomDataSources.Common.AutoRefreshWidget()
            {
                widgetID = x.widgetID,
                widgetName = x.widgetName
            }).ToList();
        }

        private static readonly List<string> _aggregation = new List<string> { "SUM", "COUNT", "AVG", "MAX", "MIN", "VAR", "STDEV", "COUNTD", "INDEX", "TOTAL", "RUNNINGAVG", "RUNNINGCOUNT", "RUNNINGSUM", "RUNNINGMAX", "RUNNINGMIN", "RUNNINGSTDEV", "RUNNINGVAR"};

        /// <summary>
        /// Serializes a calculated field. Its Name serves as ColumnName, Key and Caption, and the
        /// field kind is CalculatedMeasure or CalculatedDimension according to the source type.
        /// SourceQueryField.CustomExpression is read without a null check for IsAggregation and
        /// HasFieldName, so it must be set. IsDataTypeChanged is fixed at false.
        /// </summary>
        public static Base.Serialization.FieldInfo ToExpressionFieldInfo(this Core.DataSources.DataSourceExpressionField expressionInfo, Core.DataSources.DataSource dataSource, Base.Data.ConnectionProviderType conType)
        {
            var data = new Base.Serialization.FieldInfo();

            data.UniqueColumnName = expressionInfo.Id;
            data.ColumnName = expressionInfo.Name;
            data.Key = expressionInfo.Name;

            data.ColumnType = expressionInfo.SourceQueryField.Type.Type.IsMeasure() ?
                Base.Data.FieldType.CalculatedMeasure : Base.Data.FieldType.CalculatedDimension;

            data.CustomColumnType = expressionInfo.SourceQueryField.OutpuType.IsMeasure() ?
                      Base.Data.FieldType.Measure : Base.Data.FieldType.Dimension;

            // ActualDataType and DefaultDataType take the ToString text of DesiredType and of the
            // source type, not the names ToMainProductDataType writes; only DataType uses that
            // mapping here.
            data.ActualDataType = expressionInfo.DesiredType.ToString();

            data.DataType = expressionInfo.SourceQueryField.OutpuType.ToMainProductDataType();
            data.DefaultDataType = expressionInfo.SourceQueryField.Type.Type.ToString();
            data.IsCustomSortApplied = expressionInfo.SourceQueryField?.Sorting is Core.Connection.FieldSortOrder ? true : false;
            data.IsDataTypeChanged = false;
            data.IsSelected = expressionInfo.IsVisible;
            data.TreeNodeType = Base.Serialization.NodeType.TableColumn;
            data.Caption = expressionInfo.Name;
            data.IsAggregation = expressionInfo.SourceQueryField.CustomExpression.IsAggregation;
            data.SortDirection = expressionInfo.SourceQueryField.Type.Type.IsMeasure() && expressionInfo.SourceQueryField.Sorting == null ?
                Base.Data.SortDirection.None : (expressionInfo.SourceQueryField.Sorting != null) ? expressionInfo.SourceQueryField.Sorting.GetSortOrder().ToSortDirection() : Base.Data.SortDirection.None;
            data.IsExpression = true;
            // An aggregation reports "Custom". Otherwise a FunctionInfo expression goes through
            // ToSummaryType (for example, AVG gives "Average"), and no expression gives "None". An
            // expression that is not a FunctionInfo leaves SummaryType null.
            data.SummaryType = (expressionInfo.SourceQueryField.Expression != null || data.IsAggregation) ? (data.IsAggregation) ? "Custom" : (expressionInfo.SourceQueryField.Expression?.Expression as FunctionInfo)?.Type.ToSummaryType() : "None";
            // Expression and FormattedExpression both take CustomExpression.FormattedExpression,
            // and UserFunctionType is fixed at None.
            data.Expression = new Base.Serialization.ExpressionColumn()
            {
                ColumnNames = expressionInfo.SourceQueryField.CustomExpression?.FieldName,
                DisplayText = expressionInfo.SourceQueryField.CustomExpression?.DisplayText,
                Expression = expressionInfo.SourceQueryField.CustomExpression?.FormattedExpression,
                FormattedExpression = expressionInfo.SourceQueryField.CustomExpression?.FormattedExpression,
                UserFunctionType = Base.Serialization.UserFunctionType.None,
                HasFieldName = expressionInfo.SourceQueryField.CustomExpression.HasFieldName
            };
            data.DataSourceName = dataSource.Name;
            data.Parent = null;
            return data;

        }

        /// <summary>
        /// Rewrites every "[schema].[tableId].[columnId]" reference in format into
        /// "schema_tableId_columnId", scanning every field of every table. Example:
        /// "SUM([dbo].[t1].[Amount])" becomes "SUM(dbo_t1_Amount)". A null or empty format is
        /// returned unchanged.
        /// </summary>
        public static string GetExpression(string format, Core.DataSources.DataSource dataSource)
        {
            string ExpressionFormat = format;
            foreach (var item in dataSource.Tables)
            {
                foreach (var i in item.Fields)
                {
                    string oldFormat = $"[{item.Schema}].[{item.Id}].[{i.SourceQueryField.Id}]";

                    // The containment test checks the original format, while each replacement is
                    // applied to the accumulated result.
                    if (!string.IsNullOrEmpty(format) && format.Contains(oldFormat))
                    {
                        string newFormat = $"{item.Schema}_{item.Id}_{i.SourceQueryField.Id}";
                        ExpressionFormat = ExpressionFormat.Replace(oldFormat, newFormat);
                    }
                }
            }

            return ExpressionFormat;
        }

        /// <summary>
        /// Runs the same scan as GetExpression, but each reference becomes the SqlServer key from
        /// the five-argument GenerateKey, whatever the data source's own provider is. Example:
        /// "[dbo].[t1].[Amount]" becomes "[dbo_t1].[Amount]".
        /// </summary>
        public static string GetFormattedExpression(string format, Core.DataSources.DataSource dataSource)
        {
            string ExpressionFormat = format;
            foreach (var item in dataSource.Tables)
            {
                foreach (var i in item.Fields)
                {
                    string oldFormat = $"[{item.Schema}].[{item.Id}].[{i.SourceQueryField.Id}]";

                    if (!string.IsNullOrEmpty(format) && format.Contains(oldFormat))
                    {
                        string newFormat = GenerateKey(ConnectionProviderType.SqlServer, OdbcDbmsType.None, item.Id, i.SourceQueryField.Id, item.Schema);
                        ExpressionFormat = ExpressionFormat.Replace(oldFormat, newFormat);
                    }
                }
            }

            return ExpressionFormat;
        }
        /// <summary>
        /// Builds a column key in which schema and table are joined by an underscore into one
        /// quoted name. Example: MariaDB with schema "sales", table "orders" and column "id" gives
        /// "`sales_orders`.`id`". Snowflake, providers without a case and Odbc types without a case
        /// return string.Empty, unlike the three-argument overload, which returns null.
        /// </summary>
        public static string GenerateKey(ConnectionProviderType connectiontype, OdbcDbmsType odbcType, string tableName, string columnName, string schema)
        {
            string key = string.Empty;
            switch (connectiontype)
            {
                case ConnectionProviderType.SqlServer:
                    // Only SqlServer has a column-less form: a null or empty column gives
                    // "[schema].[table]" instead of the underscore-joined key.
                    if (string.IsNullOrEmpty(columnName))
                        key = "[" + schema + "].[" + tableName + "]";
                    else
                        key = "[" + schema + "_" + tableName + "].[" + columnName + "]";
                    break;
                case ConnectionProviderType.PostgreSql:
                    key = "\"" + schema + "_" + tableName + "\".\"" + columnName + "\"";
                    break;
                case ConnectionProviderType.Odbc:
                    // Odbc quoting follows the DBMS type: MsSql and DashMpp use brackets, MySql
                    // and Hive use backticks, and Oracle uses double quotes.
                    switch (odbcType)
                    {
                        case OdbcDbmsType.MsSql:
                            key = "[" + schema + "_" + tableName + "].[" + columnName + "]";
                            break;
                        case OdbcDbmsType.MySql:
                            key = "`" + schema + "_" + tableName + "`.`" + columnName + "`";
                            break;
                        case OdbcDbmsType.Oracle:
                            key = "\"" + schema + "_" + tableName + "\".\"" + columnName + "\"";
                            break;
                        case OdbcDbmsType.DashMpp:
                            key = "[" + schema + "_" + tableName + "].[" + columnName + "]";
                            break;
                        case OdbcDbmsType.Hive:
                            key = "`" + schema + "_" + tableName + "`.`" + columnName + "`";
                            break;
                    }
                    break;
                case ConnectionProviderType.MariaDB:
                    key = "`" + schema + "_" + tableName + "`.`" + columnName + "`";
                    break;
                case ConnectionProviderType.Snowflake:
                    break;
                default:
                    break;
            }

            return key;
        }
    }
}
