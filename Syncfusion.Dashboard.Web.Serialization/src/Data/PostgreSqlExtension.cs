using System.Data.Common;
using Npgsql;

namespace Syncfusion.Dashboard.Web.Serialization.Data
{
    /// <summary>
    /// PostgreSQL, Redshift and their cloud variants through Npgsql. Without a database the connection goes to
    /// "postgres", so the databases can be listed before one is chosen.
    /// </summary>
    public class PostgreSqlExtension : DbDataExtension
    {
        protected override string DatabasesQuery => "SELECT datname AS name FROM pg_database WHERE datallowconn AND NOT datistemplate";

        protected override string SchemaFilter => "{0} NOT IN ('pg_catalog', 'information_schema')";

        protected override DbConnection CreateConnection()
        {
            var builder = new NpgsqlConnectionStringBuilder(ConnectionString ?? string.Empty);
            if (!string.IsNullOrEmpty(ServerName))
                builder.Host = ServerName;
            if (!string.IsNullOrEmpty(Port))
                builder.Port = int.Parse(Port);
            if (!string.IsNullOrEmpty(Database))
                builder.Database = Database;
            if (string.IsNullOrEmpty(builder.Database))
                builder.Database = "postgres";
            if (!string.IsNullOrEmpty(Username))
                builder.Username = Username;
            if (!string.IsNullOrEmpty(Password))
                builder.Password = Password;
            if (ConnectionTimeout > 0)
                builder.Timeout = ConnectionTimeout;
            return new NpgsqlConnection(builder.ConnectionString);
        }
    }
}
