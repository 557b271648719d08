namespace Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters
{
    using Npgsql;

    /// <summary>
    /// A PostgreSQL database (the intermediate database on PostgreSQL).
    /// </summary>
    public class PostgreSqlConnectParameters
    {
        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        public NpgsqlConnectionStringBuilder ConnectionStringBuilder { get; set; }
    }
}
