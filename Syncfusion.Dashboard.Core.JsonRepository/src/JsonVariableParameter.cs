using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents json representation of Variable Parameter
    /// </summary>
    [JsonObject]
    public sealed class JsonVariableParameter
    {
        #region "Public properties"

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [JsonProperty("id")]
        public string Id
        {
            // Stored as text. Uniqueness is not checked here.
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
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [JsonProperty("type")]
        public SimplifiedDataType Type
        {
            // Saved as a number, so SimplifiedDataType member order must stay stable.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can return multiple values.
        /// </summary>
        /// <value><c>true</c> if this instance can return multiple values; otherwise, <c>false</c>.</value>
        [JsonProperty("multiple")]
        public bool CanReturnMultipleValues
        {
            // Stored under the short key "multiple".
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [allow URL values].
        /// </summary>
        /// <value><c>true</c> if [allow URL values]; otherwise, <c>false</c>.</value>
        [JsonProperty("allowUrlValues")]
        public bool AllowUrlValues
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default values.
        /// </summary>
        /// <value>The default values.</value>
        [JsonProperty("defaultValues")]
        public string[] DefaultValues
        {
            // Defaults are kept as strings whatever Type says. A missing key gives null.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the bindings.
        /// </summary>
        /// <value>The bindings.</value>
        [JsonProperty("bindings")]
        public JsonVariableBinding[] Bindings
        {
            // Null when the key is absent.
            get;
            set;
        }

        #endregion
    }
}
