namespace Syncfusion.Dashboard.Web.Data.Handler.Model
{
    /// <summary>
    /// Where a data source's extracted tables live: the intermediate database and the schema.
    /// </summary>
    public class WebDataSourceTargetConnection
    {
        /// <summary>
        /// Gets or sets the connection string of the intermediate database.
        /// </summary>
        public string TargetConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the schema holding the tables.
        /// </summary>
        public string SchemaName { get; set; }
    }
}
