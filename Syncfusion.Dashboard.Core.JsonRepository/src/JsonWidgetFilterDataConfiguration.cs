using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents a json representation of <see cref="Widget.WidgetFilterDataConfiguration"/>
    /// </summary>
    [JsonObject]
    public class JsonWidgetFilterDataConfiguration : JsonWidgetDataConfiguration
    {
        #region "Public methods"

        /// <summary>
        /// Gets or sets a value indicating whether this instance use variable.
        /// </summary>
        /// <value><c>true</c> if this instance use variable; otherwise, <c>false</c>.</value>
        [JsonProperty("useVariable")]
        public bool UseVariable
        {
            // Only present in files where the data configuration was saved as this subclass. A
            // missing key reads as false.
            get;
            set;
        }

        #endregion
    }
}
