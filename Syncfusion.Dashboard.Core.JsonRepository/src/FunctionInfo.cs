/*
 * Describes function calls by argument count: each class adds one more JsonExpressionField
 * argument to the class it derives from, so JsonThreeArgsFunctionInfo carries Arg1, Arg2 and Arg3
 * plus the FunctionType from the base.
 */
namespace Syncfusion.Dashboard.Core.JsonRepository
{
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Core;
    using Syncfusion.Dashboard.Core.Connection;

    [JsonObject]
    public class JsonFunctionInfo
    {
        [JsonProperty("type")]
        public FunctionType Type { get; set; }
    }

    [JsonObject]
    public class JsonOneArgFunctionInfo : JsonFunctionInfo
    {
        /// <summary>
        /// Each argument wraps an untyped Expression object, so nested content reads back as
        /// Json.NET tokens.
        /// </summary>
        [JsonProperty("arg1")]
        public JsonExpressionField Arg1 { get; set; }
    }

    [JsonObject]
    public class JsonThreeArgsFunctionInfo : JsonTwoArgsFunctionInfo
    {
        [JsonProperty("arg3")]
        public JsonExpressionField Arg3 { get; set; }
    }

    [JsonObject]
    public class JsonTwoArgsFunctionInfo : JsonOneArgFunctionInfo
    {
        [JsonProperty("arg2")]
        public JsonExpressionField Arg2 { get; set; }
    }
}
