namespace Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters
{
    using System.Data.SqlClient;

    /// <summary>
    /// A SQL Server database (the intermediate database on SQL Server).
    /// </summary>
    public class SqlConnectionParameters
    {
        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        public SqlConnectionStringBuilder ConnectionStringBuilder { get; set; }
    }
}
