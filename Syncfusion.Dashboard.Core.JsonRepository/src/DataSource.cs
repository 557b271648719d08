/*
 * Describes a stored data source in Json.NET form: JsonDataSource gathers its buffer connection,
 * tables, expression fields, main filters, table joins and permission flags. Fields reference
 * their tables through TableFullId strings and may carry the JsonQueryField they came from,
 * linking a data-source table to the query model. Table entries use JsonDataSourceTable or its
 * subclasses for custom query text and programmability objects. The subclass properties only
 * survive reading when the serializer is set up to know which subclass to create; otherwise
 * Json.NET builds the declared base type.
 */
namespace Syncfusion.Dashboard.Core.JsonRepository
{
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Core;
    using Syncfusion.Dashboard.Core.Connection;
    using System;
    using System.Collections.Generic;

    [JsonObject]
    public sealed class JsonDataSource
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Typed as JsonConnectionBase rather than JsonBufferConnectionBase, so any connection
        /// subtype can be assigned here when writing.
        /// </summary>
        [JsonProperty("buffer")]
        public JsonConnectionBase Buffer { get; set; }

        [JsonProperty("nestedColumnInfo")]
        public List<string> NestedColumnInfo { get; set; }

        [JsonProperty("tables")]
        public JsonDataSourceTable[] Tables { get; set; }

        [JsonProperty("selectedTableInfo")]
        public List<string> SelectedTableInfo { get; set; }

        [JsonProperty("expressions")]
        public JsonDataSourceExpressionField[] Expressions { get; set; }

        [JsonProperty("mainFilters")]
        public JsonDataSourceField[] MainFilters { get; set; }

        [JsonProperty("tableRelations")]
        public JsonDataTableJoinInfo[] TableRelations { get; set; }

        [JsonProperty("publishId")]
        public string PublishId { get; set; }

        /// <summary>
        /// Held as object, so a file read back yields Json.NET's untyped tokens here, not a
        /// JsonDataSource.
        /// </summary>
        [JsonProperty("originalDataSource")]
        public object OriginalDataSource { get; set; }

        /// <summary>
        /// The JSON key is spelled permissoion; stored files must use that exact key for Permission
        /// to be filled on reading.
        /// </summary>
        [JsonProperty("permissoion")]
        public JsonDataSourcePermission Permission { get; set; }
    }

    public class JsonDataSourceCustomQueryTable : JsonDataSourceTable
    {
        /// <summary>
        /// The query is kept as raw text under the lower-case key customquery; nothing here parses
        /// or checks it.
        /// </summary>
        [JsonProperty("customquery")]
        public string CustomQuery { get; set; }
    }

    [JsonObject]
    public sealed class JsonDataSourceExpressionField : JsonDataSourceField
    {
        /// <summary>
        /// Nullable, so an expression field without an aggregate reads back as null rather than as
        /// a default FunctionType member.
        /// </summary>
        [JsonProperty("aggregate")]
        public FunctionType? Aggregate { get; set; }

        [JsonProperty("fullId")]
        public string FullId { get; set; }
    }

    [JsonObject]
    public class JsonDataSourceField
    {
        /// <summary>
        /// The table's full id is stored as a plain string under the key table, the same key
        /// JsonQueryField uses for its TableId.
        /// </summary>
        [JsonProperty("table")]
        public string TableFullId { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("uniqueColumnName")]
        public string UniqueColumnName { get; set; }

        /// <summary>
        /// Unlike the other keys this one starts with an upper-case letter, and files written by
        /// this class carry it that way.
        /// </summary>
        [JsonProperty("ParentFieldId")]
        public string ParentFieldId { get; set; }

        [JsonProperty("queryField")]
        public JsonQueryField SourceQueryField { get; set; }

        /// <summary>
        /// Plain int, so a file that omits filterranklimit reads back as 0.
        /// </summary>
        [JsonProperty("filterranklimit")]
        public int FilterRankLimit { get; set; }

        [JsonProperty("format")]
        public JsonFormatOptions Format { get; set; }
    }

    /// <summary>
    /// Four independent flags; nothing here makes write, schedule or delete imply read.
    /// </summary>
    [JsonObject]
    public class JsonDataSourcePermission
    {
        [JsonProperty("canRead")]
        public bool CanRead { get; set; }

        [JsonProperty("canWrite")]
        public bool CanWrite { get; set; }

        [JsonProperty("canSchedule")]
        public bool CanSchedule { get; set; }

        [JsonProperty("canDelete")]
        public bool CanDelete { get; set; }
    }

    [JsonObject]
    public sealed class JsonDataSourceProgrammabilityParameter
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("type")]
        public JsonDataTypeInfo Type { get; set; }

        [JsonProperty("table")]
        public string TableFullId { get; set; }

        /// <summary>
        /// IsNull is stored apart from Value, so a parameter can be marked null while still
        /// carrying a Value object.
        /// </summary>
        [JsonProperty("isNull")]
        public bool IsNull { get; set; }

        [JsonProperty("value")]
        public JsonValueInfo Value { get; set; }
    }

    [JsonObject]
    public sealed class JsonDataSourceProgrammabilityTable : JsonDataSourceTable
    {
        [JsonProperty("programmability")]
        public string ProgrammabilityId { get; set; }

        [JsonProperty("type")]
        public ProgrammabilityType Type { get; set; }

        /// <summary>
        /// Each parameter carries its own data type and value, and points to its table by
        /// TableFullId.
        /// </summary>
        [JsonProperty("parameters")]
        public JsonDataSourceProgrammabilityParameter[] Parameters { get; set; }
    }
}
