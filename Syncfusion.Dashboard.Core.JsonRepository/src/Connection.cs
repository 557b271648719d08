/*
 * Declares the Json.NET data shapes for stored connections and their buffer bookkeeping; the
 * classes hold data only and carry no logic. JsonConnectionBase supplies the shared id, name,
 * plugin id, validation rule, selected tables and tag, and both the buffer and the non-relational
 * connection types extend it. JsonBufferUpdateManager ties source and target connection ids to
 * per-table timestamps through JsonConnectionTimeStamp and JsonTimeStampInfo, alongside a default
 * buffer and a default JsonTimeValidationRule. Every property is mapped by an explicit
 * JsonProperty key, so renaming a C# property keeps the stored format while changing a key string
 * breaks existing files.
 */
namespace Syncfusion.Dashboard.Core.JsonRepository
{
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Core;
    using Syncfusion.Dashboard.Core.Connection;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Adds no members to JsonConnectionBase; only its type sets buffer slots such as Buffer and
    /// DefaultBuffer apart from other connections.
    /// </summary>
    [JsonObject]
    public class JsonBufferConnectionBase : JsonConnectionBase { }

    [JsonObject]
    public sealed class JsonBufferUpdateManager
    {
        [JsonProperty("bufferConnections")]
        public JsonConnectionTimeStamp[] BufferConnections { get; set; }

        [JsonProperty("defaultBuffer")]
        public JsonBufferConnectionBase DefaultBuffer { get; set; }

        [JsonProperty("defaultValidationRule")]
        public JsonTimeValidationRule DefaultValidationRule { get; set; }
    }

    [JsonObject]
    public sealed class JsonConnectionTimeStamp
    {
        [JsonProperty("source")]
        public string SourceId { get; set; }

        [JsonProperty("target")]
        public string TargetId { get; set; }

        /// <summary>
        /// Each entry pairs a table name with a DateTime; nothing here prevents two entries for the
        /// same table.
        /// </summary>
        [JsonProperty("timestamps")]
        public JsonTimeStampInfo[] TimeStamps { get; set; }
    }

    [JsonObject]
    public class JsonNonRelationalConnection : JsonConnectionBase
    {
        [JsonProperty("buffer")]
        public JsonBufferConnectionBase Buffer { get; set; }
    }

    [JsonObject]
    public class JsonConnectionBase
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("pluginUID")]
        public Guid PluginUID { get; set; }

        [JsonProperty("validationrule")]
        public JsonTimeValidationRule ValidationRule { get; set; }

        [JsonProperty("selectedTablesInfo")]
        public List<string> SelectedTablesInfo { get; set; }

        /// <summary>
        /// Declared as object, so after reading it holds whatever Json.NET builds for untyped data,
        /// such as a JObject for a nested object, rather than a domain type.
        /// </summary>
        [JsonProperty("tag")]
        public object Tag { get; set; }
    }

    [JsonObject]
    public sealed class JsonFileConnectionInfo
    {
        [JsonProperty("filePath")]
        public string FilePath { get; set; }

        [JsonProperty("extensionFilter")]
        public string ExtensionFilter { get; set; }

        [JsonProperty("multiSelect")]
        public bool MultiSelect { get; set; }

        [JsonProperty("checkIfExists")]
        public bool CheckIfExists { get; set; }
    }

    [JsonObject]
    public sealed class JsonTimeStampInfo
    {
        [JsonProperty("table")]
        public string Table { get; set; }

        [JsonProperty("timestamp")]
        public DateTime TimeStamp { get; set; }
    }

    [JsonObject]
    public sealed class JsonTimeValidationRule
    {
        [JsonProperty("value")]
        public int Value { get; set; }

        /// <summary>
        /// Value is a count of Unit; IsEnabled is stored apart, so switching the rule off keeps its
        /// Value and Unit.
        /// </summary>
        [JsonProperty("unit")]
        public TimeUnit Unit { get; set; }

        [JsonProperty("enabled")]
        public bool IsEnabled { get; set; }
    }
}
