/*
 * Extends the query table with programmability details: the target id and type, the declaration
 * fields, and parameters that each carry an id, a value and a data type.
 */
namespace Syncfusion.Dashboard.Core.JsonRepository
{
    using Newtonsoft.Json; 
    using Syncfusion.Dashboard.Core.Connection;
    using System;

    /// <summary>
    /// Unlike JsonDataSourceProgrammabilityParameter, it carries no table id and no IsNull flag.
    /// </summary>
    [JsonObject]
    public sealed class JsonQueryProgrammabilityParameter
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("value")]
        public JsonValueInfo Value { get; set; }

        [JsonProperty("type")]
        public JsonDataTypeInfo Type { get; set; }
    }

    [JsonObject]
    public sealed class JsonQueryProgrammabilityTable : JsonQueryTable
    {
        [JsonProperty("programmability")]
        public string ProgrammabilityId { get; set; }

        [JsonProperty("type")]
        public ProgrammabilityType Type { get; set; }

        [JsonProperty("declarationFields")]
        public JsonQueryDeclarationField[] DeclarationFields { get; set; }

        [JsonProperty("parameters")]
        public JsonQueryProgrammabilityParameter[] Parameters { get; set; }
    }
}
