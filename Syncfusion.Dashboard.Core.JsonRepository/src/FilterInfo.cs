/*
 * Models conditions as and/or trees in Json.NET form. JsonAndOrRoot<T> holds the top-level
 * JsonAndOrElement<T> nodes, and each node can hold a leaf element, nested sub-elements and an
 * AndOrOperator, so conditions nest to any depth. JsonAndOrFilter fixes the leaf type to
 * JsonFilterInfo and adds an index order, while JsonFilterInfo describes one condition through its
 * column, value, conversion and several FunctionType settings. The same generic tree also serves
 * join conditions with JsonJoinOn leaves.
 */
namespace Syncfusion.Dashboard.Core.JsonRepository
{
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Core;
    using Syncfusion.Dashboard.Core.Connection;

    /// <summary>
    /// The class constraint keeps T a reference type, so Element can be null on nodes that only
    /// group sub-elements; nothing here stops a node from having both.
    /// </summary>
    [JsonObject]
    public sealed class JsonAndOrElement<T> where T : class
    {
        [JsonProperty("subElements")]
        public JsonAndOrElement<T>[] SubElements { get; set; }

        [JsonProperty("element")]
        public T Element { get; set; }

        [JsonProperty("operator")]
        public AndOrOperator Operator { get; set; }
    }

    [JsonObject]
    public class JsonAndOrFilter : JsonAndOrRoot<JsonFilterInfo>
    {
        [JsonProperty("indexorder")]
        public int IndexOrder { get; set; }
    }

    [JsonObject]
    public class JsonAndOrRoot<T> where T : class
    {
        /// <summary>
        /// The C# name Elements maps to the JSON key conditions.
        /// </summary>
        [JsonProperty("conditions")]
        public JsonAndOrElement<T>[] Elements { get; set; }
    }

    [JsonObject]
    public sealed class JsonFilterInfo
    {
        [JsonProperty("operator")]
        public FunctionType Operator { get; set; }

        [JsonProperty("hasEmpty")]
        public bool HasEmpty { get; set; }

        [JsonProperty("ishierarchicalfilter")]
        public bool IsHierarchicalFilter { get; set; }

        [JsonProperty("hasNull")]
        public bool HasNull { get; set; }

        /// <summary>
        /// Operator, FilterType and FilterCatagory all share the FunctionType enum; unless a string
        /// enum converter is configured they are stored as numbers, so reordering that enum changes
        /// what stored filters mean.
        /// </summary>
        [JsonProperty("filterType")]
        public FunctionType FilterType { get; set; }

        [JsonProperty("filterCatagory")]
        public FunctionType FilterCatagory { get; set; }

        [JsonProperty("rank")]
        public int Rank { get; set; }

        [JsonProperty("order")]
        public QueryOrder Order { get; set; }

        [JsonProperty("columnInfo")]
        public JsonInnerColumnInfo ColumnInfo { get; set; }

        [JsonProperty("value")]
        public JsonValueInfo Value { get; set; }

        [JsonProperty("conversion")]
        public JsonConversionInfo Conversion { get; set; }

        /// <summary>
        /// Nullable here, while JsonInnerColumnInfo.Format is not and sits beside a separate
        /// IsFormat flag instead.
        /// </summary>
        [JsonProperty("format")]
        public FunctionType? Format { get; set; }
    }

    [JsonObject]
    public sealed class JsonInnerColumnInfo
    {
        [JsonProperty("tableIdentifier")]
        public string TableIdentifier { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("sourceQueryField")]
        public JsonQueryField SourceQueryField { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Format below is non-nullable and always reads back with some value; IsFormat is the
        /// separate flag stored beside it.
        /// </summary>
        [JsonProperty("isFormat")]
        public bool IsFormat { get; set; }

        [JsonProperty("format")]
        public FunctionType Format { get; set; }
    }
}
