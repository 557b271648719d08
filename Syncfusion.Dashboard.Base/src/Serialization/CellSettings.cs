namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Cell appearance for a heat map. BubbleType and TileType are free strings that this model
    /// does not check against any list.
    /// </summary>
    public class CellSettings
    {
        /// <summary>
        /// Gets or sets the border of the cell
        /// </summary>
        public double CellBorder { get; set; }

        /// <summary>
        /// Gets or sets the radius of the cell
        /// </summary>
        public double CellRadius { get; set; }

        /// <summary>
        /// Gets or sets the bubble type of the heatmap
        /// </summary>
        public string BubbleType { get; set; }

        /// <summary>
        /// Gets or sets whether the datalabel should be shown or not
        /// </summary>
        public bool ShowDataLabel { get; set; }

        /// <summary>
        /// Gets or sets the tile type of the heatmap
        /// </summary>
        public string TileType { get; set; }
    }
}
