namespace Syncfusion.Dashboard.Web.Data.Handler.Model
{
    using System.Collections.Generic;
    using Syncfusion.Dashboard.Core.Connection;

    /// <summary>
    /// The schema read from a source: its tables and their columns, or why it could not be read.
    /// </summary>
    public class PopulateSchemaOperationResult
    {
        /// <summary>
        /// Gets or sets a value indicating whether the schema was read.
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// Gets or sets the reason the schema could not be read.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the tables, each with its columns in ColumnSchemaInfoCollection.
        /// </summary>
        public List<TableSchemaInfo> TableSchemaInfo { get; set; } = new List<TableSchemaInfo>();

        /// <summary>
        /// Gets or sets the tables as a flat list (without columns), for the table picker.
        /// </summary>
        public List<TableSchemaInfo> TableSchemaList { get; set; } = new List<TableSchemaInfo>();

        /// <summary>
        /// Gets or sets the names of the tables.
        /// </summary>
        public List<string> TableList { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets a value indicating whether preview rows are given.
        /// </summary>
        public bool HasPreviewData { get; set; }

        /// <summary>
        /// Gets or sets the preview rows per table name.
        /// </summary>
        public Dictionary<string, List<Dictionary<string, object>>> PreviewDataList { get; set; }

        /// <summary>
        /// Gets or sets the schema of the previewed tables.
        /// </summary>
        public List<TableSchemaInfo> PreviewSchemaListInfo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the schema is nested and shown as a tree.
        /// </summary>
        public bool HasTreeView { get; set; }
    }
}
