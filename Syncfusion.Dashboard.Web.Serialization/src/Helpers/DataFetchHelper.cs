/*
 * Turns serialized widget field settings (sorting, summary type, date format and filter options)
 * into DataSourceField objects taken from a data source, ready for querying. PortFieldInfo is the
 * entry point. It stores the data source in DataSet and starts a fresh resultantFields list. For
 * each field it finds the matching column or expression, sets its sorting, and applies summary and
 * date formatting through ApplySummaryType. It then builds the field's filters with
 * BuildDimenstionFilter, BuildMeasureFilter, BuildRelativeDateFilter and BuildRelativeDateOptions.
 * The condition and Top N parts of BuildDimenstionFilter, and BuildRelativeDateOptions, read
 * DataSet, which only PortFieldInfo sets, so PortFieldInfo must run on the instance before those
 * are called on their own. The ConvertToFunctionType overloads map model enums and condition
 * strings to FunctionType, and they throw DashboardException for values they do not list.
 */
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.JsonRepository;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using FieldInfo = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.FieldInfo;
using SummaryType = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.SummaryType;
using DateTimeFormat = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.DateTimeFormat;
using FilterInfo = Syncfusion.Dashboard.Core.Connection.FilterInfo;
using DataSource = Syncfusion.Dashboard.Core.DataSources.DataSource;
using FieldType = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.FieldType;
using RelativeDateFormat = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos.RelativeDateFormat;

namespace Syncfusion.Dashboard.Web.Serialization.Helpers
{
    /// <summary>
    /// Each PortFieldInfo call replaces DataSet and resultantFields, so one instance carries the
    /// state of only one conversion at a time.
    /// </summary>
    public class DataFetchHelper
    {
        /// <summary>
        /// The dashboard is kept for building every FilterInfo, for each ToValueInfo conversion and
        /// for building KPI columns.
        /// </summary>
        public DataFetchHelper(DashboardContainer dashboard)
        {
            DashboardObject = dashboard;
        }

        /// <summary>
        /// Set at the start of PortFieldInfo. Every later field lookup in the filter builders
        /// searches this data source.
        /// </summary>
        DataSource DataSet { get; set; }

        /// <summary>
        /// The output list of PortFieldInfo. ConvertKPIsAsFields searches it, so a KPI column can
        /// only use fields that come before it in the input list.
        /// </summary>
        List<DataSourceField> resultantFields { get; set; }

        /// <summary>
        /// Passed to FilterInfo constructors, ToValueInfo and BuildKpiColumnField, so all built
        /// filters share this dashboard.
        /// </summary>
        DashboardContainer DashboardObject { get; set; }

        /// <summary>
        /// Copies a relative date filter field by field. Its two string options are upper-cased and
        /// then parsed case-insensitively into FunctionType: for example "Last" becomes "LAST" and
        /// then FunctionType.LAST. Enum.Parse throws if the text names no FunctionType member. The
        /// start and end dates are passed through as they are, unlike BuildRelativeDateFilter,
        /// which reformats them.
        /// </summary>
        public RelativeDateFilterInfo PortDateFilterInfo(RelativeDateFilter filterInfo)
        {
            return new RelativeDateFilterInfo()
            {
                AnchorDate = filterInfo.AnchorDate,
                DateInstance = (FunctionType)Enum.Parse(typeof(FunctionType), filterInfo.DateInstance.ToUpper(), true),
                EndDate = filterInfo.EndDate,
                Range = filterInfo.Range,
                RelativeDateFormat = (FunctionType)Enum.Parse(typeof(FunctionType), filterInfo.RelativeDateFormat.ToUpper(), true),
                StartDate = filterInfo.StartDate,
                UseAnchorDate = filterInfo.UseAnchorDate
            };
        }

        /// <summary>
        /// The result keeps the order of fieldInfos. A field that matches no column or expression,
        /// and is not a convertible KPI column, is left out without any error.
        /// </summary>
        public List<DataSourceField> PortFieldInfo(List<FieldInfo> fieldInfos, DataSource dataSet)
        {
            // Reset per call, so results of an earlier call are not reused or appended to.
            this.DataSet = dataSet;
            resultantFields = new List<DataSourceField>();
            foreach (FieldInfo field in fieldInfos)
            {
                DataSourceField sourceField = null;
                // Tables are searched in order and the first table that yields a match wins, so a
                // field name found in two tables resolves to the earlier one.
                foreach (DataSourceTable table in DataSet.Tables)
                {
                    // Within a table a match by Id is preferred, and a match by Name is used only
                    // when no Id matches. The found field is cloned before it is changed.
                    sourceField = table.Fields?.Where(i => i.Id.Equals(field.Id))?.FirstOrDefault()?.Clone() ?? table.Fields?.Where(i => i.Name.Equals(field.Name))?.FirstOrDefault()?.Clone();
                    if (sourceField == null)
                        sourceField = DataSet.Expressions?.Where(i => i.Id.Equals(field.Id))?.FirstOrDefault()?.Clone() as DataSourceExpressionField;
                    if (sourceField != null) break;
                }
                if (sourceField != null)
                {
                    if (field.CustomSorting != null)
                    {
                        switch (field.CustomSorting.CustomSortType)
                        {
                            case "Alphabetic":
                                // ConvertCustomSortOrder turns any text other than "Ascending" or
                                // "Descending" into QueryOrder.Undefined.
                                sourceField.SourceQueryField.Sorting = new AlphabeticOrder() { Order = ConvertCustomSortOrder(field?.CustomSorting.CustomSortOrder) };
                                break;
                            case "DataSource":
                                sourceField.SourceQueryField.Sorting = new DataSourceOrder();
                                break;
                            case "Field":
                                // The sort-by column is looked up by CustomSorting.FieldId, first
                                // among all source fields and then among the data source's
                                // expressions.
                                DataSourceField orderByFieldInfo = dataSet?.GetAllSourceFields(false)?.Where(i => i.Id.Equals(field.CustomSorting.FieldId))?.FirstOrDefault()?.Clone() ??
                                    ((DataSourceField)dataSet?.Expressions?.Where(i => i.Id.Equals(field.CustomSorting.FieldId))?.FirstOrDefault())?.Clone();
                                sourceField.SourceQueryField.Sorting = new FieldSortOrder()
                                {
                                    Order = ConvertCustomSortOrder(field.CustomSorting.CustomSortOrder),
                                    FieldInfo = new InnerColumnInfo()
                                    {
                                        Name = field.CustomSorting?.FieldName,
                                        Id = field.CustomSorting?.FieldId,
                                        Format = ConvertToFunctionType(field.CustomSorting.SummaryTypeEnum),
                                        SourceQueryField = orderByFieldInfo.SourceQueryField
                                    }
                                };
                                // The sort-by column is wrapped in the chosen summary function, so
                                // ordering follows the aggregated value rather than the raw one. An
                                // aggregating expression is not wrapped again.
                                if (!orderByFieldInfo.SourceQueryField.IsExpressionField ||
                                    (orderByFieldInfo.SourceQueryField.IsExpressionField && !orderByFieldInfo.SourceQueryField.CustomExpression.IsAggregation))
                                {
                                    // The result of BuildAggregateFunction is cast to
                                    // OneArgFunctionInfo and turned into an expression field. It
                                    // replaces the Expression of the query field held by the
                                    // sort's InnerColumnInfo.
                                    var orderFunction = DataSourceFieldExtensions.BuildAggregateFunction(orderByFieldInfo, ConvertToFunctionType(field.CustomSorting.SummaryTypeEnum)).Expression as OneArgFunctionInfo;
                                    (sourceField.SourceQueryField.Sorting as FieldSortOrder).FieldInfo.SourceQueryField.Expression = orderFunction.ToExpressionField();
                                }
                                break;
                            case "Manual":
                                sourceField.SourceQueryField.Sorting = new ManualSortOrder();
                                break;
                            // An unrecognized sort type leaves whatever Sorting the cloned field
                            // already had.
                            default:
                                break;
                        }
                    }
                    else if (field.CustomSorting == null && field.FieldType != FieldType.Measures)
                    {
                        sourceField.SourceQueryField.Sorting = new AlphabeticOrder()
                        {
                            Order = QueryOrder.Asc
                        };
                    }
                    // UniqueColumnName comes from the widget field, which lets ConvertKPIsAsFields
                    // and the condition lookups match fields back to their FieldInfo.
                    sourceField.UniqueColumnName = field.UniqueColumnName;
                }
                if (sourceField != null)
                {
                    // Summary and date formatting are skipped for an aggregating expression, since
                    // wrapping it in another aggregate would nest aggregations.
                    if (!(sourceField.SourceQueryField.IsExpressionField) ||
                        (sourceField.SourceQueryField.IsExpressionField && !sourceField.SourceQueryField.CustomExpression.IsAggregation))
                    { sourceField = ApplySummaryType(sourceField, field); }
                    // When relative date options exist, this block is skipped and the branch below
                    // sets Filter instead, so the two never both assign it.
                    if (field?.FilterInfo?.RelativeDateOptions == null)
                    {
                        if (field?.FilterInfo?.DimensionFilterInfo != null)
                            sourceField.SourceQueryField.Filter = BuildDimenstionFilter(sourceField, field);
                        else if (field?.FilterInfo?.MeasureFilterInfo != null)
                            sourceField.SourceQueryField.Filter = BuildMeasureFilter(sourceField, field.FilterInfo);
                        else
                            sourceField.SourceQueryField.Filter = BuildDimenstionFilter(sourceField, field);
                    }
                    // The relative date filter is stored separately from Filter and is set
                    // whenever one is given, whichever filter branch ran.
                    if (field?.FilterInfo?.RelativeDateFilterInfo != null)
                        sourceField.SourceQueryField.RelativeDateFilter = BuildRelativeDateFilter(sourceField, field.FilterInfo.RelativeDateFilterInfo);
                    if (field?.FilterInfo?.RelativeDateOptions != null)
                    {
                        sourceField.SourceQueryField.Filter = BuildRelativeDateOptions(sourceField, field.FilterInfo);
                    }
                    resultantFields.Add(sourceField);
                }
                else if (field.IsKPIColumn && field.KPIColumnInfo != null)
                {
                    // Reached only when no column or expression matched. A KPI whose actual and
                    // target columns are not usable yields null, and the field is dropped.
                    sourceField = ConvertKPIsAsFields(resultantFields, field, dataSet.Id, fieldInfos);
                    if (sourceField != null)
                    {
                        // Only a measure filter applies to a KPI column. Dimension and relative
                        // date settings are not read here.
                        if (field?.FilterInfo?.MeasureFilterInfo != null)
                            sourceField.SourceQueryField.Filter = BuildMeasureFilter(sourceField, field.FilterInfo);
                        sourceField.UniqueColumnName = field.UniqueColumnName;
                        resultantFields.Add(sourceField);
                    }
                }
            }

            // Distinct is set only when no output field aggregates, so a query with any aggregate
            // leaves every field's Distinct flag untouched.
            if (!(resultantFields.Any(i => i.SourceQueryField.IsAggregate())))
            {
                // All is used for its side effect. The assignment evaluates to true, so All never
                // stops early and every field is marked.
                resultantFields.All(i => i.SourceQueryField.Distinct = true);
            }
            return resultantFields;
        }

        /// <summary>
        /// Builds a KPI expression only when both the KPI's actual column and its target column are
        /// already in resultantFields. Each must be Integer or Real, and the FieldInfo with the
        /// same UniqueColumnName must have a summary other than NONE. For example, actual Sales
        /// (Integer, SUM) and target Budget (Real, AVG) give a field; if Budget has NONE, or comes
        /// later in the input list, the result is null.
        /// </summary>
        DataSourceField ConvertKPIsAsFields(List<DataSourceField> resultantFields, FieldInfo kpiColumn, string datasourceId, List<FieldInfo> fieldInfos)
        {
            DataSourceExpressionField customField = null;
            // First the actual column is checked. A non-numeric column, or one without a summary,
            // fails the test.
            if (resultantFields.Any(i =>
            {
                if (i.UniqueColumnName == kpiColumn.KPIColumnInfo.ActualColumn.UniqueColumnName)
                {
                    if (i.DesiredType == SimplifiedDataType.Integer || i.DesiredType == SimplifiedDataType.Real)
                        return fieldInfos.Where(j => j.UniqueColumnName == i.UniqueColumnName).FirstOrDefault().SummaryTypeEnum != SummaryType.NONE;
                }
                return false;
            }))
            {
                // The target column is checked with the same rule as the actual column.
                if (resultantFields.Any(i =>
                {
                    if (i.UniqueColumnName == kpiColumn.KPIColumnInfo.TargetColumn.UniqueColumnName)
                    {
                        if (i.DesiredType == SimplifiedDataType.Integer || i.DesiredType == SimplifiedDataType.Real)
                            return fieldInfos.Where(j => j.UniqueColumnName == i.UniqueColumnName).FirstOrDefault().SummaryTypeEnum != SummaryType.NONE;
                    }
                    return false;
                }))
                {
                    // The built field is cast to DataSourceExpressionField. The KPI's
                    // UniqueColumnName is written to both the field and its query field so that
                    // each carries the widget's name.
                    customField = (DataSourceExpressionField)kpiColumn.KPIColumnInfo.BuildKpiColumnField(datasourceId, resultantFields, DashboardObject);
                    customField.UniqueColumnName = kpiColumn.UniqueColumnName;
                    customField.SourceQueryField.UniqueColumnName = customField.UniqueColumnName;
                }
            }
            return customField;
        }

        /// <summary>
        /// Returns a new AndOrFilter that holds the measure condition first, followed by any
        /// elements already in the field's filter. Without MeasureFilterInfo it returns the
        /// existing filter unchanged.
        /// </summary>
        AndOrFilter BuildMeasureFilter(DataSourceField sourceField, Model.DataSources.FilterInfos.FilterInfo fieldInfo)
        {
            if (fieldInfo?.MeasureFilterInfo != null)
            {
                var sourceFilter = sourceField.SourceQueryField?.Filter?.GetAllElements();
                var resultantFilter = fieldInfo.MeasureFilterInfo != null ? new AndOrFilter() : null;
                if (fieldInfo.MeasureFilterInfo != null)
                {
                    FilterInfo measureFilter = new FilterInfo(DashboardObject);
                    // The condition text goes through the string overload, which throws on text it
                    // does not list.
                    measureFilter.Operator = ConvertToFunctionType(fieldInfo.MeasureFilterInfo.Conditions);
                    // BETWEEN and NOTBETWEEN take all values joined by commas, for example 10 and
                    // 20 give "10,20". Every other operator uses only the first value.
                    measureFilter.Value = (measureFilter.Operator == FunctionType.BETWEEN || measureFilter.Operator == FunctionType.NOTBETWEEN) ?
                        string.Join(",", fieldInfo.MeasureFilterInfo.Values.Select(i => i.ToString()))
                             .ToValueInfo(DashboardObject) : fieldInfo.MeasureFilterInfo.Values.First().ToString().ToValueInfo(DashboardObject);
                    resultantFilter.Add(measureFilter);
                    measureFilter.FilterType = FunctionType.MEASURE;
                    // Date-typed measures are marked with the DATE category, so the value is read
                    // as a date.
                    if (sourceField.SourceQueryField.DesiredType.IsDate())
                        measureFilter.FilterCatagory = FunctionType.DATE;
                }
                if (sourceFilter != null)
                {
                    sourceFilter?.ToList()?.ForEach(i => resultantFilter.Add(i));
                }
                return resultantFilter;
            }
            return sourceField.SourceQueryField?.Filter;
        }

        /// <summary>
        /// Combines up to three filters in a fixed order: the allow filter (a value list or a date
        /// bound), then the condition filter, then the Top N filter. Any elements already in the
        /// field's filter are appended after them. Without DimensionFilterInfo it returns the
        /// existing filter. With DimensionFilterInfo but no flag set and no existing filter, it
        /// returns null.
        /// </summary>
        public AndOrFilter BuildDimenstionFilter(DataSourceField sourceField, FieldInfo fieldInfo)
        {
            if (fieldInfo.FilterInfo?.DimensionFilterInfo != null)
            {
                var sourceFilter = sourceField.SourceQueryField?.Filter?.GetAllElements();
                AndOrFilter resultantFilter = null;
                if (fieldInfo.FilterInfo.DimensionFilterInfo.IsAllowFilteringApplied)
                {
                    // A date filter here filters by date bounds and does not use the value list of
                    // the branch below.
                    if (fieldInfo.FilterInfo.DimensionFilterInfo.AllowFilterInfo.DateFilterInfo != null)
                    {
                        FilterInfo allowValuesFilter = new FilterInfo(DashboardObject);
                        allowValuesFilter.FilterType = FunctionType.ALLOW;
                        allowValuesFilter.FilterCatagory = FunctionType.DATE;
                        // Include maps to IN and exclude to NOTIN. The StartDate, EndDate and
                        // Range cases below overwrite this operator.
                        allowValuesFilter.Operator = fieldInfo.FilterInfo.DimensionFilterInfo.AllowFilterInfo.IsInclude ? FunctionType.IN : FunctionType.NOTIN;
                        // Format is set from the widget's date format only for date columns. Other
                        // columns keep FilterInfo's own default.
                        allowValuesFilter.Format = sourceField.SourceQueryField.DesiredType.IsDate() ? ConvertToFunctionType(fieldInfo.DateTimeFormat) : allowValuesFilter.Format;
                        // Dates from the widget come as month/day with no leading zeros and a
                        // 12-hour clock, for example a time of 2:07 PM. They are rewritten as
                        // zero-padded year-month-day with a 24-hour clock and seconds, so 2:07 PM
                        // becomes 14:07:00. ParseExact throws FormatException on text in any other
                        // shape.
                        string uIFormat = "M/d/yyyy h:mm tt";
                        string standardFormat = "yyyy-MM-dd HH:mm:ss";
                        switch (fieldInfo.FilterInfo.DimensionFilterInfo.AllowFilterInfo.DateFilterInfo.DateFormatConditionEnum)
                        {
                            // A start date keeps dates on or after it (GreaterThanOrEqual), and an
                            // end date those on or before it (LessThanOrEqual), as the widget
                            // serializer's AtLeast and AtMost. Any other option keeps the
                            // Include/Exclude operator and sets no value.
                            case DateFormatOption.StartDate:
                                allowValuesFilter.Value = DateTime.ParseExact(fieldInfo.FilterInfo.DimensionFilterInfo.AllowFilterInfo.DateFilterInfo.StartDate, uIFormat, CultureInfo.InvariantCulture).ToString(standardFormat, CultureInfo.InvariantCulture).ToValueInfo(DashboardObject);
                                allowValuesFilter.Operator = FunctionType.GREATEROREQUALS;
                                break;
                            case DateFormatOption.EndDate:
                                allowValuesFilter.Value = DateTime.ParseExact(fieldInfo.FilterInfo.DimensionFilterInfo.AllowFilterInfo.DateFilterInfo.EndDate, uIFormat, CultureInfo.InvariantCulture).ToString(standardFormat, CultureInfo.InvariantCulture).ToValueInfo(DashboardObject);
                                allowValuesFilter.Operator = FunctionType.LESSOREQUALS;
                                break;
                            case DateFormatOption.Range:
                                // For a range, both ends are converted and joined start first, so
                                // BETWEEN receives "start,end".
                                allowValuesFilter.Value = string.Join(",", new string[] { fieldInfo.FilterInfo.DimensionFilterInfo.AllowFilterInfo.DateFilterInfo.StartDate, fieldInfo.FilterInfo.DimensionFilterInfo.AllowFilterInfo.DateFilterInfo.EndDate }.Select(d => DateTime.ParseExact(d, uIFormat, CultureInfo.InvariantCulture).ToString(standardFormat, CultureInfo.InvariantCulture))).ToValueInfo(DashboardObject);
                                allowValuesFilter.Operator = FunctionType.BETWEEN;
                                break;
                        }
                        resultantFilter = resultantFilter ?? new AndOrFilter();
                        resultantFilter.Add(allowValuesFilter);
                    }
                    else
                    {
                        FilterInfo allowValuesFilter = new FilterInfo(DashboardObject);
                        allowValuesFilter.Format = sourceField.SourceQueryField.DesiredType.IsDate() ? ConvertToFunctionType(fieldInfo.DateTimeFormat) : allowValuesFilter.Format;
                        allowValuesFilter.Operator = fieldInfo.FilterInfo.DimensionFilterInfo.AllowFilterInfo.IsInclude ? FunctionType.IN : FunctionType.NOTIN;
                        allowValuesFilter.FilterType = FunctionType.ALLOW;
                        if (sourceField.SourceQueryField.DesiredType.IsDate())
                        {
                            allowValuesFilter.FilterCatagory = FunctionType.DATE;
                            // For date columns, each displayed value is turned back into its raw
                            // value using the field's date format before the values are joined.
                            allowValuesFilter.Value = string.Join(",", fieldInfo.FilterInfo.DimensionFilterInfo.AllowFilterInfo.FilterValues.Select(i => FormatValueHelper.GetValueFromFormatedValue(i.ToString(), ConvertToFunctionType(fieldInfo.DateTimeFormat)))).ToValueInfo(DashboardObject);
                        }
                        else
                        {
                            // Values are joined with commas, for example "East" and "West" give
                            // "East,West".
                            allowValuesFilter.Value = string.Join(",", fieldInfo.FilterInfo.DimensionFilterInfo.AllowFilterInfo.FilterValues.Select(i => i.ToString())).ToValueInfo(DashboardObject);
                        }
                        // The "(Blanks)" and "(Null)" entries set HasEmpty and HasNull. They also
                        // stay in the joined value string.
                        allowValuesFilter.HasEmpty = fieldInfo.FilterInfo.DimensionFilterInfo.AllowFilterInfo.FilterValues.Contains("(Blanks)");
                        allowValuesFilter.HasNull = fieldInfo.FilterInfo.DimensionFilterInfo.AllowFilterInfo.FilterValues.Contains("(Null)");
                        resultantFilter = resultantFilter ?? new AndOrFilter();
                        resultantFilter.Add(allowValuesFilter);
                    }
                }

                if (fieldInfo.FilterInfo.DimensionFilterInfo.IsConditionFilteringApplied)
                {
                    // The field is marked as conditioned even if the condition column lookup below
                    // finds nothing.
                    sourceField.SourceQueryField.IsCondition = true;
                    var conditionFilter = new FilterInfo(DashboardObject);
                    conditionFilter.Operator = ConvertToFunctionType(fieldInfo.FilterInfo.DimensionFilterInfo.ConditionFilterInfo.ConditionSummaryTypeEnum);
                    // BETWEEN and NOTBETWEEN join all values with commas. Other operators take
                    // only the first value.
                    conditionFilter.Value = (conditionFilter.Operator == FunctionType.BETWEEN || conditionFilter.Operator == FunctionType.NOTBETWEEN) ?
                        string.Join(",", fieldInfo.FilterInfo.DimensionFilterInfo.ConditionFilterInfo.Values.Select(i => i.ToString()))
                        .ToValueInfo(DashboardObject) : fieldInfo.FilterInfo.DimensionFilterInfo.ConditionFilterInfo.Values.First()
                        .ToValueInfo(DashboardObject);
                    DataSourceField conditionField = null;

                    // The condition column is looked up by its Id, first among source fields and
                    // then among expressions. If neither has it, no condition filter is added.
                    conditionField = DataSet.GetAllSourceFields(false).Where(i => i.Id.Equals(fieldInfo.FilterInfo.DimensionFilterInfo.ConditionFilterInfo.ColumnId)).FirstOrDefault()?.Clone();

                    if (conditionField.IsNull())
                    {
                        conditionField = DataSet.Expressions.Where(i => i.Id.Equals(fieldInfo.FilterInfo.DimensionFilterInfo.ConditionFilterInfo?.ColumnId)).FirstOrDefault()?.Clone();
                    }
                    if (conditionField != null)
                    {
                        if (!conditionField.SourceQueryField.IsExpressionField ||
                        (conditionField.SourceQueryField.IsExpressionField && !conditionField.SourceQueryField.CustomExpression.IsAggregation))
                        {
                            // The condition column is wrapped in the condition's summary function,
                            // unless it is already an aggregating expression.
                            var conditionFunction = DataSourceFieldExtensions.BuildAggregateFunction(conditionField, ConvertToFunctionType(fieldInfo.FilterInfo.DimensionFilterInfo.ConditionFilterInfo.SummaryTypeEnum)).Expression as OneArgFunctionInfo;
                            conditionField.SourceQueryField.Expression = conditionFunction.ToExpressionField();
                        }
                        // The condition column gets its own filter holding only this condition,
                        // and it is hidden so it does not show up as an output column.
                        conditionField.SourceQueryField.Filter = new AndOrFilter();
                        conditionField.SourceQueryField.Filter.Add(conditionFilter);
                        conditionField.IsVisible = false;
                        if (!conditionField.SourceQueryField.IsExpressionField ||
                        (conditionField.SourceQueryField.IsExpressionField && !conditionField.SourceQueryField.CustomExpression.IsAggregation))
                        {
                            // A FieldInfo that carries only the condition's summary type is passed
                            // to ApplySummaryType.
                            FieldInfo conditionFieldInfo = new FieldInfo()
                            {
                                SummaryTypeEnum = fieldInfo.FilterInfo.DimensionFilterInfo.ConditionFilterInfo.SummaryTypeEnum
                            };
                            conditionField = ApplySummaryType(conditionField, conditionFieldInfo);
                        }
                        conditionFilter.FilterType = FunctionType.CONDITION;
                        // ColumnInfo ties the filter to the condition column, including its query
                        // field, which now holds the aggregate expression and the filter.
                        conditionFilter.ColumnInfo = new InnerColumnInfo() { Id = conditionField.Id, TableIdentifier = conditionField.TableIdentifier, Name = conditionField.Name, SourceQueryField = conditionField.SourceQueryField };
                        if (conditionField.SourceQueryField.DesiredType.IsDate())
                            conditionFilter.FilterCatagory = FunctionType.DATE;
                        resultantFilter = resultantFilter ?? new AndOrFilter();
                        resultantFilter.Add(conditionFilter);
                    }
                }

                if (fieldInfo.FilterInfo.DimensionFilterInfo.IsTopNFilteringApplied)
                {
                    // The field is marked as ranked even if the ranking column lookup below finds
                    // nothing.
                    sourceField.SourceQueryField.IsTop = true;
                    var topNFilter = new FilterInfo(DashboardObject);
                    topNFilter.FilterType = FunctionType.TOP;

                    DataSourceField topNField = null;

                    topNField = DataSet.GetAllSourceFields(false).Where(i => i.Id.Equals(fieldInfo.FilterInfo.DimensionFilterInfo.TopNFilterInfo?.ColumnId)).FirstOrDefault()?.Clone();

                    if (topNField.IsNull())
                    {
                        topNField = DataSet.Expressions.Where(i => i.Id.Equals(fieldInfo.FilterInfo.DimensionFilterInfo.TopNFilterInfo?.ColumnId)).FirstOrDefault()?.Clone();
                    }
                    if (topNField != null)
                    {
                        if (!topNField.SourceQueryField.IsExpressionField ||
                        (topNField.SourceQueryField.IsExpressionField && !topNField.SourceQueryField.CustomExpression.IsAggregation))
                        {
                            // A date column ranked by date and time uses the chosen date-format
                            // function. Any other column is ranked by its summary aggregate.
                            var topNFunctionInfo = topNField.DesiredType.IsDate() && fieldInfo.FilterInfo.DimensionFilterInfo.TopNFilterInfo.IsBasedOnDateAndTimeField ?
                                (DataSourceFieldExtensions.BuildDateFormatFunction(topNField, fieldInfo.FilterInfo.DimensionFilterInfo.TopNFilterInfo.DateFormatEnum.ConvertToFunctionType()).Expression as OneArgFunctionInfo) :
                                (DataSourceFieldExtensions.BuildAggregateFunction(topNField, ConvertToFunctionType(fieldInfo.FilterInfo.DimensionFilterInfo.TopNFilterInfo.SummaryTypeEnum)).Expression as OneArgFunctionInfo);
                            topNField.SourceQueryField.Expression = topNFunctionInfo.ToExpressionField();
                        }
                        // Top mode orders descending and any other mode orders ascending. For
                        // example, Top with 5 records gives Rank 5 with Desc order, which keeps
                        // the five largest values.
                        topNFilter.Rank = fieldInfo.FilterInfo.DimensionFilterInfo.TopNFilterInfo.NoOfRecords;
                        topNFilter.Order = fieldInfo.FilterInfo.DimensionFilterInfo.TopNFilterInfo.ModeEnum == FilterRange.Top ? QueryOrder.Desc : QueryOrder.Asc;
                        topNFilter.IsHierarchicalFilter = fieldInfo.FilterInfo.DimensionFilterInfo.TopNFilterInfo.IsHierarchicalFilter;
                        topNFilter.ColumnInfo = new InnerColumnInfo()
                        {
                            IsFormat = fieldInfo.FilterInfo.DimensionFilterInfo.TopNFilterInfo.IsBasedOnDateAndTimeField,
                            Format = fieldInfo.FilterInfo.DimensionFilterInfo.TopNFilterInfo.DateFormatEnum.ConvertToFunctionType(),
                            Id = topNField.Id,
                            TableIdentifier = topNField.TableIdentifier,
                            Name = topNField.Name,
                            SourceQueryField = topNField.SourceQueryField
                        };
                        resultantFilter = resultantFilter ?? new AndOrFilter();
                        resultantFilter.Add(topNFilter);
                    }
                }
                // Existing filter elements are appended after the new allow, condition and Top N
                // filters.
                if (sourceFilter != null)
                {
                    sourceFilter?.ToList()?.ForEach(i => resultantFilter.Add(i));
                }
                return resultantFilter;
            }
            return sourceField.SourceQueryField.Filter;
        }

        /// <summary>
        /// Builds one RELATIVEDATE filter for each option and returns null when there are no
        /// options. It writes the computed start and end dates back into each option's Filter, so
        /// it changes the caller's model.
        /// </summary>
        public AndOrFilter BuildRelativeDateOptions(DataSourceField sourceField, Model.DataSources.FilterInfos.FilterInfo filterInfo)
        {
            if (filterInfo.RelativeDateOptions != null)
            {
                AndOrFilter resultantFilter = filterInfo.RelativeDateOptions != null ? new AndOrFilter() : null;
                foreach (var dateOption in filterInfo.RelativeDateOptions.ToList())
                {
                    // The field's current filter elements are read again on each pass and added
                    // after that pass's relative filter.
                    var sourceFilter = sourceField.SourceQueryField?.Filter?.GetAllElements();
                    var portedDateRange = PortDateFilterInfo(dateOption.Filter);
                    // DataSet turns the relative option into concrete start and end dates. This
                    // needs DataSet to be set first by PortFieldInfo.
                    var daterange = DataSet.getRelativeDateRange(portedDateRange);
                    dateOption.Filter.StartDate = daterange.StartDate;
                    dateOption.Filter.EndDate = daterange.EndDate;
                    FilterInfo relativeFilter = new FilterInfo(DashboardObject);
                    relativeFilter.Operator = FunctionType.RELATIVEDATE;
                    // The filter value is the computed range, joined as "start,end".
                    relativeFilter.Value = string.Join(",", new string[] { dateOption.Filter.StartDate, dateOption.Filter.EndDate }).ToValueInfo(DashboardObject);
                    resultantFilter.Add(relativeFilter);
                    relativeFilter.FilterCatagory = FunctionType.DATE;
                    relativeFilter.DateInstance = portedDateRange.DateInstance;
                    // portedDateRange was copied before the option's dates were overwritten, so
                    // these properties keep the option's original start and end, while Value holds
                    // the computed range.
                    relativeFilter.StartDate = portedDateRange.StartDate;
                    relativeFilter.EndDate = portedDateRange.EndDate;
                    relativeFilter.Range = portedDateRange.Range;
                    relativeFilter.FilterType = portedDateRange.FilterType;
                    relativeFilter.IsSelected = false;


                    if (sourceFilter != null)
                    {
                        sourceFilter?.ToList()?.ForEach(i => resultantFilter.Add(i));
                    }
                }
                return resultantFilter;
            }
            return null;
        }

        /// <summary>
        /// Rewrites the anchor, start and end dates from the widget's M/d/yyyy h:mm tt text into
        /// JsonCustomDateHelper's standard format, and maps the format and instance enums.
        /// ParseExact throws on text in any other shape. With a null filter it returns the field's
        /// existing relative date filter.
        /// </summary>
        RelativeDateFilterInfo BuildRelativeDateFilter(DataSourceField sourceField, RelativeDateFilter dateFilter)
        {
            if (dateFilter != null)
            {
                var resultantDateFilter = dateFilter != null ? new RelativeDateFilterInfo() : null;
                string uIFormat = "M/d/yyyy h:mm tt";
                if (dateFilter != null)
                {
                    resultantDateFilter.FilterType = FunctionType.RELATIVEDATE;
                    resultantDateFilter.AnchorDate = DateTime.ParseExact(dateFilter.AnchorDate, uIFormat, CultureInfo.InvariantCulture).ToString(JsonCustomDateHelper.GetStandardDateTimeFormat(), CultureInfo.InvariantCulture);
                    resultantDateFilter.StartDate = DateTime.ParseExact(dateFilter.StartDate, uIFormat, CultureInfo.InvariantCulture).ToString(JsonCustomDateHelper.GetStandardDateTimeFormat(), CultureInfo.InvariantCulture);
                    resultantDateFilter.EndDate = DateTime.ParseExact(dateFilter.EndDate, uIFormat, CultureInfo.InvariantCulture).ToString(JsonCustomDateHelper.GetStandardDateTimeFormat(), CultureInfo.InvariantCulture);
                    resultantDateFilter.Range = dateFilter.Range;
                    resultantDateFilter.RelativeDateFormat = ConvertToFunctionType(dateFilter.RelativeDateFormatEnum);
                    resultantDateFilter.DateInstance = ConvertToFunctionType(dateFilter.DateInstanceEnum);
                    resultantDateFilter.UseAnchorDate = dateFilter.UseAnchorDate;
                }
                return resultantDateFilter;
            }
            return sourceField.SourceQueryField?.RelativeDateFilter;
        }

        /// <summary>
        /// Applies the summary function when one is set, then the date format. When both apply, the
        /// date-format expression is assigned last and is the one left in Expression. The date step
        /// checks for exactly SimplifiedDataType.Date, unlike the IsDate() checks elsewhere.
        /// </summary>
        public DataSourceField ApplySummaryType(DataSourceField sourceField, FieldInfo fieldInfo)
        {
            if (fieldInfo.SummaryTypeEnum != SummaryType.NONE)
            {
                // The aggregate comes back as an expression whose function is cast to
                // OneArgFunctionInfo before being stored as the field's expression.
                var function = DataSourceFieldExtensions.BuildAggregateFunction(sourceField, ConvertToFunctionType(fieldInfo.SummaryTypeEnum)).Expression as OneArgFunctionInfo;
                sourceField.SourceQueryField.Expression = function.ToExpressionField();
            }
            if (sourceField.SourceQueryField.DesiredType == SimplifiedDataType.Date && fieldInfo.DateTimeFormat != DateTimeFormat.None)
            {
                sourceField.SourceQueryField.Expression = DataSourceFieldExtensions.BuildDateFormatFunction(sourceField, ConvertToFunctionType(fieldInfo.DateTimeFormat));
            }
            return sourceField;
        }

        /// <summary>
        /// Maps the base data summary enum. Count and CountNonBlank both map to COUNT. Any value
        /// not listed throws DashboardException with SourceFieldConversionError.
        /// </summary>
        FunctionType ConvertToFunctionType(Base.Data.SummaryType type)
        {
            switch (type)
            {
                case Base.Data.SummaryType.Average: return FunctionType.AVG;
                case Base.Data.SummaryType.Count: return FunctionType.COUNT;
                case Base.Data.SummaryType.CountNonBlank: return FunctionType.COUNT;
                case Base.Data.SummaryType.DistinctCount: return FunctionType.COUNTD;
                case Base.Data.SummaryType.Maximum: return FunctionType.MAX;
                case Base.Data.SummaryType.Minimum: return FunctionType.MIN;
                case Base.Data.SummaryType.Variance: return FunctionType.VAR;
                case Base.Data.SummaryType.StandardDeviation: return FunctionType.STDEV;
                case Base.Data.SummaryType.None: return FunctionType.NONE;
                default: throw new DashboardException(DashboardErrorCode.SourceFieldConversionError, new StackFrame(true).ToCustomDashboardExpectionTrace(type.ToString()), true, null, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Maps the numeric filter options one to one onto comparison and range functions. Any
        /// other option throws.
        /// </summary>
        FunctionType ConvertToFunctionType(NumberFilterOption type)
        {
            switch (type)
            {
                case NumberFilterOption.Equals: return FunctionType.ISEQUAL;
                case NumberFilterOption.GreaterThan: return FunctionType.GREATERTHAN;
                case NumberFilterOption.GreaterThanOrEquals: return FunctionType.GREATEROREQUALS;
                case NumberFilterOption.LessThanOrEquals: return FunctionType.LESSOREQUALS;
                case NumberFilterOption.IsBetween: return FunctionType.BETWEEN;
                case NumberFilterOption.IsNotBetween: return FunctionType.NOTBETWEEN;
                case NumberFilterOption.LessThan: return FunctionType.LESSTHAN;
                case NumberFilterOption.NotEquals: return FunctionType.NOTEQUALS;
                default: throw new DashboardException(DashboardErrorCode.SourceFieldConversionError, new StackFrame(true).ToCustomDashboardExpectionTrace(type.ToString()), true, null, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Maps the widget model's summary enum. COUNT and CountNonBlank both give COUNT, and Text
        /// maps to FunctionType.Text. Any other value throws.
        /// </summary>
        FunctionType ConvertToFunctionType(SummaryType type)
        {
            switch (type)
            {
                case SummaryType.AVG: return FunctionType.AVG;
                case SummaryType.COUNT: return FunctionType.COUNT;
                case SummaryType.CountNonBlank: return FunctionType.COUNT;
                case SummaryType.DistinctCount: return FunctionType.COUNTD;
                case SummaryType.MAX: return FunctionType.MAX;
                case SummaryType.MIN: return FunctionType.MIN;
                case SummaryType.STDEV: return FunctionType.STDEV;
                case SummaryType.SUM: return FunctionType.SUM;
                case SummaryType.VAR: return FunctionType.VAR;
                case SummaryType.NONE: return FunctionType.NONE;
                case SummaryType.Text: return FunctionType.Text;
                default: throw new DashboardException(DashboardErrorCode.SourceFieldConversionError, new StackFrame(true).ToCustomDashboardExpectionTrace(type.ToString()), true, null, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Day and DayOfMonth both map to DAY. Hour maps to Hour12 and HourWithAMPM to HOUR,
        /// exactly as written here. Any other value, including None, throws, so callers check for
        /// None first.
        /// </summary>
        FunctionType ConvertToFunctionType(DateTimeFormat type)
        {
            switch (type)
            {
                case DateTimeFormat.Day: return FunctionType.DAY;
                case DateTimeFormat.Month: return FunctionType.MONTH;
                case DateTimeFormat.MonthYear: return FunctionType.MONTHYEAR;
                case DateTimeFormat.Year: return FunctionType.YEAR;
                case DateTimeFormat.DayOfMonth: return FunctionType.DAY;
                case DateTimeFormat.DayOfWeek: return FunctionType.DAYOFWEEK;
                case DateTimeFormat.DayOfYear: return FunctionType.DAYOFYEAR;
                case DateTimeFormat.Quarter: return FunctionType.QUARTER;
                case DateTimeFormat.WeekOfYear: return FunctionType.WEEK;
                case DateTimeFormat.Hour: return FunctionType.Hour12;
                case DateTimeFormat.HourWithAMPM: return FunctionType.HOUR;
                case DateTimeFormat.Minute: return FunctionType.MINUTE;
                case DateTimeFormat.Second: return FunctionType.SECOND;
                case DateTimeFormat.QuarterYear: return FunctionType.QUARTERYEAR;
                case DateTimeFormat.MYStandard: return FunctionType.MYStandard;
                case DateTimeFormat.MMMyy: return FunctionType.MMMyy;
                case DateTimeFormat.YearMonth: return FunctionType.Yearmonth;
                case DateTimeFormat.YearQuater: return FunctionType.Yearquarter;
                case DateTimeFormat.YearWeek: return FunctionType.Yearweek;
                default: throw new DashboardException(DashboardErrorCode.SourceFieldConversionError, new StackFrame(true).ToCustomDashboardExpectionTrace(type.ToString()), true, null, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Week maps to WEEKOFYEAR, whereas the date-time overload maps WeekOfYear to WEEK.
        /// </summary>
        FunctionType ConvertToFunctionType(RelativeDateFormat type)
        {
            switch (type)
            {
                case RelativeDateFormat.Day: return FunctionType.DAY;
                case RelativeDateFormat.Month: return FunctionType.MONTH;
                case RelativeDateFormat.Year: return FunctionType.YEAR;
                case RelativeDateFormat.Quarter: return FunctionType.QUARTER;
                case RelativeDateFormat.Week: return FunctionType.WEEKOFYEAR;
                default: throw new DashboardException(DashboardErrorCode.SourceFieldConversionError, new StackFrame(true).ToCustomDashboardExpectionTrace(type.ToString()), true, null, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Maps each relative date instance to its function. Any value not listed throws.
        /// </summary>
        FunctionType ConvertToFunctionType(DateInstance type)
        {
            switch (type)
            {
                case DateInstance.Current: return FunctionType.CURRENT;
                case DateInstance.Last: return FunctionType.LAST;
                case DateInstance.LastEnded: return FunctionType.LastEndedDate;
                case DateInstance.LastStarted: return FunctionType.LastStartedDate;
                case DateInstance.Next: return FunctionType.NEXT;
                case DateInstance.NextEnded: return FunctionType.NextEndedDate;
                case DateInstance.NextStarted: return FunctionType.NextStartedDate;
                case DateInstance.Previous: return FunctionType.PREVIOUS;
                default: throw new DashboardException(DashboardErrorCode.SourceFieldConversionError, new StackFrame(true).ToCustomDashboardExpectionTrace(type.ToString()), true, null, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Matches the condition text exactly and case-sensitively, accepting both spaced and
        /// unspaced spellings, for example "Greater Than" or "GreaterThan". "Not Contains" maps to
        /// NOTIN. Any other text throws.
        /// </summary>
        FunctionType ConvertToFunctionType(string type)
        {
            switch (type)
            {
                case "Equals": return FunctionType.ISEQUAL;
                case "Starts With": case "StartsWith": return FunctionType.STARTSWITH;
                case "Ends With": case "EndsWith": return FunctionType.ENDSWITH;
                case "Contains": return FunctionType.CONTAINS;
                case "Not Contains": case "NotContains": return FunctionType.NOTIN;
                case "Does Not Equal": case "DoesNotEqual": return FunctionType.NOTEQUALS;
                case "Greater Than": case "GreaterThan": return FunctionType.GREATERTHAN;
                case "Greater Than Or Equal To": case "GreaterThanOrEqualTo": return FunctionType.GREATEROREQUALS;
                case "Less Than": case "LessThan": return FunctionType.LESSTHAN;
                case "Less Than or Equal To": case "LessThanorEqualTo": return FunctionType.LESSOREQUALS;
                case "Between": return FunctionType.BETWEEN;
                case "Not Between": case "NotBetween": return FunctionType.NOTBETWEEN;
                default: throw new DashboardException(DashboardErrorCode.SourceFieldConversionError, new StackFrame(true).ToCustomDashboardExpectionTrace(type.ToString()), true, null, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Unlike the overloads above, unknown or null text does not throw and gives
        /// QueryOrder.Undefined.
        /// </summary>
        QueryOrder ConvertCustomSortOrder(string sortOrder)
        {
            switch (sortOrder)
            {
                case "Ascending": return QueryOrder.Asc;
                case "Descending": return QueryOrder.Desc;
                default: return QueryOrder.Undefined;
            }
        }
    }
}
