using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents the JSON representation of item template (the content of .itm file)
    /// </summary>
    [JsonObject]
    public class JsonItemTemplate
    {
        #region "Public properties"

        /// <summary>
        /// Gets or sets the template.
        /// </summary>
        /// <value>The template.</value>
        [JsonProperty("template")]
        public object Template
        {
            // Declared as object, so the concrete JSON class is recovered only from the $type
            // entry written with TypeNameHandling.Auto.
            get;
            set;
        }

        #endregion
    }
}
