namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Legend placement for a heat map. Position is a free string.
    /// </summary>
    public class LegendSettings
    {
        /// <summary>
        /// Gets or sets the position of the legend
        /// </summary>
        public string Position { get; set; }

        /// <summary>
        /// Gets or sets whether to show the legend or not
        /// </summary>
        public bool ShowLegend { get; set; }
    }
}
