using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents a json representation of widget appearance
    /// </summary>
    [JsonObject]
    public class JsonWidgetAppearance
    {
        #region "Public properties"

        /// <summary>
        /// Gets or sets a value indicating whether this instance show border.
        /// </summary>
        /// <value><c>true</c> if this instance show border; otherwise, <c>false</c>.</value>
        [JsonProperty("showBorder")]
        public bool ShowBorder
        {
            // A missing key reads back as false.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the corner radius.
        /// </summary>
        /// <value>The corner radius.</value>
        [JsonProperty("cornerRadius")]
        public byte CornerRadius
        {
            // A byte holds 0 to 255. A value outside that range in the file fails deserialization.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable comment].
        /// </summary>
        /// <value><c>true</c> if [enable comment]; otherwise, <c>false</c>.</value>
        [JsonProperty("enableComment")]
        public bool EnableComment
        {
            // The per-widget flag uses the same key as the dashboard-level EnableComment.
            get;
            set;
        }

        #endregion
    }
}
