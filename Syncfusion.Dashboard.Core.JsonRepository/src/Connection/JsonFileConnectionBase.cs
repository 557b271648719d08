using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Core.JsonRepository.Connection
{
    /// <summary>
    /// Represents a json representation of <see cref="Connection.FileConnectionBase"/>
    /// </summary>
    [JsonObject]
    public class JsonFileConnectionBase
    {
        #region "Public properties"

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>The file path.</value>
        [JsonProperty("path")]
        public string FilePath
        {
            // Written under the JSON key "path". The string is stored as given, with no check that
            // the file exists.
            get;
            set;
        }

        #endregion
    }
}
