namespace Syncfusion.Dashboard.Core.Widget
{
    /// <summary>
    /// Represents the widget's size with respect to the number of rows and columns to use.
    /// </summary>
    public sealed class WidgetBounds
    {
        /// <summary>
        /// Gets or sets the layout row index.
        /// </summary>
        public int Row { get; set; }

        /// <summary>
        /// Gets or sets the layout column index.
        /// </summary>
        public int Column { get; set; }

        /// <summary>
        /// Gets or sets the number of rows occupied by the tile.
        /// </summary>
        public int RowSpan { get; set; }

        /// <summary>
        /// Gets or sets the number of columns occupied by the tile.
        /// </summary>
        public int ColumnSpan { get; set; }

        /// <summary>
        /// Clones this instance
        /// </summary>
        public WidgetBounds Clone()
        {
            // All four values are ints, so this copy is fully independent of the original.
            return new WidgetBounds() { Row = Row, Column = Column, ColumnSpan = ColumnSpan, RowSpan = RowSpan};
        }
    }
}
