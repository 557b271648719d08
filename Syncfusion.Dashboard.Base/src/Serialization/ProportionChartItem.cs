namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents the ProportionChartItem.
    /// </summary>
    public class ProportionChartItem : DashboardItem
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
