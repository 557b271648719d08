using Newtonsoft.Json;
using Syncfusion.Dashboard.Core.Widget;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents the JSON representation of <see cref="Widget.WidgetEditableConfigurationBase"/>
    /// </summary>
    [JsonObject]
    public abstract class JsonWidgetEditableConfigurationBase : JsonWidgetConfigurationBase
    {
        #region "Public properties"

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [JsonProperty("description")]
        public string Description
        {
            // A missing key reads back as null.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether show measure format menu item.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance show measure format; otherwise, <c>false</c>.
        /// </value>
        [JsonProperty("showMeasureFormat")]
        public bool ShowMeasureFormat { get; set; }

        /// <summary>
        /// Gets or sets the data configuration.
        /// </summary>
        /// <value>The data configuration.</value>
        [JsonProperty("data")]
        public JsonWidgetDataConfiguration Data
        {
            // Declared as the base data class. A JsonWidgetFilterDataConfiguration keeps its
            // UseVariable flag only through its $type entry.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the appearance of the widget.
        /// </summary>
        /// <value>The appearance.</value>
        [JsonProperty("properties")]
        public JsonWidgetAppearance Appearance
        {
            // Stored as "properties". It may hold a JsonWidgetAdvancedAppearance, which is
            // recovered only through its $type entry.
            get;
            set;
        }

        #endregion
    }
}
