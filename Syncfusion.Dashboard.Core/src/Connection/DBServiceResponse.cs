/*
 * Plain data holders for a database service reply: a status flag, a message, untyped data and
 * table payloads, and a schema name with its table names.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    using System.Collections.Generic;
    using System.Web.Script.Serialization;

    public class DBServiceResponse
    {
        public bool Status { get; set; }
        public string Message { get; set; }
        public object Data { get; set; }
        public object Table { get; set; }
        public DBStatus result { get; set; }
    }

    public class DBStatus
    {
        private string schemaName;

        public string SchemaName
        {
            get { return schemaName; }
            set { schemaName = value; }
        }

        /// <summary>
        /// Stays null until assigned, because the getter creates no list.
        /// </summary>
        private List<string> tableCollection;

        public List<string> TableCollection
        {
            get { return tableCollection; }
            set { tableCollection = value; }
        }
    }
}
