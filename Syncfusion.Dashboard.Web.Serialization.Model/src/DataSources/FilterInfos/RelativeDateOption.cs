namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    /// <summary>
    /// Specifies RelativeDateOption
    /// </summary>
    public partial class RelativeDateOption
    {
        /// <summary>
        /// Specifies display text for relative date option
        /// </summary>
        public string DisplayText { get; set; }

        /// <summary>
        /// Specifies filter for relative date option
        /// </summary>
        public RelativeDateFilter Filter { get; set; }

        /// <summary>
        /// Specifies whether the relative date option is custom range option or not.
        /// </summary>
        public bool IsCustomRange { get; set; }
    }
}
