namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    /// <summary>
    /// Specifies the Boolean Filter Schema Information
    /// </summary>
    public partial class BooleanFilterSchemaInfo
    {
        /// <summary>
        /// Specifies the ColumnName
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Specifies the Column Id
        /// </summary>
        public string ColumnId { get; set; }

        /// <summary>
        /// Specifies whether the null checkbox enabled or not
        /// </summary>
        public bool IsNullEnabled { get; set; }

        /// <summary>
        /// Specifies whether the true checkbox enabled or not
        /// </summary>
        public bool IsTrueEnabled { get; set; }

        /// <summary>
        /// Specifies whether the false checkbox enabled or not
        /// </summary>
        public bool IsFalseEnabled { get; set; }

        /// <summary>
        /// Get the Top n filtering applied status
        /// </summary>
        public bool IsTopNApplied { get; set; }


        /// <summary>
        /// Get the Top n filtering information
        /// </summary>
        public TopNFilterConditionInfo TopNFilterConditionInfo { get; set; }
    }
}
