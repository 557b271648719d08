/*
 * Turns saved initial-filter settings into fields copied from a data source, with filters attached
 * to their source query fields. GenerateInitialFilterInfo goes through each setting and looks for
 * the field with the same Id in every table of the given data source. For each match it builds
 * FilterInfo elements for a measure, dimension, date or boolean setting and joins them in an
 * AndOrFilter. An optional top-N element ranks rows by a second, hidden column found anywhere in
 * the data source. The private and static converters turn condition, date-part and summary names
 * into FunctionType values for those filters, and every FilterInfo and value is created against
 * the container held by the instance.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Core;
    using Core.Connection;
    using Core.DataSources;
    using Model.DataSources.FilterInfos;
    using Base.Data;
    using FilterInfo = Syncfusion.Dashboard.Core.Connection.FilterInfo;

    /// <summary>
    /// Defines the <see cref="InitialFilterHelper" />
    /// </summary>
    public class InitialFilterHelper
    {
        /// <summary>
        /// Container handed to every FilterInfo constructor and every ToValueInfo conversion in
        /// GenerateInitialFilterInfo. It is read when filters are generated, so replacing it
        /// affects only filters generated afterwards.
        /// </summary>
        public DashboardContainer DashboardObject { get; set; }

        ///
        /// Initializes a new instance of the <see cref="InitialFilterHelper"/> class.
        ///
        ///The Dashboard Object
        ///<param name="dashboardObject">The <see cref="DashboardContainer"/></param>
        public InitialFilterHelper(DashboardContainer dashboardObject)
        {
            // Stored exactly as given; no null check is made here.
            this.DashboardObject = dashboardObject;
        }

        ///
        /// The GenerateInitialFilterInfo
        ///
        ///The Initial Filter Info For All Types
        ///The Required Dataset
        ///<param name="modelInfoForAllTypes">The <see cref="List{InitialFilterSchemaInfo}"/></param>
        ///<param name="requiredDataset">The <see cref="DataSource"/></param>
        ///The <see cref="List{DataSourceField}"/>
        public List<DataSourceField> GenerateInitialFilterInfo(
            List<InitialFilterSchemaInfo> modelInfoForAllTypes,
            DataSource requiredDataset)
        {
            // Collects one cloned field per match. A setting whose Id is found in several tables
            // adds one field per table, and a setting with no match adds none. Null or empty input
            // returns an empty list, never null.
            var Fields = new List<DataSourceField>();
            if (modelInfoForAllTypes != null && modelInfoForAllTypes.Count > 0)
            {
                // Settings are handled in list order, so the result is grouped by setting and then
                // by table in that order.
                modelInfoForAllTypes.ForEach(modelInfo =>
                {
                    if (modelInfo != null)
                    {
                        // Reassigned for every table visited, so after each table it holds only
                        // that table's match or null.
                        DataSourceField requiredFieldInfo = null;
                        requiredDataset?.Tables.ForEach(table =>
                        {
                            // Takes the first field in this table whose Id equals the setting's
                            // Id. A table whose Fields is null yields null through the
                            // null-conditional chain and is skipped.
                            requiredFieldInfo = table.Fields?.Where(j => j.Id.Equals(modelInfo?.Id)).FirstOrDefault()?.Clone();
                            if (requiredFieldInfo != null)
                            {
                                // This is the same object as requiredFieldInfo.SourceQueryField,
                                // so the assignment below sets the filter that the measure branch
                                // later appends to through the property.
                                var queryField = requiredFieldInfo.SourceQueryField;
                                // An existing filter is kept. Otherwise a new AndOrFilter records
                                // the setting's position in the input list; for example, the third
                                // setting gets IndexOrder 2. IndexOf returns the first equal
                                // entry, so duplicate settings share the earlier index.
                                var filter = requiredFieldInfo.SourceQueryField.Filter ?? new AndOrFilter { IndexOrder = modelInfoForAllTypes.IndexOf(modelInfo) };
                                queryField.Filter = filter;
                                // Only the Measure branch appends to the filter set above. When
                                // their type-specific info is present, the Dimension, Date and
                                // Boolean branches assign their own AndOrFilter instead, which is
                                // null if nothing was added to it. Any other type, or a null
                                // type-specific info, keeps the filter from above.
                                switch (modelInfo.Type)
                                {
                                    case InitialFilterType.Measure:
                                        {
                                            // A null MeasureFilterSchemaInfo adds no condition,
                                            // but the field is still returned below.
                                            if (modelInfo.MeasureFilterSchemaInfo != null)
                                            {
                                                FilterInfo filterInfo = new FilterInfo(this.DashboardObject);
                                                filterInfo.FilterType = FunctionType.ALLOW;
                                                filterInfo.FilterCatagory = FunctionType.MEASURE;
                                                // With IsIncludeNull, the condition only chooses
                                                // between the two null-aware operators and no
                                                // comparison value is used. GreaterThanOrEqualTo
                                                // picks the greater-than operator; every other
                                                // condition picks the less-than one.
                                                if (modelInfo.MeasureFilterSchemaInfo.IsIncludeNull)
                                                {
                                                    filterInfo.Operator = modelInfo.MeasureFilterSchemaInfo.MeasureFilterCondition == MeasureFilterCondition.GreaterThanOrEqualTo.ToString() ? FunctionType.IsGreaterThanNullOperator : FunctionType.IsLessThanNullOperator;
                                                    // A typed null local lets the ToValueInfo extension
                                                    // method be called on a null value, producing a
                                                    // filter with no comparison value.
                                                    string value = null;
                                                    filterInfo.Value = value.ToValueInfo(this.DashboardObject);
                                                }
                                                else
                                                {
                                                    // The condition is mapped by name; an unrecognised
                                                    // name falls back to ISEQUAL.
                                                    filterInfo.Operator = this.ConvertToFunctionType_InitialFilter(modelInfo.MeasureFilterSchemaInfo.MeasureFilterCondition.ToString());
                                                    // Between and NotBetween need at least two
                                                    // FilterValues, joined as "low,high"; for example 10
                                                    // and 50 become "10,50". Every other condition uses
                                                    // only the first value. A list shorter than required
                                                    // makes the indexing throw.
                                                    var val = modelInfo.MeasureFilterSchemaInfo.MeasureFilterCondition == MeasureFilterCondition.Between.ToString() || modelInfo.MeasureFilterSchemaInfo.MeasureFilterCondition == MeasureFilterCondition.NotBetween.ToString() ?
                                                            modelInfo.MeasureFilterSchemaInfo.FilterValues[0] + "," + modelInfo.MeasureFilterSchemaInfo.FilterValues[1] : modelInfo.MeasureFilterSchemaInfo.FilterValues[0];
                                                    filterInfo.Value = val.ToValueInfo(this.DashboardObject);
                                                }

                                                // Appends with AND to the filter assigned before the
                                                // switch, so the measure condition joins any
                                                // conditions the field already carried.
                                                requiredFieldInfo.SourceQueryField.Filter.Add(filterInfo, AndOrOperator.And);
                                            }
                                        }

                                        break;
                                    case InitialFilterType.Dimension:
                                        {
                                            if (modelInfo.DimensionFilterSchemaInfo != null)
                                            {
                                                // Starts null and is created only when an element is
                                                // added, so a dimension setting with no values and
                                                // no usable top-N column leaves the field with a
                                                // null filter.
                                                AndOrFilter andOrFilter = null;
                                                // For Equals, IsInclude picks IN or NOT IN, so the
                                                // values act as a membership list. Other conditions,
                                                // such as "StartsWith" or "Contains", are mapped by
                                                // name, and unknown ones become ISEQUAL.
                                                FilterInfo filterInfo = new FilterInfo(this.DashboardObject) { FilterType = FunctionType.ALLOW, FilterCatagory = FunctionType.DIMENSION, Operator = modelInfo.DimensionFilterSchemaInfo.DimensionFilterCondition == DimensionFilterCondition.Equals.ToString() ? (modelInfo.DimensionFilterSchemaInfo.IsInclude ? FunctionType.IN : FunctionType.NOTIN) : this.ConvertToFunctionType_InitialFilter(modelInfo.DimensionFilterSchemaInfo.DimensionFilterCondition.ToString()) };
                                                if (modelInfo.DimensionFilterSchemaInfo.FilterValues != null)
                                                {
                                                    // The "(Null)" and "(Blanks)" markers set HasNull
                                                    // and HasEmpty but also stay in the joined value.
                                                    // For example, ["A", "(Null)"] gives the value
                                                    // "A,(Null)" with HasNull true and HasEmpty false.
                                                    filterInfo.HasNull = modelInfo.DimensionFilterSchemaInfo.FilterValues.Contains("(Null)");
                                                    filterInfo.HasEmpty = modelInfo.DimensionFilterSchemaInfo.FilterValues.Contains("(Blanks)");
                                                    filterInfo.Value = string.Join(",", modelInfo.DimensionFilterSchemaInfo.FilterValues.Select(j => j.ToString())).ToValueInfo(this.DashboardObject);
                                                    andOrFilter = andOrFilter ?? new AndOrFilter();
                                                    andOrFilter.Add(filterInfo, AndOrOperator.And);
                                                }

                                                // The ranking column is searched across all source
                                                // fields of the data source, not only the current
                                                // table, and it may be a different column from the
                                                // one being filtered.
                                                if (modelInfo.DimensionFilterSchemaInfo.IsTopNApplied)
                                                {
                                                    var id = requiredDataset?.GetAllSourceFields(false)?.Where(j => j.Id.Equals(modelInfo.DimensionFilterSchemaInfo.TopNFilterConditionInfo?.ColumnId))?.FirstOrDefault()?.Clone();
                                                    // If no field has the top-N ColumnId, no top-N
                                                    // element is added and IsTop stays unset for this
                                                    // branch.
                                                    if (id != null)
                                                    {
                                                        requiredFieldInfo.SourceQueryField.IsTop = true;
                                                        // A custom expression that already aggregates is
                                                        // used unchanged. Any other column is wrapped in a
                                                        // one-argument function so that rows have a value to
                                                        // rank by.
                                                        if (!(id.SourceQueryField.IsExpressionField && id.SourceQueryField.CustomExpression.IsAggregation))
                                                        {
                                                            // A date column with IsFormatAppliedForDateField is
                                                            // ranked by its date-part function, such as year or
                                                            // month. Every other column is ranked by the summary
                                                            // function chosen by SummaryTypeEnum.
                                                            var topNFunction = id.DesiredType.IsDate() && modelInfo.DimensionFilterSchemaInfo.TopNFilterConditionInfo.IsFormatAppliedForDateField ?
                                                                                id.BuildDateFormatFunction(SchemaExtensions.ConvertToFunctionType(modelInfo.DimensionFilterSchemaInfo.TopNFilterConditionInfo.DateAndTimeFormatEnum)).Expression as OneArgFunctionInfo :
                                                                                id.BuildAggregateFunction(SchemaExtensions.ToFuntionTypeDOM(modelInfo.DimensionFilterSchemaInfo.TopNFilterConditionInfo.SummaryTypeEnum)).Expression as OneArgFunctionInfo;
                                                            id.SourceQueryField.Expression = topNFunction.ToExpressionField();
                                                        }

                                                        // The ranking column is marked not visible; it
                                                        // reaches the query only through the ColumnInfo of
                                                        // the top-N element.
                                                        id.IsVisible = false;
                                                        FilterInfo fieldInfo = new FilterInfo(this.DashboardObject);
                                                        fieldInfo.FilterType = FunctionType.TOP;
                                                        fieldInfo.FilterCatagory = FunctionType.DIMENSION;
                                                        // A null count gives a Rank of 0 rather than an
                                                        // exception, because Convert.ToInt32 returns 0 for
                                                        // null.
                                                        fieldInfo.Rank = Convert.ToInt32(modelInfo.DimensionFilterSchemaInfo?.TopNFilterConditionInfo?.NumberOfItems);
                                                        // Top gives descending order and any other condition
                                                        // ascending; for example, Top with 5 items gives
                                                        // Rank 5 and Desc.
                                                        fieldInfo.Order = modelInfo.DimensionFilterSchemaInfo?.TopNFilterConditionInfo?.TopNConditionEnum == TopNCondition.Top ? QueryOrder.Desc : QueryOrder.Asc;
                                                        // Carries the ranking column's identity, format
                                                        // choice and rewritten SourceQueryField, so the
                                                        // top-N element describes the column it ranks by on
                                                        // its own.
                                                        fieldInfo.ColumnInfo = new InnerColumnInfo()
                                                        {
                                                            IsFormat = modelInfo.DimensionFilterSchemaInfo.TopNFilterConditionInfo.IsFormatAppliedForDateField,
                                                            Format = SchemaExtensions.ConvertToFunctionType(modelInfo.DimensionFilterSchemaInfo.TopNFilterConditionInfo.DateAndTimeFormatEnum),
                                                            Id = id.Id,
                                                            TableIdentifier = id.TableIdentifier,
                                                            Name = id.Name,
                                                            SourceQueryField = id.SourceQueryField,
                                                        };
                                                        andOrFilter = andOrFilter ?? new AndOrFilter();
                                                        // The top-N element is ANDed after any value filter,
                                                        // so a dimension can have both a membership list and
                                                        // a ranking.
                                                        andOrFilter.Add(fieldInfo, AndOrOperator.And);
                                                    }
                                                }

                                                // Overwrites the filter assigned before the switch
                                                // rather than appending, so the IndexOrder set there
                                                // is not carried into dimension filters.
                                                requiredFieldInfo.SourceQueryField.Filter = andOrFilter;
                                            }
                                        }

                                        break;
                                    case InitialFilterType.Date:
                                        {
                                            if (modelInfo.DateFilterSchemaInfo != null)
                                            {
                                                AndOrFilter andOrFilter = null;
                                                // DATE selects the calendar-range path below; any
                                                // other result selects the formatted-values path and
                                                // the date-part expression rewrite.
                                                FunctionType type = this.ConvertToFunctionType_InitialFilter(modelInfo.DateFilterSchemaInfo.DateAndTimeFormatCondition.ToString());
                                                // IN or NOT IN is the starting operator. The DATE
                                                // path replaces it with a comparison, and Format
                                                // records the chosen date part.
                                                FilterInfo dateFilterFieldInfo = new FilterInfo(this.DashboardObject)
                                                {
                                                    FilterType = FunctionType.ALLOW,
                                                    FilterCatagory = FunctionType.DATE,
                                                    Operator = (modelInfo.DateFilterSchemaInfo.IsInclude ? FunctionType.IN : FunctionType.NOTIN),
                                                    Format = this.ConvertToFunctionType_InitialFilter(modelInfo.DateFilterSchemaInfo.DateAndTimeFormatCondition.ToString())
                                                };
                                                // Needs both DateFormatInfo and a DATE condition. A
                                                // DATE condition without DateFormatInfo adds no
                                                // element, because the else branch excludes DATE.
                                                if (modelInfo.DateFilterSchemaInfo.DateFormatInfo != null && type == FunctionType.DATE)
                                                {
                                                    // Input is in 12-hour form with AM/PM and is
                                                    // rewritten in 24-hour, zero-padded form, both under
                                                    // the invariant culture. Text that does not match
                                                    // the input pattern makes ParseExact throw.
                                                    const string uIFormat = "M/d/yyyy h:mm tt";
                                                    const string standardFormat = "yyyy-MM-dd HH:mm:ss";
                                                    // An option other than these three sets no value and
                                                    // keeps the IN/NOT IN operator, but the element is
                                                    // still added below.
                                                    switch (modelInfo.DateFilterSchemaInfo.DateFormatInfo.DateFormatConditionEnum)
                                                    {
                                                        // Only a lower bound: the field must be on or after
                                                        // the start.
                                                        case DateFormatOption.StartDate:
                                                            var val1 = DateTime.ParseExact(modelInfo.DateFilterSchemaInfo.DateFormatInfo.StartDate, uIFormat, CultureInfo.InvariantCulture).ToString(standardFormat, CultureInfo.InvariantCulture);
                                                            dateFilterFieldInfo.Value = val1.ToValueInfo(this.DashboardObject);
                                                            dateFilterFieldInfo.Operator = FunctionType.GREATEROREQUALS;
                                                            break;
                                                        // Only an upper bound: the field must be on or
                                                        // before the end.
                                                        case DateFormatOption.EndDate:
                                                            var val2 = DateTime.ParseExact(modelInfo.DateFilterSchemaInfo.DateFormatInfo.EndDate, uIFormat, CultureInfo.InvariantCulture).ToString(standardFormat, CultureInfo.InvariantCulture);
                                                            dateFilterFieldInfo.Value = val2.ToValueInfo(this.DashboardObject);
                                                            dateFilterFieldInfo.Operator = FunctionType.LESSOREQUALS;
                                                            break;
                                                        // Both bounds are converted and joined start first,
                                                        // as "start,end", for BETWEEN. Both strings must
                                                        // parse.
                                                        case DateFormatOption.Range:
                                                            var val3 = new[] { modelInfo.DateFilterSchemaInfo.DateFormatInfo.StartDate, modelInfo.DateFilterSchemaInfo.DateFormatInfo.EndDate }.Select(d => DateTime.ParseExact(d, uIFormat, CultureInfo.InvariantCulture).ToString(standardFormat, CultureInfo.InvariantCulture));
                                                            dateFilterFieldInfo.Value = string.Join(",", val3).ToValueInfo(this.DashboardObject);
                                                            dateFilterFieldInfo.Operator = FunctionType.BETWEEN;
                                                            break;
                                                    }
                                                    andOrFilter = andOrFilter ?? new AndOrFilter();
                                                    andOrFilter.Add(dateFilterFieldInfo, AndOrOperator.And);
                                                }
                                                else if (modelInfo.DateFilterSchemaInfo.FilterValues != null && type != FunctionType.DATE)
                                                {
                                                    // Same marker flags as the dimension branch. Each
                                                    // value is converted from its displayed form for the
                                                    // chosen date part by FormatValueHelper before the
                                                    // values are joined with commas.
                                                    dateFilterFieldInfo.HasNull = modelInfo.DateFilterSchemaInfo.FilterValues.Contains("(Null)");
                                                    dateFilterFieldInfo.HasEmpty = modelInfo.DateFilterSchemaInfo.FilterValues.Contains("(Blanks)");
                                                    dateFilterFieldInfo.Value = string.Join(",", modelInfo.DateFilterSchemaInfo.FilterValues.Select(j => FormatValueHelper.GetValueFromFormatedValue(j, type).ToString())).ToValueInfo(this.DashboardObject);
                                                    andOrFilter = andOrFilter ?? new AndOrFilter();
                                                    andOrFilter.Add(dateFilterFieldInfo, AndOrOperator.And);
                                                }

                                                // For a date part other than DATE on a plain column,
                                                // the field's own expression is replaced with that
                                                // date-part function. An expression field keeps its
                                                // expression.
                                                if (!requiredFieldInfo.SourceQueryField.IsExpressionField && type != FunctionType.DATE)
                                                {
                                                    // This uses the static mapping, which returns NONE
                                                    // for names it does not list, such as
                                                    // "RelativeDate", whereas the private converter
                                                    // above knows that name.
                                                    var dateFormatExpression = requiredFieldInfo.BuildDateFormatFunction(ConvertToFunctionTypeForInitialFilter(modelInfo.DateFilterSchemaInfo.DateAndTimeFormatCondition)).Expression as OneArgFunctionInfo;
                                                    requiredFieldInfo.SourceQueryField.Expression = dateFormatExpression.ToExpressionField();
                                                }

                                                if (modelInfo.DateFilterSchemaInfo.IsTopNApplied)
                                                {
                                                    // Unlike the dimension branch, IsTop is set before
                                                    // the ranking column is looked up, so it stays set
                                                    // even when no column matches.
                                                    requiredFieldInfo.SourceQueryField.IsTop = true;
                                                    var id = requiredDataset?.GetAllSourceFields(false)?.Where(j => j.Id.Equals(modelInfo.DateFilterSchemaInfo.TopNFilterConditionInfo?.ColumnId))?.FirstOrDefault()?.Clone();
                                                    if (id != null)
                                                    {
                                                        // The ranking build below matches the dimension
                                                        // top-N, except that the element's category is DATE.
                                                        if (!(id.SourceQueryField.IsExpressionField && id.SourceQueryField.CustomExpression.IsAggregation))
                                                        {
                                                            var topNFunction = id.DesiredType.IsDate() && modelInfo.DateFilterSchemaInfo.TopNFilterConditionInfo.IsFormatAppliedForDateField ?
                                                                id.BuildDateFormatFunction(SchemaExtensions.ConvertToFunctionType(modelInfo.DateFilterSchemaInfo.TopNFilterConditionInfo.DateAndTimeFormatEnum)).Expression as OneArgFunctionInfo :
                                                                id.BuildAggregateFunction(SchemaExtensions.ToFuntionTypeDOM(modelInfo.DateFilterSchemaInfo.TopNFilterConditionInfo.SummaryTypeEnum)).Expression as OneArgFunctionInfo;
                                                            id.SourceQueryField.Expression = topNFunction.ToExpressionField();
                                                        }

                                                        id.IsVisible = false;
                                                        var fieldInfo = new FilterInfo(this.DashboardObject);
                                                        fieldInfo.FilterType = FunctionType.TOP;
                                                        // A null count gives Rank 0. TopNFilterConditionInfo
                                                        // itself must not be null, because the Order line
                                                        // reads it without a null check.
                                                        fieldInfo.Rank = Convert.ToInt32(modelInfo.DateFilterSchemaInfo?.TopNFilterConditionInfo?.NumberOfItems);
                                                        fieldInfo.Order = modelInfo.DateFilterSchemaInfo.TopNFilterConditionInfo.TopNConditionEnum == TopNCondition.Top ? QueryOrder.Desc : QueryOrder.Asc;
                                                        fieldInfo.FilterCatagory = FunctionType.DATE;
                                                        fieldInfo.ColumnInfo = new InnerColumnInfo()
                                                        {
                                                            IsFormat = modelInfo.DateFilterSchemaInfo.TopNFilterConditionInfo.IsFormatAppliedForDateField,
                                                            Format = SchemaExtensions.ConvertToFunctionType(modelInfo.DateFilterSchemaInfo.TopNFilterConditionInfo.DateAndTimeFormatEnum),
                                                            Id = id.Id,
                                                            TableIdentifier = id.TableIdentifier,
                                                            Name = id.Name,
                                                            SourceQueryField = id.SourceQueryField,
                                                        };
                                                        andOrFilter = andOrFilter ?? new AndOrFilter();
                                                        // ANDed after the date filter, if there is one.
                                                        andOrFilter.Add(fieldInfo, AndOrOperator.And);
                                                    }
                                                }

                                                // Overwrites the filter assigned before the switch;
                                                // it is null when neither a date element nor a top-N
                                                // element was built.
                                                requiredFieldInfo.SourceQueryField.Filter = andOrFilter;
                                            }
                                        }

                                        break;
                                    case InitialFilterType.Boolean:
                                        {
                                            if (modelInfo.BooleanFilterSchemaInfo != null)
                                            {
                                                AndOrFilter andOrFilter = null;
                                                // Builds one IN filter over the enabled values: only
                                                // true gives "true", only false gives "false", and
                                                // both give "true,false".
                                                if (modelInfo.BooleanFilterSchemaInfo.IsTrueEnabled || modelInfo.BooleanFilterSchemaInfo.IsFalseEnabled)
                                                {
                                                    FilterInfo filterInfo = new FilterInfo(this.DashboardObject);
                                                    filterInfo.FilterType = FunctionType.ALLOW;
                                                    filterInfo.FilterCatagory = FunctionType.BOOLEAN;
                                                    filterInfo.Operator = FunctionType.IN;
                                                    List<string> values = new List<string>();
                                                    if (modelInfo.BooleanFilterSchemaInfo.IsTrueEnabled)
                                                    {
                                                        values.Add("true");
                                                    }

                                                    if (modelInfo.BooleanFilterSchemaInfo.IsFalseEnabled)
                                                    {
                                                        values.Add("false");
                                                    }

                                                    filterInfo.Value = string.Join(",", values).ToValueInfo(this.DashboardObject);
                                                    andOrFilter = andOrFilter ?? new AndOrFilter();
                                                    andOrFilter.Add(filterInfo, AndOrOperator.And);
                                                }

                                                // The null test is ORed onto an existing IN filter;
                                                // for example, true plus null gives IN "true" OR
                                                // ISNULL. On its own it becomes the first element.
                                                if (modelInfo.BooleanFilterSchemaInfo.IsNullEnabled)
                                                {
                                                    FilterInfo filterInfo = new FilterInfo(this.DashboardObject);
                                                    filterInfo.Operator = FunctionType.ISNULL;
                                                    andOrFilter = andOrFilter ?? new AndOrFilter();
                                                    // Elements is non-empty here only when the
                                                    // true/false filter was added above, because the
                                                    // top-N element comes later.
                                                    if (andOrFilter.Elements.Count > 0)
                                                    {
                                                        andOrFilter.Add(filterInfo, AndOrOperator.Or);
                                                    }
                                                    else
                                                    {
                                                        // FilterType is set only when the null test stands
                                                        // alone; in the OR case it keeps whatever default
                                                        // FilterInfo gives it.
                                                        filterInfo.FilterType = FunctionType.ALLOW;
                                                        andOrFilter.Add(filterInfo, AndOrOperator.And);
                                                    }
                                                }

                                                // The top-N element is added with AND after the
                                                // value and null elements, using the same ranking
                                                // build as the other branches and category BOOLEAN.
                                                if (modelInfo.BooleanFilterSchemaInfo.IsTopNApplied)
                                                {
                                                    var id = requiredDataset?.GetAllSourceFields(false)?.Where(j => j.Id.Equals(modelInfo.BooleanFilterSchemaInfo.TopNFilterConditionInfo?.ColumnId))?.FirstOrDefault()?.Clone();
                                                    if (id != null)
                                                    {
                                                        requiredFieldInfo.SourceQueryField.IsTop = true;
                                                        if (!(id.SourceQueryField.IsExpressionField && id.SourceQueryField.CustomExpression.IsAggregation))
                                                        {
                                                            var topNFunction = id.DesiredType.IsDate() && modelInfo.BooleanFilterSchemaInfo.TopNFilterConditionInfo.IsFormatAppliedForDateField ?
                                                                id.BuildDateFormatFunction(SchemaExtensions.ConvertToFunctionType(modelInfo.BooleanFilterSchemaInfo.TopNFilterConditionInfo.DateAndTimeFormatEnum)).Expression as OneArgFunctionInfo :
                                                                id.BuildAggregateFunction(SchemaExtensions.ToFuntionTypeDOM(modelInfo.BooleanFilterSchemaInfo.TopNFilterConditionInfo.SummaryTypeEnum)).Expression as OneArgFunctionInfo;
                                                            id.SourceQueryField.Expression = topNFunction.ToExpressionField();
                                                        }

                                                        id.IsVisible = false;
                                                        var fieldInfo = new FilterInfo(this.DashboardObject);
                                                        fieldInfo.FilterType = FunctionType.TOP;
                                                        // A null count gives Rank 0 because of
                                                        // Convert.ToInt32's handling of null.
                                                        fieldInfo.Rank = Convert.ToInt32(modelInfo.BooleanFilterSchemaInfo?.TopNFilterConditionInfo?.NumberOfItems);
                                                        fieldInfo.Order = modelInfo.BooleanFilterSchemaInfo.TopNFilterConditionInfo.TopNConditionEnum == TopNCondition.Top ? QueryOrder.Desc : QueryOrder.Asc;
                                                        fieldInfo.FilterCatagory = FunctionType.BOOLEAN;
                                                        fieldInfo.ColumnInfo = new InnerColumnInfo()
                                                        {
                                                            IsFormat = modelInfo.BooleanFilterSchemaInfo.TopNFilterConditionInfo.IsFormatAppliedForDateField,
                                                            Format = SchemaExtensions.ConvertToFunctionType(modelInfo.BooleanFilterSchemaInfo.TopNFilterConditionInfo.DateAndTimeFormatEnum),
                                                            Id = id.Id,
                                                            TableIdentifier = id.TableIdentifier,
                                                            Name = id.Name,
                                                            SourceQueryField = id.SourceQueryField,
                                                        };
                                                        andOrFilter = andOrFilter ?? new AndOrFilter();
                                                        andOrFilter.Add(fieldInfo, AndOrOperator.And);
                                                    }
                                                }

                                                // Null when none of true, false or null is enabled
                                                // and no top-N column was found.
                                                requiredFieldInfo.SourceQueryField.Filter = andOrFilter;
                                            }
                                        }

                                        break;
                                    // Any other filter type adds no elements; the field keeps the
                                    // filter from before the switch.
                                    default:
                                        break;
                                }

                                // Added even when the type-specific info was null; in that case
                                // the field carries only the filter set before the switch.
                                Fields.Add(requiredFieldInfo);
                            }
                        });
                    }
                });
            }

            return Fields;
        }

        /// <summary>
        /// Maps date-part names to FunctionType by exact, case-sensitive match, accepting both
        /// "Minutes" and "Minute" and both "WeekOfYear" and "WeekofYear". A null or unlisted name,
        /// including "RelativeDate", returns NONE.
        /// </summary>
        public static FunctionType ConvertToFunctionTypeForInitialFilter(string format)
        {
            switch (format)
            {
                case "Day": return FunctionType.DAY;
                case "Month": return FunctionType.MONTH;
                case "MonthYear": return FunctionType.MONTHYEAR;
                case "Year": return FunctionType.YEAR;
                case "Hour": return FunctionType.HOUR;
                case "Minutes":
                case "Minute": return FunctionType.MINUTE;
                case "Second": return FunctionType.SECOND;
                case "Quarter": return FunctionType.QUARTER;
                case "QuarterYear": return FunctionType.QUARTERYEAR;
                case "DayOfWeek": return FunctionType.DAYOFWEEK;
                case "Date": return FunctionType.DATE;
                case "WeekYear": return FunctionType.WEEKYEAR;
                case "DateHour": return FunctionType.DATEHOUR;
                case "DayMonthYear": return FunctionType.DAYMONTHYEAR;
                case "MonthDayYear": return FunctionType.MONTHDAYYEAR;
                case "WeekOfYear":
                case "WeekofYear": return FunctionType.WEEKOFYEAR;
                case "Time": return FunctionType.TIME;
                default: return FunctionType.NONE;
            }
        }

        /// <summary>
        /// The ConvertToFunctionType_InitialFilter
        /// </summary>
        /// <param name="type">The type<see cref="string"/></param>
        /// <returns>The <see cref="FunctionType"/></returns>
        private FunctionType ConvertToFunctionType_InitialFilter(string type)
        {
            // Maps condition and date-part names used by the settings, with spaced and unspaced
            // spellings such as "Starts With" and "StartsWith" giving the same value. Matching is
            // exact and case-sensitive. A null or unknown name reaches the default and returns
            // ISEQUAL, unlike the static date-part mapping, which returns NONE.
            switch (type)
            {
                case "Inclusion":
                    return FunctionType.IN;

                case "Equals":
                    return FunctionType.ISEQUAL;

                case "Starts With":
                case "StartsWith":
                    return FunctionType.STARTSWITH;

                case "Ends With":
                case "EndsWith":
                    return FunctionType.ENDSWITH;

                case "Contains":
                    return FunctionType.CONTAINS;

                case "Not Contains":
                    return FunctionType.NOTCONTAINS;

                case "NotContains":
                    return FunctionType.NOTCONTAINS;

                case "Does Not Equal":
                case "DoesNotEquals":
                    return FunctionType.NOTEQUALS;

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

                case "Exclusion":
                case "IsNotBetween":
                case "NotBetween":
                    return FunctionType.NOTBETWEEN;

                // These date-part names return the same values as
                // ConvertToFunctionTypeForInitialFilter. This method also knows "RelativeDate" but
                // does not accept "Minutes".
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

                case "Day":
                    return FunctionType.DAY;

                case "Hour":
                    return FunctionType.HOUR;

                case "Minute":
                    return FunctionType.MINUTE;

                case "Second":
                    return FunctionType.SECOND;

                case "Time":
                    return FunctionType.TIME;

                case "Date":
                    return FunctionType.DATE;

                case "RelativeDate":
                    return FunctionType.RELATIVEDATE;

                case "QuarterYear":
                    return FunctionType.QUARTERYEAR;

                case "DayMonthYear":
                    return FunctionType.DAYMONTHYEAR;

                case "MonthDayYear":
                    return FunctionType.MONTHDAYYEAR;

                case "WeekYear":
                    return FunctionType.WEEKYEAR;

                case "WeekOfYear":
                case "WeekofYear":
                    return FunctionType.WEEKOFYEAR;

                case "DateHour":
                    return FunctionType.DATEHOUR;

                default:
                    // Default case.
                    return FunctionType.ISEQUAL;
            }
        }

        /// The ConvertSummaryTypeToFunctionType
        ///<param name="summaryType">The <see cref="SummaryType"/></param>
        ///The <see cref="FunctionType" />
        public static FunctionType ConvertSummaryTypeToFunctionType(SummaryType summaryType)
        {
            // NONE and any unknown summary map to Sum.
            switch (summaryType)
            {
                // Count and CountNonNull both map to COUNT, and both distinct variants map to
                // COUNTD, so the non-null distinction is not kept in the result. CountNoOp returns
                // NONE.
                case SummaryType.Average:
                    return FunctionType.AVG;
                case SummaryType.Median:
                    return FunctionType.Median;
                case SummaryType.Geomean:
                    return FunctionType.GeometricAvg;
                case SummaryType.Count:
                    return FunctionType.COUNT;
                case SummaryType.CountNonNull:
                    return FunctionType.COUNT;
                case SummaryType.CountNoOp:
                    return FunctionType.NONE;
                case SummaryType.DistinctCount:
                    return FunctionType.COUNTD;
                case SummaryType.DistinctCountNonNull:
                    return FunctionType.COUNTD;
                case SummaryType.None:
                    return FunctionType.SUM;
                default:
                    return FunctionType.SUM;
            }
        }

        /// <summary>
        /// The GetDateOperatorType
        /// </summary>
        /// <param name="type">The type<see cref="DateTimeFormat"/></param>
        /// <returns>The <see cref="FunctionType"/></returns>
        public static FunctionType GetDateOperatorType(DateTimeFormat type)
        {
            // TrendWeek and WeekOfYear both give WEEKOFYEAR. Any format not listed here falls back
            // to YEAR.
            switch (type)
            {
                case DateTimeFormat.Year:
                    return FunctionType.YEAR;
                case DateTimeFormat.Quarter:
                    return FunctionType.QUARTER;
                case DateTimeFormat.Month:
                    return FunctionType.MONTH;
                case DateTimeFormat.MonthYear:
                    return FunctionType.MONTHYEAR;
                case DateTimeFormat.DayOfWeek:
                    return FunctionType.DAYOFWEEK;
                case DateTimeFormat.TrendWeek:
                case DateTimeFormat.WeekOfYear:
                    return FunctionType.WEEKOFYEAR;
                case DateTimeFormat.Day:
                    return FunctionType.DAY;
                case DateTimeFormat.Hour:
                    return FunctionType.HOUR;
                case DateTimeFormat.Minute:
                    return FunctionType.MINUTE;
                case DateTimeFormat.Second:
                    return FunctionType.SECOND;
                case DateTimeFormat.Date:
                    return FunctionType.DATE;
                default:
                    return FunctionType.YEAR;
            }
        }
    }
}
