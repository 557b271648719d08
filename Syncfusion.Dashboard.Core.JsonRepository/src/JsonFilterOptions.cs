using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents a json representation of <see cref="FilterOptions"/>
    /// </summary>
    [JsonObject]
    public class JsonFilterOptions
    {
        #region "Public methods"

        /// <summary>
        /// Gets or sets a value indicating whether [enable hierarchical filtering].
        /// </summary>
        /// <value><c>true</c> if [enable hierarchical filtering]; otherwise, <c>false</c>.</value>
        [JsonProperty("hierarchicalFiltering")]
        public bool EnableHierarchicalFiltering
        {
            // The JSON keys in this class are short forms that differ from the property names.
            // Saved files depend on the keys, so the attribute strings must stay unchanged.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ignore filter action].
        /// </summary>
        /// <value><c>true</c> if [ignore filter action]; otherwise, <c>false</c>.</value>
        [JsonProperty("ignoreFilter")]
        public bool IgnoreFilterActions
        {
            // Stored as "ignoreFilter". Every flag in this class reads back as false when its key
            // is missing.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [act as master].
        /// </summary>
        /// <value><c>true</c> if [act as master]; otherwise, <c>false</c>.</value>
        [JsonProperty("master")]
        public bool ActAsMaster
        {
            // Stored as "master".
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show act as master].
        /// </summary>
        /// <value><c>true</c> if [show act as master]; otherwise, <c>false</c>.</value>
        [JsonProperty("showActAsMaster")]
        public bool ShowActAsMaster { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show ignore filter].
        /// </summary>
        /// <value><c>true</c> if [show ignore filter]; otherwise, <c>false</c>.</value>
        [JsonProperty("showAllowFilter")]
        public bool ShowAllowFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show hierarchical filtering].
        /// </summary>
        /// <value><c>true</c> if [show hierarchical filtering]; otherwise, <c>false</c>.</value>
        [JsonProperty("showHierarchicalFiltering")]
        public bool ShowHierarchicalFiltering
        {
            // Each Show* flag is stored apart from the setting it names, so the two round-trip
            // independently.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [allow filter].
        /// </summary>
        /// <value><c>true</c> if [allow filter]; otherwise, <c>false</c>.</value>
        [JsonProperty("allowFilter")]
        public bool AllowFilter
        {
            // Not the same value as ShowAllowFilter, which is stored under "showAllowFilter",
            // while this one uses "allowFilter".
            get;
            set;
        }
        #endregion
    }
}
