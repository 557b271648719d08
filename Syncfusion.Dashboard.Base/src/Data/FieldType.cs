/*
 * Field kinds, with None as 0; only Measure and Dimension carry lowercase JsonProperty names.
 */
using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Base.Data
{
    public enum FieldType
    {
        None,
        [JsonProperty(PropertyName = "measure")]
        Measure,
        [JsonProperty(PropertyName = "dimension")]
        Dimension,
        CalculatedMeasure,
        CalculatedDimension,
        DateTime,
        KPI
    }
}
