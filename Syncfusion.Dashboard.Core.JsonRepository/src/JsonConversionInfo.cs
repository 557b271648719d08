/*
 * Records the SimplifiedDataType a value is converted to; queries, filters and field references
 * share it.
 */
namespace Syncfusion.Dashboard.Core.JsonRepository
{
    using Newtonsoft.Json; 
    using Syncfusion.Dashboard.Core;

    [JsonObject]
    public sealed class JsonConversionInfo
    {
        [JsonProperty("outputType")]
        public SimplifiedDataType OutputType { get; set; }
    }
}
