/*
 * Turns a list of initial filter descriptions into filter conditions attached to the matching
 * fields of a data source, and returns hidden cloned fields that carry any TopN ranking.
 * GenerateInitialFilterInfo first clears every field's filter. It then finds each description's
 * field by name, gives that field an AndOrFilter group, and adds FilterInfo conditions according
 * to whether the description is a measure, dimension, date or boolean filter. Condition and format
 * names arrive as strings and are mapped to FunctionType values by
 * ConvertToFunctionType_InitialFilter. The DashboardContainer given to the constructor is handed
 * to every FilterInfo and value the helper builds, so it must be set before
 * GenerateInitialFilterInfo runs.
 */
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Web.Serialization.Helpers;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;
using FilterInfo = Syncfusion.Dashboard.Core.Connection.FilterInfo;

namespace Syncfusion.Dashboard.Service.Base.Implementation.Helpers
{
    /// <summary>
    /// This Initial Filter Helper is used to convert the Initial Filter objects to DOM objects
    /// </summary>
    public class InitialFilterHelper
    {
        /// <summary>
        /// Gets DashboardObject
        /// </summary>
        public DashboardContainer DashboardObject { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InitialFilterHelper"/> class
        /// Initializes new instance for initialfilter
        /// </summary>
        /// <param name="dashboardObject">Dashboard Container object is assigned. This is mainly used for Value class.</param>
        public InitialFilterHelper(DashboardContainer dashboardObject)
        {
            // Stored as given with no null check; the same container is passed to each FilterInfo
            // constructor and each ToValueInfo call in GenerateInitialFilterInfo.
            this.DashboardObject = dashboardObject;
        }

        /// <summary>
        /// The Method convert's InitialFilter to DOM objects
        /// </summary>
        /// <param name="modelInfoForAllTypes">Initial filter is passed</param>
        /// <param name="requiredDataset">dataset object is passed</param>
        /// <returns>Dsoatasource fields topNDsFields is returned as a list</returns>
        public List<DataSourceField> GenerateInitialFilterInfo(List<InitialFilterSchemaInfo> modelInfoForAllTypes, DataSource requiredDataset)
        {
            // Collects the cloned fields that carry TopN ranking; these clones are returned to the
            // caller and never added to a table, and the list stays empty when no description asks
            // for TopN.
            var topNDSFields = new List<DataSourceField>();
            // Runs before any new condition is built, so each call starts from fields with no
            // filter; a null dataset or null table list skips the clearing.
            requiredDataset?.Tables?.ForEach(table =>
            {
                table.Fields.ForEach(field =>
                {
                    // Remove the already existing filters in the dataset, only if already some filters are passed as initial filter
                    // E.g. when refresh operation is triggred from the designer for already filtered columns, filters should not be duplicated. 
                    // Since initial filter wouldn't be passed for refresh, this will not effect the behavior when open the dashboard again.
                    field.SourceQueryField.Filter = null;
                });
            });
            // A null or empty description list returns the empty TopN list right after the
            // clearing, so such a call simply strips every field filter.
            if (modelInfoForAllTypes != null && modelInfoForAllTypes.Count > 0)
                {
                modelInfoForAllTypes.ForEach(modelInfo =>
                    {
                        // Null entries are skipped, but they still count in the list positions
                        // that IndexOf reports for later entries.
                        if (modelInfo != null)
                        {
                        DataSourceField requiredFieldInfo = null;
                        // Every table is scanned and the last match is kept, so a later table
                        // with no match does not reset the result.
                        requiredDataset?.Tables.ForEach(table =>
                        {
                            // The name comparison uses string.Equals and is case-sensitive; e.g.
                            // with tables A and B both holding a field named Sales, the field from
                            // B is the one used.
                            requiredFieldInfo = table.Fields?.Where(j => j.Name.Equals(modelInfo?.Name)).FirstOrDefault() ?? requiredFieldInfo;
                        });
                        // A description whose name matches no field in any table is ignored
                        // without error.
                        if (requiredFieldInfo != null)
                        {
                            // Because all filters were cleared above, an existing group is found
                            // only when an earlier description in the same list targeted this
                            // field, and the new conditions join that group. IndexOrder records
                            // the list position of the description that created the group; IndexOf
                            // returns the first position of an equal entry.
                            var filterInfo = requiredFieldInfo.SourceQueryField.Filter ?? new AndOrFilter { IndexOrder = modelInfoForAllTypes.IndexOf(modelInfo) };
                            // The group is attached before the type is examined, so an unhandled
                            // type or a missing type-specific section still leaves an empty group
                            // on the field.
                            requiredFieldInfo.SourceQueryField.Filter = filterInfo;
                            // Each case reads only the schema section matching the type; the other
                            // sections of the description are ignored.
                            switch (modelInfo.Type)
                                {
                                ////Measure//
                                case InitialFilterType.Measure:
                                    if (modelInfo.MeasureFilterSchemaInfo != null)
                                        {
                                        var info = new FilterInfo(this.DashboardObject);
                                        // With IsIncludeNull set, FilterValues are not read; the
                                        // condition only chooses between a null test and a
                                        // not-null test.
                                        if (modelInfo.MeasureFilterSchemaInfo.IsIncludeNull)
                                            {
                                            // Only the condition Equals yields ISNULL; any other
                                            // condition, such as GreaterThan, yields ISNOTNULL.
                                            info.Operator = (modelInfo.MeasureFilterSchemaInfo.MeasureFilterCondition == MeasureFilterCondition.Equals.ToString()) ? FunctionType.ISNULL : FunctionType.ISNOTNULL;
                                            // A string-typed local lets the ToValueInfo extension
                                            // be called on null; the value carries no data for the
                                            // null tests.
                                            string value = null;
                                            info.Value = value.ToValueInfo(this.DashboardObject);
                                        }
                                        else
                                        {
                                            // The condition string goes through
                                            // ConvertToFunctionType_InitialFilter, so a name it
                                            // does not list falls back to ISEQUAL.
                                            info.Operator = this.ConvertToFunctionType_InitialFilter(modelInfo.MeasureFilterSchemaInfo.MeasureFilterCondition.ToString());
                                            // Between and NotBetween take two bounds joined by a
                                            // comma, e.g. FilterValues 10 and 20 give "10,20" with
                                            // operator BETWEEN. Every other condition uses only
                                            // the first value and ignores the rest, so
                                            // FilterValues needs two entries for the range
                                            // conditions and at least one otherwise.
                                            var valueToDisplay = (modelInfo.MeasureFilterSchemaInfo.MeasureFilterCondition == MeasureFilterCondition.Between.ToString() || modelInfo.MeasureFilterSchemaInfo.MeasureFilterCondition == MeasureFilterCondition.NotBetween.ToString()) ? modelInfo.MeasureFilterSchemaInfo.FilterValues[0] + "," + modelInfo.MeasureFilterSchemaInfo.FilterValues[1] : modelInfo.MeasureFilterSchemaInfo.FilterValues[0];
                                            info.Value = valueToDisplay.ToValueInfo(this.DashboardObject);
                                        }
                                        // Added to the field's group, which may already hold
                                        // conditions from an earlier description for the same
                                        // field.
                                        requiredFieldInfo.SourceQueryField.Filter.Add(info);
                                        }

                                    break;

                                ////Dimension  ////Text////Numeric
                                ////Numeric and date field cannot be included/excluded//
                                case InitialFilterType.Dimension:
                                    if (modelInfo.DimensionFilterSchemaInfo != null)
                                        {
                                        // Equals becomes a list membership test, IN when IsInclude
                                        // is true and NOTIN when it is false; e.g. Equals with
                                        // IsInclude false and values East and West excludes both.
                                        // Any other condition is mapped by
                                        // ConvertToFunctionType_InitialFilter, and IsInclude is
                                        // not consulted.
                                        var info = new FilterInfo(this.DashboardObject) { Operator = (modelInfo.DimensionFilterSchemaInfo.DimensionFilterCondition == DimensionFilterCondition.Equals.ToString()) ? modelInfo.DimensionFilterSchemaInfo.IsInclude ? FunctionType.IN : FunctionType.NOTIN : this.ConvertToFunctionType_InitialFilter(modelInfo.DimensionFilterSchemaInfo.DimensionFilterCondition.ToString()) };
                                        // All values are turned to strings and joined with commas
                                        // into a single value, e.g. East and West give
                                        // "East,West".
                                        info.Value = string.Join(",", modelInfo.DimensionFilterSchemaInfo.FilterValues.Select(j => j.ToString())).ToValueInfo(this.DashboardObject);
                                        requiredFieldInfo.SourceQueryField.Filter.Add(info);

                                        // TopN ranks on the column named in
                                        // TopNFilterConditionInfo, which may differ from the
                                        // filtered field, and it is looked up only in the first
                                        // table, unlike the field search above, which scans every
                                        // table.
                                        if (modelInfo.DimensionFilterSchemaInfo.IsTopNApplied)
                                        {
                                            // The ranking settings below are written to the value
                                            // returned by Clone, not to the field found in the
                                            // table.
                                            var topNFilter = requiredDataset?.Tables?.FirstOrDefault()?.Fields?.Where(j => j.Name.Equals(modelInfo.DimensionFilterSchemaInfo.TopNFilterConditionInfo?.ColumnName)).FirstOrDefault()?.Clone();
                                            // When the ranking column is not found, the TopN
                                            // request is dropped silently while the dimension
                                            // condition added above stays.
                                            if (topNFilter != null)
                                            {
                                                // A date column with IsFormatAppliedForDateField
                                                // ranks on its formatted value built from
                                                // DateAndTimeFormatEnum; any other column ranks on
                                                // the aggregate named by SummaryTypeEnum.
                                                var topNExpression = topNFilter.Type.Type.IsDate() && modelInfo.DimensionFilterSchemaInfo.TopNFilterConditionInfo.IsFormatAppliedForDateField ? topNFilter.BuildDateFormatFunction(modelInfo.DimensionFilterSchemaInfo.TopNFilterConditionInfo.DateAndTimeFormatEnum.ConvertToFunctionType()).Expression as OneArgFunctionInfo : topNFilter.BuildAggregateFunction(modelInfo.DimensionFilterSchemaInfo.TopNFilterConditionInfo.SummaryTypeEnum.ToFuntionTypeDOM()).Expression as OneArgFunctionInfo;
                                                topNFilter.SourceQueryField.Expression = topNExpression.ToExpressionField();
                                                // Top sorts descending so the highest values come
                                                // first; any other TopNCondition string sorts
                                                // ascending.
                                                topNFilter.SourceQueryField.Order = modelInfo.DimensionFilterSchemaInfo.TopNFilterConditionInfo.TopNCondition == TopNCondition.Top.ToString() ? QueryOrder.Desc : QueryOrder.Asc;
                                                // Convert.ToInt32 turns a null NumberOfItems, or a
                                                // null condition info reached through the
                                                // null-conditional chain, into 0; a NumberOfItems of
                                                // 5 gives a limit of 5.
                                                topNFilter.FilterRankLimit = Convert.ToInt32(modelInfo.DimensionFilterSchemaInfo?.TopNFilterConditionInfo?.NumberOfItems);
                                                // The clone is flagged as a TopN field and marked
                                                // not visible; it reaches the query only through the
                                                // returned list.
                                                topNFilter.SourceQueryField.IsTop = true;
                                                topNFilter.IsVisible = false;
                                                topNDSFields.Add(topNFilter);
                                            }
                                        }
                                    }

                                    break;

                                case InitialFilterType.Date:
                                    if (modelInfo.DateFilterSchemaInfo != null)
                                        {
                                        {
                                            // Date filters use IN or NOTIN chosen by IsInclude
                                            // regardless of any condition, and the format name is
                                            // mapped by the same table as the operators, e.g. Year
                                            // gives FunctionType.YEAR for Format.
                                            var info = new FilterInfo(this.DashboardObject) { Operator = modelInfo.DateFilterSchemaInfo.IsInclude ? FunctionType.IN : FunctionType.NOTIN, Format = this.ConvertToFunctionType_InitialFilter(modelInfo.DateFilterSchemaInfo.DateAndTimeFormatCondition.ToString()) };
                                            // The same mapping is computed again here so each
                                            // value can be converted with it.
                                            var type = this.ConvertToFunctionType_InitialFilter(modelInfo.DateFilterSchemaInfo.DateAndTimeFormatCondition.ToString());
                                            // Each value is passed through
                                            // GetValueFromFormatedValue for the chosen format
                                            // before the results are joined with commas into one
                                            // value.
                                            info.Value = string.Join(",", modelInfo.DateFilterSchemaInfo.FilterValues.Select(j => j.GetValueFromFormatedValue(type).ToString())).ToValueInfo(this.DashboardObject);
                                            requiredFieldInfo.SourceQueryField.Filter.Add(info);
                                        }

                                        // For TopN, the value can be given only in non-formatted(Actual) format.
                                        if (modelInfo.DateFilterSchemaInfo.IsTopNApplied)
                                        {
                                            // Builds the TopN clone the same way as the dimension
                                            // case, reading its settings from the date section and
                                            // searching only the first table.
                                            var topNFilter = requiredDataset?.Tables?.FirstOrDefault()?.Fields?.Where(j => j.Name.Equals(modelInfo.DateFilterSchemaInfo.TopNFilterConditionInfo?.ColumnName)).FirstOrDefault()?.Clone();
                                            if (topNFilter != null)
                                            {
                                                var topNExpression = topNFilter.Type.Type.IsDate() && modelInfo.DateFilterSchemaInfo.TopNFilterConditionInfo.IsFormatAppliedForDateField ? topNFilter.BuildDateFormatFunction(modelInfo.DateFilterSchemaInfo.TopNFilterConditionInfo.DateAndTimeFormatEnum.ConvertToFunctionType()).Expression as OneArgFunctionInfo : topNFilter.BuildAggregateFunction(modelInfo.DateFilterSchemaInfo.TopNFilterConditionInfo.SummaryTypeEnum.ToFuntionTypeDOM()).Expression as OneArgFunctionInfo;
                                                topNFilter.SourceQueryField.Expression = topNExpression.ToExpressionField();
                                                topNFilter.SourceQueryField.Order = modelInfo.DateFilterSchemaInfo.TopNFilterConditionInfo.TopNCondition == TopNCondition.Top.ToString() ? QueryOrder.Desc : QueryOrder.Asc;
                                                // Unlike the dimension case, TopNFilterConditionInfo
                                                // is read here without a null-conditional operator.
                                                topNFilter.FilterRankLimit = Convert.ToInt32(modelInfo.DateFilterSchemaInfo.TopNFilterConditionInfo.NumberOfItems);
                                                topNFilter.SourceQueryField.IsTop = true;
                                                topNFilter.IsVisible = false;
                                                topNDSFields.Add(topNFilter);
                                            }
                                        }
                                        }

                                    break;
                                case InitialFilterType.Boolean:
                                    if (modelInfo.BooleanFilterSchemaInfo != null)
                                    {
                                        // We should combine these two filters as - Match True OR Match False. This avoids stitching issue.
                                        if (modelInfo.BooleanFilterSchemaInfo.IsTrueEnabled || modelInfo.BooleanFilterSchemaInfo.IsFalseEnabled)
                                        {
                                            // One IN condition covers both flags: with both set
                                            // the value is "true,false", with only IsFalseEnabled
                                            // it is "false".
                                            var info = new FilterInfo(this.DashboardObject) { Operator = FunctionType.IN };
                                            var values = new List<string>();
                                            if (modelInfo.BooleanFilterSchemaInfo.IsTrueEnabled)
                                            {
                                                values.Add("true");
                                            }
                                            if (modelInfo.BooleanFilterSchemaInfo.IsFalseEnabled)
                                            {
                                                values.Add("false");
                                            }
                                            info.Value = string.Join(",", values).ToValueInfo(this.DashboardObject);
                                            requiredFieldInfo.SourceQueryField.Filter.Add(info);
                                        }

                                        // A null test cannot sit in an IN value list, so it is
                                        // added as a separate ISNULL condition joined with Or,
                                        // e.g. True and Null enabled means true OR null. If
                                        // neither true nor false is enabled, this condition is the
                                        // only one in the group, and it carries no Value.
                                        if (modelInfo.BooleanFilterSchemaInfo.IsNullEnabled)
                                        {
                                            var info = new FilterInfo(this.DashboardObject) { Operator = FunctionType.ISNULL };
                                            requiredFieldInfo.SourceQueryField.Filter.Add(info, AndOrOperator.Or);
                                        }

                                        // Builds the TopN clone the same way as the other cases,
                                        // reading its settings from the boolean section.
                                        if (modelInfo.BooleanFilterSchemaInfo.IsTopNApplied)
                                        {
                                            var topNFilter = requiredDataset?.Tables?.FirstOrDefault()?.Fields?.Where(j => j.Name.Equals(modelInfo.BooleanFilterSchemaInfo.TopNFilterConditionInfo?.ColumnName)).FirstOrDefault()?.Clone();
                                            if (topNFilter != null)
                                            {
                                                var topNExpression = topNFilter.Type.Type.IsDate() && modelInfo.BooleanFilterSchemaInfo.TopNFilterConditionInfo.IsFormatAppliedForDateField ? topNFilter.BuildDateFormatFunction(modelInfo.BooleanFilterSchemaInfo.TopNFilterConditionInfo.DateAndTimeFormatEnum.ConvertToFunctionType()).Expression as OneArgFunctionInfo : topNFilter.BuildAggregateFunction(modelInfo.BooleanFilterSchemaInfo.TopNFilterConditionInfo.SummaryTypeEnum.ToFuntionTypeDOM()).Expression as OneArgFunctionInfo;
                                                topNFilter.SourceQueryField.Expression = topNExpression.ToExpressionField();
                                                topNFilter.SourceQueryField.Order = modelInfo.BooleanFilterSchemaInfo.TopNFilterConditionInfo.TopNCondition == TopNCondition.Top.ToString() ? QueryOrder.Desc : QueryOrder.Asc;
                                                topNFilter.FilterRankLimit = Convert.ToInt32(modelInfo.BooleanFilterSchemaInfo.TopNFilterConditionInfo.NumberOfItems);
                                                topNFilter.SourceQueryField.IsTop = true;
                                                topNFilter.IsVisible = false;
                                                topNDSFields.Add(topNFilter);
                                            }
                                        }
                                    }

                                    break;
                                // Other types add no condition, yet the field keeps the group
                                // attached before the switch.
                                default:
                                    break;
                            }
                        }
                        }
                    });
                }

                // The conditions were written directly onto the dataset's fields; only the TopN
                // clones come back through the return value.
                return topNDSFields;
        }

        /// <summary>
        /// The Method convert's FunctionType to DOM FunctionType
        /// </summary>
        /// <param name="type">FunctionType is given</param>
        /// <returns>DOM FunctionType is returned.</returns>
        private FunctionType ConvertToFunctionType_InitialFilter(string type)
        {
            // Matching is exact and case-sensitive, and several names accept both a joined and a
            // spaced spelling, e.g. StartsWith and Starts With both give LIKE.
            switch (type)
            {
                case "Inclusion":
                    return FunctionType.IN;
                ////// Text
                case "Equals":
                    return FunctionType.ISEQUAL;
                case "StartsWith":
                case "Starts With":
                    return FunctionType.LIKE;
                case "EndsWith":
                case "Ends With":
                    return FunctionType.WildCard;
                case "Contains":
                    return FunctionType.CONTAINS;
                // The spaced and joined spellings here map to different functions: Not Contains
                // gives NOTIN, while NotContains gives DoesNotContainsorIsNull.
                case "Not Contains":
                    return FunctionType.NOTIN;
                case "NotContains":
                    return FunctionType.DoesNotContainsorIsNull;
                case "DoesNotEquals":
                case "Does Not Equal":
                    return FunctionType.DoesNotEqualsorIsNull;
                ////// Numeric
                case "GreaterThan":
                    return FunctionType.GREATERTHAN;
                case "GreaterThanOrEquals":
                case "GreaterThanOrEqualTo":
                    return FunctionType.GREATEROREQUALS;
                case "LessThan":
                    return FunctionType.LESSTHAN;
                case "LessThanOrEquals":
                case "LessThanOrEqualTo":
                    return FunctionType.LESSOREQUALS;
                case "IsBetween":
                case "Between":
                    return FunctionType.BETWEEN;
                // Exclusion is grouped with the not-between names and gives NOTBETWEEN, not NOTIN.
                case "Exclusion":
                case "IsNotBetween":
                case "NotBetween":
                    return FunctionType.NOTBETWEEN;
                ////// Date
                case "Year":
                    return FunctionType.YEAR;
                case "Quarter":
                    return FunctionType.QUARTER;
                case "Month":
                    return FunctionType.MONTH;
                case "MonthYear":
                    return FunctionType.MONTHYEAR;
                case "DayOfWeek":
                    return FunctionType.DAYOFWEEK;
                case "WeekOfYear":
                case "WeekofYear":
                    return FunctionType.WEEKOFYEAR;
                case "Day":
                    return FunctionType.DAY;
                case "Hours":
                    return FunctionType.HOUR;
                case "Minutes":
                    return FunctionType.MINUTE;
                case "Seconds":
                    return FunctionType.SECOND;
                case "Time":
                    return FunctionType.TIME;
                case "Date":
                    return FunctionType.DATE;
                case "RelativeDate":
                    return FunctionType.RELATIVEDATE;
                default:
                    // Any name not listed, including null, gives ISEQUAL, the same result as
                    // Equals.
                    return FunctionType.ISEQUAL;
            }
        }

        /// <summary>
        /// The Method convert's FunctionType to DOM FunctionType
        /// </summary>
        /// <param name="summaryType">SummaryType is given</param>
        /// <returns>FunctionType is returned.</returns>
        private FunctionType ConvertToFunctionTypeForInitialFilter(SummaryType summaryType)
        {
            // Maps each summary type to its aggregate function, e.g. Average gives AVG and
            // DistinctCount gives COUNTD.
            switch (summaryType)
            {
                case SummaryType.Count:
                    return FunctionType.COUNT;
                case SummaryType.Average:
                    return FunctionType.AVG;
                case SummaryType.Variance:
                    return FunctionType.VAR;
                case SummaryType.Sum:
                    return FunctionType.SUM;
                case SummaryType.Minimum:
                    return FunctionType.MIN;
                case SummaryType.Maximum:
                    return FunctionType.MAX;
                case SummaryType.StandardDeviation:
                    return FunctionType.STDEV;
                case SummaryType.DistinctCount:
                    return FunctionType.COUNTD;
                default:
                    // A summary type not listed falls back to STDEV rather than raising an error.
                    return FunctionType.STDEV;
            }
        }
    }
}
