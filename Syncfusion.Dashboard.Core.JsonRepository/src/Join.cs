/*
 * Stores table joins: JsonDataTableJoinInfo names the left and right tables by identifier, sets a
 * JoinType and holds an and/or tree of JsonJoinOn conditions. Each condition holds two field
 * references and a FunctionType operator, along with an IsValueBased flag and a string Value.
 */
namespace Syncfusion.Dashboard.Core.JsonRepository
{
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Core.Connection; 
    using System;

    [JsonObject]
    public sealed class JsonDataTableJoinInfo
    {
        [JsonProperty("type")]
        public JoinType Type { get; set; }

        [JsonProperty("joinOn")]
        public JsonAndOrRoot<JsonJoinOn> JoinOn { get; set; }

        [JsonProperty("leftTableIdentifier")]
        public string LeftTableIdentifier { get; set; }

        [JsonProperty("rightTableIdentifier")]
        public string RightTableIdentifier { get; set; }
    }

    [JsonObject]
    public sealed class JsonJoinOn
    {
        [JsonProperty("field1")]
        public JsonFieldReferenceInfo Field1 { get; set; }

        [JsonProperty("field2")]
        public JsonFieldReferenceInfo Field2 { get; set; }

        [JsonProperty("operator")]
        public FunctionType Operator { get; set; }

        /// <summary>
        /// Value below is held as a string whatever the data types of Field1 and Field2 are.
        /// </summary>
        [JsonProperty("isValueBased")]
        public bool IsValueBased { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
