using System;
using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents a json representation of <see cref="Widget.WidgetFieldsContainer"/>
    /// </summary>
    [JsonObject]
    public class JsonWidgetFieldsContainer
    {
        #region "Public properties"

        /// <summary>
        /// Gets or sets the fields.
        /// </summary>
        /// <value>The fields.</value>
        [JsonProperty("fields")]
        public JsonDataSourceField[] Fields
        {
            // Null when the key is absent.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        [JsonProperty("id")]
        public Guid Id
        {
            // Written in the standard Guid string form. A malformed value fails deserialization.
            get;
            set;
        }

        #endregion
    }
}
