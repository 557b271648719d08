namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Encapsulation for the relative date filter information
    /// </summary>
    public class RelativeDateFilterInfo :ICloneable<RelativeDateFilterInfo>
    {
        /// <summary>
        /// Get or set the function which represents the format of a relative date
        /// </summary>
        public FunctionType RelativeDateFormat { get; set; }

        /// <summary>
        /// Get or set what type of relative date filter this object represents
        /// </summary>
        public FunctionType DateInstance { get; set; }

        /// <summary>
        /// Get or set the format of the relative date
        /// </summary>
        public FunctionType FilterType { get; set; }

        /// <summary>
        /// Get or set the range of the relative date filter.
        /// </summary>
        public int Range { get; set; }

        /// <summary>
        /// Get or set the start date for the filter
        /// </summary>
        public string StartDate { get; set; }

        /// <summary>
        /// Get or set the end date for the filter
        /// </summary>
        public string EndDate { get; set; }

        /// <summary>
        /// Get or set the Anchor date for the filter
        /// </summary>
        public string AnchorDate { get; set; }

        /// <summary>
        /// Get or set a value indicating whether the anchor date must be used
        /// </summary>
        public bool UseAnchorDate { get; set; }

        /// <inheritdoc />
        public RelativeDateFilterInfo Clone()
        {
            // Every property is a value or a string, so this member-wise copy is a full copy of
            // the state.
            return new RelativeDateFilterInfo
                       {
                           FilterType = this.FilterType,
                           StartDate = this.StartDate,
                           EndDate = this.EndDate,
                           AnchorDate = this.AnchorDate,
                           UseAnchorDate = this.UseAnchorDate,
                           DateInstance = this.DateInstance,
                           RelativeDateFormat = this.RelativeDateFormat,
                           Range = this.Range
                       };
        }
    }
}
