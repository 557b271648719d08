namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.HeatMap
{
    /// <summary>
    /// Legend placement of a heat map.
    /// </summary>
    public class LegendSettings
    {
        /// <summary>
        /// get and set Position.
        /// </summary>
        public string Position { get; set; }

        /// <summary>
        /// get and set ShowLegend.
        /// </summary>
        public bool ShowLegend { get; set; }
    }
}
