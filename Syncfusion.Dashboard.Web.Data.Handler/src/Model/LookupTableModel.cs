namespace Syncfusion.Dashboard.Web.Data.Handler.Model
{
    /// <summary>
    /// A row of the intermediate database's lookup table: a table extracted for a data source, and the schema it lives in.
    /// </summary>
    public class LookupTableModel
    {
        /// <summary>
        /// Gets or sets the data source the table was extracted for.
        /// </summary>
        public string DataSourceId { get; set; }

        /// <summary>
        /// Gets or sets the schema holding the table.
        /// </summary>
        public string SchemaName { get; set; }

        /// <summary>
        /// Gets or sets the table name.
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Gets or sets the refresh schedule of the published data source.
        /// </summary>
        public string ScheduleId { get; set; }
    }
}
