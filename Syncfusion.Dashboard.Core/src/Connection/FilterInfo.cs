using System;
using System.Linq;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Properties;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// The filter object
    /// </summary>
    public class FilterInfo : ICloneable<FilterInfo>, IValidable, ISimilarCheckable<FilterInfo>
    {
        /// <summary>
        /// New filters start selected. IsSelected is copied by Clone but not compared by IsSame.
        /// </summary>
        public bool IsSelected { get; set;  } = true;
        private readonly DashboardContainer dashboard;

        public FilterInfo(DashboardContainer dashboard)
        {
            // The dashboard is kept so that Clone can build a new FilterInfo with the same
            // container.
            this.dashboard = dashboard ?? throw new ArgumentNullException(nameof(dashboard));
            this.Value = new ValueInfo();
            // The operator defaults to the first entry in the filter function list, so a new
            // filter already has an operator that passes the first validation check.
            this.Operator = FunctionExtensions.GetFilterFunctions().First();
        }

        /// <summary>
        /// Get or set the columninfo for the filter function
        /// </summary>
        public InnerColumnInfo ColumnInfo { get; set; }

        /// <summary>
        /// Get or set the compare operator
        /// </summary>
        public FunctionType Operator { get; set; }

        /// <summary>
        /// Get or set the value for the comparision
        /// </summary>
        public ValueInfo Value { get; set; }

        /// <summary>
        /// Get or set the conversion information for the filter function. <see cref="ConversionInfo"/>
        /// </summary>
        public ConversionInfo Conversion { get; set; }

        /// <summary>
        /// Get or set the filter type
        /// </summary>
        public FunctionType FilterType { get; set; }

        /// <summary>
        /// Get or set the filter category
        /// </summary>
        public FunctionType FilterCatagory { get; set; }

        /// <summary>
        /// Get or set a value indicating whether the function should have null values
        /// </summary>
        public bool HasNull { get; set; }

        /// <summary>
        /// Get or set a value indicating whether the filter is used for hierarchical filter
        /// </summary>
        public bool IsHierarchicalFilter { get; set; }

        /// <summary>
        /// Get or set a value indicating whether the filter has empty strings
        /// </summary>
        public bool HasEmpty { get; set; }

        /// <summary>
        /// Get or set the rank
        /// </summary>
        public int Rank { get; set; }

        /// <summary>
        /// Get or set the order of the filter
        /// </summary>
        public QueryOrder Order { get; set; }

        /// <summary>
        /// Get or set the function type associated with the filter
        /// </summary>
        public FunctionType? Format { get; set; }

        /// <summary>
        /// Get or set the anchor date
        /// </summary>
        public string AnchorDate { get; set; }

        /// <summary>
        /// Get or set the start date
        /// </summary>
        public string StartDate { get; set; }

        /// <summary>
        /// Get or set the end date
        /// </summary>
        public string EndDate { get; set; }

        /// <summary>
        /// Get or set the function which represents the format of a relative date
        /// </summary>
        public FunctionType RelativeDateFormat { get; set; }

        /// <summary>
        /// Get or set what type of relative date filter this object represents
        /// </summary>
        public FunctionType DateInstance { get; set; }

        /// <summary>
        /// Get or set a value indicating if the anchor date is used
        /// </summary>
        public bool UseAnchorDate { get; set; }

        /// <summary>
        /// Get or set the range of the relative date filter.
        /// </summary>
        public int Range { get; set; }

        /// <summary>
        /// Determines if <paramref name="op"/> is a filter function that can have multiple values
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        public static bool CanHaveMultipleValues(FunctionType op)
        {
            switch (op)
            {
                case FunctionType.IN:
                case FunctionType.BETWEEN:
                case FunctionType.NOTBETWEEN:
                case FunctionType.NOTIN:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether <paramref name="op"/> has a comparison value or not
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        public static bool HasNoValue(FunctionType op)
        {
            return op.IsOneParameter();
        }

        /// <summary>
        /// Validate cross checks the <paramref name="query"/>'s structure with <paramref name="dashboard"/>.
        /// </summary>
        /// <param name="dashboard"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        public OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            var result = new OperationResult<bool>();
            // RELATIVEDATE is accepted even though it is outside the regular filter function list.
            if (!FunctionExtensions.GetFilterFunctions().Contains(this.Operator) && this.Operator != FunctionType.RELATIVEDATE)
            {
                return new OperationResult<bool>
                           {
                               Exception = new DashboardException(
                                   DashboardErrorCode.IQ_OperatorShouldBeFilterFunction,
                                   Resources.Err_ShouldBeFilterFunction,
                                   true)
                           };
            }

            // A Value object is always required. A blank Value.Value is allowed only for operators
            // that take no comparison value.
            if (this.Value == null || (!HasNoValue(Operator) && string.IsNullOrWhiteSpace(this.Value.Value)))
            {
                return new OperationResult<bool> { Exception = new DashboardParameterNullException("Value") };
            }

            // Conversion is optional and checked only when set, before the value itself.
            if (this.Conversion != null)
            {
                result = this.Conversion.Validate(dashboard, query);
                if (result.HasError || !result.Result)
                {
                    return result;
                }
            }

            result = this.Value.Validate(dashboard, query);
            if (result.HasError || !result.Result)
            {
                return result;
            }

            result.Result = true;
            return result;
        }

        /// <summary>
        /// Creates a clone of the current instance.
        /// </summary>
        /// <returns></returns>
        public FilterInfo Clone()
        {
            // The date-related fields, Range, UseAnchorDate, RelativeDateFormat, DateInstance and
            // IsSelected are copied along with the other properties.
            return new FilterInfo(this.dashboard)
                       {
                           IsSelected = this.IsSelected,
                           AnchorDate = this.AnchorDate,
                           StartDate = this.StartDate,
                           EndDate = this.EndDate,
                           RelativeDateFormat = this.RelativeDateFormat,
                           DateInstance = this.DateInstance,
                           UseAnchorDate = this.UseAnchorDate,
                           Range = this.Range,
                           Operator = this.Operator,
                           Value = this.Value?.Clone(),
                           Conversion = this.Conversion?.Clone(),
                           Format = this.Format,
                           FilterType = this.FilterType,
                           FilterCatagory = this.FilterCatagory,
                           ColumnInfo = this.ColumnInfo?.Clone(),
                           Rank = this.Rank,
                           Order = this.Order,
                           HasEmpty = this.HasEmpty,
                           IsHierarchicalFilter = this.IsHierarchicalFilter,
                           HasNull = this.HasNull
                       };
        }

        /// <inheritdoc />
        public bool IsSame(FilterInfo element)
        {
            if (this == element)
            {
                return true;
            }

            if (element == null)
            {
                return false;
            }

            // Conversion and Value count as the same only when both are present and match, or both
            // are absent.
            var leftHasConversionInfo = this.Conversion != null;
            var rightHasConversionInfo = element.Conversion != null;
            var leftHasValueInfo = this.Value != null;
            var rightHasValueInfo = element.Value != null;
            // ColumnInfo, the filter type and category, Rank, Order and the null and empty flags
            // are not compared, so filters that differ only in these count as the same.
            if (this.Operator != element.Operator
                || leftHasValueInfo != rightHasValueInfo
                || this.Format != element.Format
                || leftHasConversionInfo != rightHasConversionInfo)
            {
                return false;
            }

            if (leftHasConversionInfo && !this.Conversion.IsSame(element.Conversion))
            {
                return false;
            }

            if (leftHasValueInfo && !this.Value.IsSame(element.Value))
            {
                return false;
            }

            return true;
        }
    }
}
