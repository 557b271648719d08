/*
 * Carries a schema name, a table name and an extract-mode flag.
 */
using System;

namespace Syncfusion.Dashboard.Core.Connection
{
    public class SchemaDetails
    {
        public string schemaName { get; set; }
        public string tableName { get; set; }
        public Boolean isExtractMode { get; set; }
    }
}
