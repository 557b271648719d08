namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.HeatMap
{
    /// <summary>
    /// Cell appearance of a heat map.
    /// </summary>
    public class CellSettings
    {
        /// <summary>
        /// get and set CellBorder.
        /// </summary>
        public double CellBorder { get; set; }

        /// <summary>
        /// get and set CellRadius.
        /// </summary>
        public double CellRadius { get; set; }

        /// <summary>
        /// get and set BubbleType.
        /// </summary>
        public string BubbleType { get; set; }

        /// <summary>
        /// get and set ShowDataLabel.
        /// </summary>
        public bool ShowDataLabel { get; set; }

        /// <summary>
        /// get and set TileType.
        /// </summary>
        public string TileType { get; set; }
    }
}
