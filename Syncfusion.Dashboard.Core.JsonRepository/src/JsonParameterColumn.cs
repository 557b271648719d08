namespace Syncfusion.Dashboard.Core.JsonRepository
{
    using Newtonsoft.Json;

    using Syncfusion.Dashboard.Core.Connection;

    /// <summary>
    /// Represents the JsonModel for Parameter columns item.
    /// </summary>
    [JsonObject]
    public sealed class JsonParameterColumn
    {
        /// <summary>
        /// Gets or sets the DatasourceId for JsonParameterColumn.
        /// </summary>
        [JsonProperty]
        public string DatasourceId { get; set; }

        /// <summary>
        /// Gets or sets the ColumnList for JsonParameterColumn.
        /// </summary>
        [JsonProperty]
        public JsonParameterColumnItem[] ColumnList { get; set; }

        /// <summary>
        /// Gets or sets the Id for JsonParameterColumn.
        /// </summary>
        public string Id { get; set; }
    }

    /// <summary>
    /// Represents the JsonModel for Parameter columns item.
    /// </summary>
    [JsonObject]
    public class JsonParameterColumnItem
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the DateFormat for JsonParameterColumnItem.
        /// </summary>
        [JsonProperty]
        public FunctionType DateFormat { get; set; }

        /// <summary>
        /// Gets or sets the SummaryType for JsonParameterColumnItem.
        /// </summary>
        [JsonProperty]
        public FunctionType SummaryType { get; set; }

        /// <summary>
        /// Gets or sets the ColumnName for JsonParameterColumnItem.
        /// </summary>
        [JsonProperty]
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the ColumnType for JsonParameterColumnItem.
        /// </summary>
        [JsonProperty]
        public FunctionType ColumnType { get; set; }

        /// <summary>
        /// Gets or sets the MatchText for JsonParameterColumnItem.
        /// </summary>
        [JsonProperty]
        public string MatchText { get; set; }

        /// <summary>
        /// Gets or sets the Id for JsonParameterColumnItem.
        /// </summary>
        public string Id { get; set; }
        #endregion
    }
}
