namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Heat map widget. Properties is null until assigned.
    /// </summary>
    public class HeatMapItem:DashboardItem
    {
        /// <summary>
        /// Gets or sets the heatmap item settings
        /// </summary>
        public HeatMapItemSettings Properties { get; set; }
    }
}
