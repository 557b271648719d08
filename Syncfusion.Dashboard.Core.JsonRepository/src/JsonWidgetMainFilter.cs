using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents a json representation of <see cref="Widget.WidgetMainFilter"/>
    /// </summary>
    [JsonObject]
    public sealed class JsonWidgetMainFilter
    {
        #region "Public properties"

        /// <summary>
        /// Gets or sets the filter condition.
        /// </summary>
        /// <value>The filter condition.</value>
        [JsonProperty("condition")]
        public JsonFilterInfo Condition
        {
            // Null when the key is absent.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the target source id.
        /// </summary>
        /// <value>The target source id.</value>
        [JsonProperty("target")]
        public string TargetId
        {
            // Holds the target source id as text under the key "target".
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</value>
        [JsonProperty("enabled")]
        public bool IsEnabled
        {
            // A missing key reads back as false, so the filter loads disabled.
            get;
            set;
        }

        #endregion
    }
}
