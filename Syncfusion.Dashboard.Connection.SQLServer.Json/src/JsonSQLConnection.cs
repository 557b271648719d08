/*
 * Holds the JSON shape of a SQL Server connection. Newtonsoft.Json reads and writes each property
 * under the key named in its JsonProperty attribute, so those keys define the stored format.
 */
using Newtonsoft.Json;
using Syncfusion.Dashboard.Core.JsonRepository;

namespace Syncfusion.Dashboard.Connection.SQLServer.Json
{
    [JsonObject]
    public sealed class JsonSQLConnection : JsonBufferConnectionBase
    {
        [JsonProperty("datasource")]
        public string DataSource { get; set; }
        
        [JsonProperty("initialCatalog")]
        public string InitialCatalog { get; set; }

        [JsonProperty("integratedSecurity")]
        public bool IntegratedSecurity { get; set; }

        [JsonProperty("username")]
        public string UserName { get; set; }

        /// <summary>
        /// The password is kept here exactly as set.
        /// </summary>
        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("commandTimeout")]
        public int CommandTimeout { get; set; }
    }
}
