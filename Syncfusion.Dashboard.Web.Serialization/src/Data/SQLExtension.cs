/*
 * Builds the SqlClient connection that DbDataExtension opens for every query, with any properties
 * that are set replacing parts of ConnectionString. It also lists the SQL Server instances that
 * can be found on the network.
 */
using System.Data;
using System.Data.Common;
using System.Data.Sql;
using System.Data.SqlClient;

namespace Syncfusion.Dashboard.Web.Serialization.Data
{
    /// <summary>
    /// SQL Server (and Azure SQL Data Warehouse) through System.Data.SqlClient.
    /// </summary>
    public class SQLExtension : DbDataExtension
    {
        protected override string DatabasesQuery => "SELECT name FROM sys.databases";

        /// <summary>
        /// The filter lets every schema through: Filter("TABLE_SCHEMA") gives "TABLE_SCHEMA IS NOT
        /// NULL".
        /// </summary>
        protected override string SchemaFilter => "{0} IS NOT NULL";

        protected override DbConnection CreateConnection()
        {
            var builder = new SqlConnectionStringBuilder(ConnectionString ?? string.Empty);
            if (!string.IsNullOrEmpty(ServerName))
                builder.DataSource = string.IsNullOrEmpty(Port) ? ServerName : ServerName + "," + Port;
            if (!string.IsNullOrEmpty(Database))
                builder.InitialCatalog = Database;
            // The flag can only turn integrated security on; when it is false, the connection
            // string's own setting stays.
            if (IntegratedSecurity)
                builder.IntegratedSecurity = true;
            if (!string.IsNullOrEmpty(Username))
                builder.UserID = Username;
            if (!string.IsNullOrEmpty(Password))
                builder.Password = Password;
            if (ConnectionTimeout > 0)
                builder.ConnectTimeout = ConnectionTimeout;
            return new SqlConnection(builder.ConnectionString);
        }

        /// <summary>
        /// The SQL Server instances visible on the network.
        /// </summary>
        public DataTable GetServerNames()
        {
            return SqlDataSourceEnumerator.Instance.GetDataSources();
        }
    }
}
