using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents a base class for data binding sevices
    /// </summary>
    [JsonObject]
    public class JsonWidgetInitBase
    {
        #region "Constructors"

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonWidgetInitBase"/> class.
        /// </summary>
        public JsonWidgetInitBase()
        {
            // Json.NET builds the object with this constructor before filling it, so a file
            // without initMode reads back as "designtime".
            InitMode = "designtime";
            // Matches the default for bool. Setting it here keeps the initial state visible next
            // to InitMode.
            IsDataBound = false;
        }

        #endregion

        #region "Public properties"

        /// <summary>
        /// Gets or sets the type of the initialize.
        /// </summary>
        /// <value>The type of the initialize.</value>
        [JsonProperty("initMode")]
        public string InitMode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is data bound.
        /// </summary>
        /// <value><c>true</c> if this instance is data bound; otherwise, <c>false</c>.</value>
        [JsonProperty("isDataBound")]
        public bool IsDataBound
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the widget id.
        /// </summary>
        /// <value>The widget id.</value>
        [JsonProperty("widgetId")]
        public string WidgetId
        {
            // Null until assigned, since the constructor sets no widget id.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is no data.
        /// </summary>
        /// <value>The no data.</value>
        [JsonProperty("isNoData")]
        public bool IsNoData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has error.
        /// </summary>
        /// <value>The error.</value>
        [JsonProperty("hasError")]
        public bool HasError
        {
            get;
            set;
        }

        #endregion
    }
}
