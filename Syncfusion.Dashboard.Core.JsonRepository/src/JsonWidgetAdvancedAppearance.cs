using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents a json representation of <see cref="WidgetAdvancedAppearance"/>
    /// </summary>
    [JsonObject]
    public class JsonWidgetAdvancedAppearance : JsonWidgetAppearance
    {
        /// <summary>
        /// Gets or sets the title alignment.
        /// </summary>
        /// <value>The title alignment.</value>
        [JsonProperty("titleAlignment")]
        public Widget.WidgetTitleAlignment TitleAlignment
        {
            // Also carries the showBorder, cornerRadius and enableComment keys of
            // JsonWidgetAppearance. Through a base-typed property it comes back as this class only
            // with its $type entry. The alignment enum is saved as a number.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the color of the title.
        /// </summary>
        /// <value>The color of the title.</value>
        [JsonProperty("titleColor")]
        public string TitleColor
        {
            // The color is kept as text in whatever form it was written.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance show maximize.
        /// </summary>
        /// <value><c>true</c> if this instance requests maximize; otherwise, <c>false</c>.</value>
        [JsonProperty("showMaximize")]
        public bool ShowMaximize
        {
            // Each flag in this class reads back as false when its key is missing, so such files
            // hide maximize and every export.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance csv export.
        /// </summary>
        /// <value><c>true</c> if this instance can CSV export; otherwise, <c>false</c>.</value>
        [JsonProperty("csvExport")]
        public bool CSVExport
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance excel export.
        /// </summary>
        /// <value><c>true</c> if this instance can excel export; otherwise, <c>false</c>.</value>
        [JsonProperty("excelExport")]
        public bool ExcelExport
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance image export.
        /// </summary>
        /// <value><c>true</c> if this instance can image export; otherwise, <c>false</c>.</value>
        [JsonProperty("imageExport")]
        public bool ImageExport
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance pdf export.
        /// </summary>
        /// <value><c>true</c> if this instance can PDF export; otherwise, <c>false</c>.</value>
        [JsonProperty("pdfExport")]
        public bool PDFExport
        {
            get;
            set;
        }
    }
}
