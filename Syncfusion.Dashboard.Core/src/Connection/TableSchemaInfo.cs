using System.Collections.Generic;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// One node of a source's schema tree (schema, table group, table, column or nested field);
    /// written into the data-source XML, so it keeps a public parameterless shape.
    /// </summary>
    public class TableSchemaInfo
    {
        /// <summary>
        /// Name of the node
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Name of the parent node
        /// </summary>
        public string ParentSchemaName { get; set; }

        /// <summary>
        /// Schema the node belongs to
        /// </summary>
        public string SchemaName { get; set; }

        /// <summary>
        /// Group of the node: Tables, Views or Procedures
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Data type of a column
        /// </summary>
        public string DataType { get; set; }

        public string FiniteArraySchemaType { get; set; }

        public bool HasChild { get; set; }

        public int InnerArrayCount { get; set; }

        public bool IsAnonymousSchema { get; set; }

        public string SchemaType { get; set; }

        public string ValueType { get; set; }

        /// <summary>
        /// Child nodes; starts empty, so children can be added without a null check
        /// </summary>
        public List<TableSchemaInfo> ColumnSchemaInfoCollection { get; set; } = new List<TableSchemaInfo>();
    }
}
