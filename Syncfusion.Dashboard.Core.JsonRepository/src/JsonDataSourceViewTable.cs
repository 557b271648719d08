namespace Syncfusion.Dashboard.Core.JsonRepository
{
    using Newtonsoft.Json;

    /// <summary>
    /// Represents the JsonModel for data source view table.
    /// </summary>
    [JsonObject]
    public sealed class JsonDataSourceViewTable : JsonDataSourceTable
    {
    }
}
