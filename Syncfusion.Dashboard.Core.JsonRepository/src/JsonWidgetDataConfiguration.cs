using Newtonsoft.Json;
using Syncfusion.Dashboard.Core.Widget;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represent the JSON representation of <see cref="WidgetDataConfiguration"/>
    /// </summary>
    [JsonObject]
    public class JsonWidgetDataConfiguration
    {
        #region "Public properties"

        /// <summary>
        /// Gets or sets the supported data type.
        /// </summary>
        /// <value>The supported data type.</value>
        [JsonProperty("supportedDataTypes")]
        public WidgetSupportedDataItemType SupportedDataTypes
        {
            // Saved as the enum's number unless a converter is attached elsewhere.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the selected source id.
        /// </summary>
        /// <value>The selected source id.</value>
        [JsonProperty("sourceId")]
        public string SelectedSourceId
        {
            // Holds an id string, not a reference to the source.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the axes.
        /// </summary>
        /// <value>The axes.</value>
        [JsonProperty("axes")]
        public JsonWidgetFieldsContainer[] FieldsContainers
        {
            // The JSON key is "axes", not the property name. Each container carries its own Guid
            // id.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the filters.
        /// </summary>
        /// <value>The filters.</value>
        [JsonProperty("mainFilters")]
        public JsonWidgetMainFilter[] MainFilters
        {
            // Stored as "mainFilters". The array is null when the key is absent.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the filter options.
        /// </summary>
        /// <value>The filter options.</value>
        [JsonProperty("filterOptions")]
        public JsonFilterOptions FilterOptions
        {
            // Null when the key is absent, so readers must not assume the options exist.
            get;
            set;
        }

        #endregion
    }
}
