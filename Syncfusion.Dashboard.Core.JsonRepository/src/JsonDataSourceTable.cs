namespace Syncfusion.Dashboard.Core.JsonRepository
{
    using Newtonsoft.Json;

    /// <summary>
    /// Represents the JsonModel for data source table.
    /// </summary>
    [JsonObject]
    public class JsonDataSourceTable
    {
        /// <summary>
        /// Gets or sets the Id for data source table.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the Name for data source table.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the ConnectionId for data source table.
        /// </summary>
        [JsonProperty("connection")]
        public string ConnectionId { get; set; }

        /// <summary>
        /// Gets or sets the Fields for data source table.
        /// </summary>
        [JsonProperty("fields")]
        public JsonDataSourceField[] Fields { get; set; }

        /// <summary>
        /// Gets or sets the Bounds for data source table.
        /// </summary>
        [JsonProperty("bounds")]
        public JsonDataSourceTableBounds Bounds { get; set; }

        /// <summary>
        /// Gets or sets the Schema for data source table.
        /// </summary>
        [JsonProperty("schema")]
        public string Schema { get; set; }

        /// <summary>
        /// Gets or sets the IsShared for data source table.
        /// </summary>
        [JsonProperty("isShared")]
        public bool IsShared { get; set; }

        /// <summary>
        /// Gets or sets the Source item id for data source table.
        /// </summary>
        [JsonProperty("sourceId")]
        public string SourceId { get; set; }

        /// <summary>
        /// Gets or sets the Alias for data source table.
        /// </summary>
        [JsonProperty("alias")]
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets the NestedColumnInfo for data source table.
        /// </summary>
        [JsonProperty("nestedColumnInfo")]
        public JsonDataSourceField[] NestedColumnInfo { get; set; }
    }

    /// <summary>
    /// Represents class to store data source table bounds.
    /// </summary>
    public class JsonDataSourceTableBounds
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the X value for data source table bounds.
        /// </summary>
        [JsonProperty("x")]
        public double X { get; set; }

        /// <summary>
        /// Gets or sets the Y value for data source table bounds.
        /// </summary>
        [JsonProperty("y")]
        public double Y { get; set; }

        /// <summary>
        /// Gets or sets the Width for data source table bounds.
        /// </summary>
        [JsonProperty("width")]
        public double Width { get; set; }

        /// <summary>
        /// Gets or sets the Height for data source table bounds.
        /// </summary>
        [JsonProperty("height")]
        public double Height { get; set; }

        #endregion
    }
}
