using Newtonsoft.Json;
using Syncfusion.Dashboard.Core.Connection;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// represents the JSON representation of <see cref="DashboardContainer"/>
    /// </summary>
    [JsonObject]
    public sealed class JsonDashboardContainer
    {
        #region "Public properties"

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
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [JsonProperty("description")]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is commentable.
        /// </summary>
        /// <value>true if this instance is commentable; otherwise, false.</value>
        [JsonProperty("enableComment")]
        public bool EnableComment
        {
            // A missing key reads back as false.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the connections.
        /// </summary>
        /// <value>The connections.</value>
        [JsonProperty("connections")]
        public JsonConnectionBase[] Connections
        {
            // Arrays have no initializer, so an absent key leaves them null. Readers must handle
            // null as well as empty.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the data sources.
        /// </summary>
        /// <value>The data sources.</value>
        [JsonProperty("datasources")]
        public JsonDataSource[] DataSources
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the widgets.
        /// </summary>
        /// <value>The widgets.</value>
        [JsonProperty("widgets")]
        public JsonWidgetConfigurationBase[] Widgets
        {
            // JsonWidgetConfigurationBase is abstract, so each element needs its $type entry to be
            // deserialized.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the variables.
        /// </summary>
        /// <value>The variables.</value>
        [JsonProperty("variables")]
        public JsonVariableParameter[] Variables
        {
            // Element types are the declared JSON classes. Subclasses round-trip only through the
            // $type entries written with TypeNameHandling.Auto.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the refresh configuration.
        /// </summary>
        /// <value>The refresh configuration.</value>
        [JsonProperty("autoRefreshConfiguration")]
        public JsonAutoRefreshConfiguration RefreshConfiguration
        {
            // The JSON key differs from the property name. Renaming the property keeps saved files
            // readable, but changing the key does not.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the parameterColumns.
        /// </summary>
        /// <value>The parameterColumns.</value>
        [JsonProperty("parameterColumns")]
        public JsonParameterColumn[] ParameterColumns
        {
            // Null when the key is absent from the file.
            get;
            set;
        }

        #endregion
    }
}
