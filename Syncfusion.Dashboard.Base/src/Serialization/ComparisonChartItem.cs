namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents the comparisonChartItem.
    /// </summary>
    public class ComparisonChartItem : DashboardItem
    {
        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        public ChartItemSettings Properties { get; set; }
    }
}
