/*
 * Holds the building blocks that query fields and joins refer to: free-text custom expressions,
 * untyped expression trees, references to a field in a given table and connection, and string
 * values with a variable flag.
 */
namespace Syncfusion.Dashboard.Core.JsonRepository
{
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Core;
    using Syncfusion.Dashboard.Core.Connection;
    using System.Collections.Generic;

    [JsonObject]
    public class JsonCustomExpressionField
    {
        /// <summary>
        /// Expression, DisplayText and FormattedExpression are three independent strings; nothing
        /// here keeps them in step when one changes.
        /// </summary>
        [JsonProperty("expression")]
        public string Expression { get; set; }

        [JsonProperty("displayText")]
        public string DisplayText { get; set; }

        [JsonProperty("formattedExpression")]
        public string FormattedExpression { get; set; }

        /// <summary>
        /// HasFieldName is stored apart from FieldName, so the flag and the list can disagree if a
        /// writer sets only one of them.
        /// </summary>
        [JsonProperty("hasFieldName")]
        public bool HasFieldName { get; set; }

        [JsonProperty("fieldName")]
        public List<string> FieldName { get; set; }

        [JsonProperty("isAggregation")]
        public bool IsAggregation { get; set; }
    }

    [JsonObject]
    public sealed class JsonExpressionField
    {
        /// <summary>
        /// Typed as object so Json.NET keeps any nested shape; after reading it holds a JToken or
        /// primitive rather than a typed expression class.
        /// </summary>
        [JsonProperty("expression")]
        public object Expression { get; set; }
    }

    [JsonObject]
    public sealed class JsonFieldReferenceInfo
    {
        [JsonProperty("field")]
        public string FieldId { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("table")]
        public string TableId { get; set; }

        [JsonProperty("connection")]
        public string ConnectionId { get; set; }

        [JsonProperty("format")]
        public FunctionType? Format { get; set; }

        [JsonProperty("conversion")]
        public JsonConversionInfo Conversion { get; set; }
    }

    [JsonObject]
    public sealed class JsonValueInfo
    {
        /// <summary>
        /// Value below is kept as a string whatever type it is later used as; IsVariable is stored
        /// alongside it.
        /// </summary>
        [JsonProperty("isVariable")]
        public bool IsVariable { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
