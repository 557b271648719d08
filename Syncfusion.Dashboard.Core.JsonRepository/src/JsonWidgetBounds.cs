using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents a json representation of <see cref="WidgetBounds"/>
    /// </summary>
    [JsonObject]
    public sealed class JsonWidgetBounds
    {
        #region "Public properties"

        /// <summary>
        /// Gets or sets the row.
        /// </summary>
        /// <value>The row.</value>
        [JsonProperty("row")]
        public int Row
        {
            // Grid cell positions and spans. Nothing here checks their range, so zero or negative
            // values pass through as read, and a missing key gives 0.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the column.
        /// </summary>
        /// <value>The column.</value>
        [JsonProperty("column")]
        public int Column
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the row span.
        /// </summary>
        /// <value>The row span.</value>
        [JsonProperty("rowSpan")]
        public int RowSpan
        {
            // Spans are not checked against the grid size here.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the column span.
        /// </summary>
        /// <value>The column span.</value>
        [JsonProperty("columnSpan")]
        public int ColumnSpan
        {
            get;
            set;
        }

        #endregion
    }
}
