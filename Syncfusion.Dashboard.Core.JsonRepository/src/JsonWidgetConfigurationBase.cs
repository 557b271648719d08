using System;
using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents a JSON representation of <see cref="Widget.WidgetConfigurationBase"/>
    /// </summary>
    [JsonObject]
    public abstract class JsonWidgetConfigurationBase
    {
        #region "Public properties"

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [JsonProperty("id")]
        public string Id
        {
            // This class is abstract, so every stored widget needs a $type entry naming its
            // concrete class.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [JsonProperty("name")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the plugin UID.
        /// </summary>
        /// <value>The plugin UID.</value>
        [JsonProperty("pluginUID")]
        public Guid PluginUID
        {
            // Written in the standard Guid string form. A malformed value in the file fails
            // deserialization.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the bounds.
        /// </summary>
        /// <value>The bounds.</value>
        [JsonProperty("bounds")]
        public JsonWidgetBounds Bounds
        {
            // Null when the key is absent.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use <see cref="Widget.WidgetHeader"/>.
        /// </summary>
        /// <value>
        ///  <c>true</c> if the widget is using internal header to display title; otherwise, <c>false</c>.</value>
        [JsonProperty("showHeader")]
        public bool ShowHeader
        {
            get;
            set;
        }

        #endregion
    }
}
