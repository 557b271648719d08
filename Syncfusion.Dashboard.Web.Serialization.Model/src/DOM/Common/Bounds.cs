namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common
{
    /// <summary>
    /// Place of a widget on the dashboard grid: first row and column and the number of each it spans.
    /// </summary>
    public class Bounds
    {
        /// <summary>
        /// get and set Row.
        /// </summary>
        public int Row { get; set; }

        /// <summary>
        /// get and set RowSpan.
        /// </summary>
        public int RowSpan { get; set; }

        /// <summary>
        /// get and set Column.
        /// </summary>
        public int Column { get; set; }

        /// <summary>
        /// get and set ColumnSpan.
        /// </summary>
        public int ColumnSpan { get; set; }
    }
}
