using Newtonsoft.Json;
using Syncfusion.Dashboard.Core.Variable;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents tje JSON representation of <see cref="VariableBinding"/>
    /// </summary>
    [JsonObject]
    public sealed class JsonVariableBinding
    {
        #region "Public properties"

        /// <summary>
        /// Gets or sets the sender id.
        /// </summary>
        /// <value>The sender id.</value>
        [JsonProperty("sender")]
        public string SenderId
        {
            // Stored as a plain id string, not as an object reference.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        [JsonProperty("key")]
        public string Key
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the type of the binding.
        /// </summary>
        /// <value>The type of the binding.</value>
        [JsonProperty("type")]
        public VariableBindingType BindingType
        {
            // With no converter attached, the enum is written as its number. Reordering
            // VariableBindingType members changes what saved files mean.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>true if this instance is enabled; otherwise, false.</value>
        [JsonProperty("enabled")]
        public bool IsEnabled
        {
            // A missing key reads back as false, so the binding loads disabled.
            get;
            set;
        }

        #endregion
    }
}
