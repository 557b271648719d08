/*
 * Describes a query and writes its results as JSON. JsonQueryObject lists tables, each naming its
 * connection, plus fields and a row cap; each JsonQueryField points at its table through TableId
 * and carries its data type, conversion, ordering, sorting, expression or custom expression, and
 * an and/or filter. JsonQueryResultTableConverter is write-only: it turns a QueryResultTable, or
 * any sequence of QueryResultRow, into a JSON array with one object per row keyed by column name.
 */
namespace Syncfusion.Dashboard.Core.JsonRepository
{
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Core;
    using Syncfusion.Dashboard.Core.Connection;
    using System;
    using System.Collections.Generic;

    [JsonObject]
    public sealed class JsonQueryObject
    {
        [JsonProperty("tables")]
        public JsonQueryTable[] Tables { get; set; }

        [JsonProperty("fields")]
        public JsonQueryField[] Fields { get; set; }

        /// <summary>
        /// Plain int, so a file without maxRows reads back as 0.
        /// </summary>
        [JsonProperty("maxRows")]
        public int MaximumRows { get; set; }
    }

    [JsonObject]
    public class JsonQueryDeclarationField
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("type")]
        public JsonDataTypeInfo Type { get; set; }
    }

    [JsonObject]
    public sealed class JsonQueryField
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("table")]
        public string TableId { get; set; }

        [JsonProperty("isInResult")]
        public bool IsInResult { get; set; }

        [JsonProperty("alias")]
        public string Alias { get; set; }

        [JsonProperty("conversion")]
        public JsonConversionInfo Conversion { get; set; }

        [JsonProperty("type")]
        public JsonDataTypeInfo Type { get; set; }

        [JsonProperty("isExpressionField")]
        public bool IsExpressionField { get; set; }

        [JsonProperty("hasEmpty")]
        public bool HasEmpty { get; set; }

        [JsonProperty("hasNull")]
        public bool HasNull { get; set; }

        [JsonProperty("isTop")]
        public bool IsTop { get; set; }

        [JsonProperty("isCondition")]
        public bool IsCondition { get; set; }

        /// <summary>
        /// The C# name Distinct is stored under the key isDistinct.
        /// </summary>
        [JsonProperty("isDistinct")]
        public bool Distinct { get; set; }

        /// <summary>
        /// Order holds a QueryOrder value while Sorting holds a SortingBase object; both are
        /// written independently.
        /// </summary>
        [JsonProperty("order")]
        public QueryOrder Order { get; set; }

        [JsonProperty("sorting")]
        public SortingBase Sorting { get; set; }

        [JsonProperty("expression")]
        public JsonExpressionField Expression { get; set; }

        [JsonProperty("customExpression")]
        public JsonCustomExpressionField CustomExpression { get; set; }

        /// <summary>
        /// An and/or tree of JsonFilterInfo conditions attached to this field.
        /// </summary>
        [JsonProperty("filter")]
        public JsonAndOrFilter Filter { get; set; }
    }

    public class JsonQueryResultTableConverter : JsonConverter
    {
        /// <summary>
        /// Returning false makes Json.NET skip this converter when reading, so ReadJson is not
        /// reached through normal deserialization.
        /// </summary>
        public override bool CanRead
        {
            get { return false; }
        }

        /// <summary>
        /// Checks QueryResultTable first, then treats a null type as unconvertible, and accepts any
        /// type assignable to IEnumerable&lt;QueryResultRow&gt;, e.g. a List&lt;QueryResultRow&gt;
        /// or a row array.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            if (objectType == typeof(QueryResultTable))
                return true;
            if (objectType == null)
                return false;
            return typeof(IEnumerable<QueryResultRow>).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Throws on every call, in line with CanRead returning false.
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // With a null writer or serializer nothing at all is written, not even an empty array.
            if (writer != null && serializer != null)
            {
                writer.WriteStartArray();
                IEnumerable<QueryResultRow> rows = null;
                QueryResultTable table;
                // Takes the rows of a QueryResultTable; the check below runs afterwards, so a
                // value that is also a row sequence is enumerated directly instead of through
                // Rows.
                if ((table = value as QueryResultTable) != null)
                    rows = table.Rows;
                IEnumerable<QueryResultRow> enumrable;
                if ((enumrable = value as IEnumerable<QueryResultRow>) != null)
                    rows = enumrable;
                // A value of any other type leaves rows null, and the output is an empty array [].
                if (rows != null)
                {
                    // Each row becomes one object whose columns come from row.Table, the row's own
                    // table, not from the value passed in. Example: a table with columns Id and
                    // Name and rows (1, A) and (2, B) writes
                    // [{"Id":1,"Name":"A"},{"Id":2,"Name":"B"}].
                    foreach (QueryResultRow row in rows)
                    {
                        /* looping through rows */
                        writer.WriteStartObject();
                        /* looping through columns */
                        foreach (QueryResultColumn column in row.Table.Columns)
                        {
                            // Column names become keys as written; two columns with the same name
                            // give a repeated key within one object.
                            writer.WritePropertyName(column.ColumnName);
                            // Cell values go through the serializer, so its settings and other
                            // converters decide how dates, nulls and nested objects appear.
                            serializer.Serialize(writer, row.GetValue(column));
                        }
                        writer.WriteEndObject();
                    }
                }
                // Closes the array even when no rows were found, so any call with a writer and
                // serializer produces a complete JSON array.
                writer.WriteEndArray();
            }
        }
    }

    [JsonObject]
    public class JsonQueryTable
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("connection")]
        public string ConnectionId { get; set; }
    }

    [JsonObject]
    public sealed class JsonDataTypeInfo
    {
        /// <summary>
        /// Type holds the simplified data category; ConnectionTypeString is a raw string stored
        /// next to it and is not parsed here.
        /// </summary>
        [JsonProperty("type")]
        public SimplifiedDataType Type { get; set; }

        [JsonProperty("connectiontype")]
        public string ConnectionTypeString { get; set; }
    }
}
