/*
 * Builds the MySqlConnector connection that DbDataExtension opens for every query. The parts of
 * ConnectionString are replaced by any properties that are set, and the foreign keys are read
 * without a join.
 */
using System.Data.Common;
using MySqlConnector;

namespace Syncfusion.Dashboard.Web.Serialization.Data
{
    /// <summary>
    /// MySQL, MariaDB and their cloud variants through MySqlConnector. A MySQL schema is a database, so the schema
    /// is that of the connection's database.
    /// </summary>
    public class MySQLExtension : DbDataExtension
    {
        protected override string DatabasesQuery => "SELECT SCHEMA_NAME AS name FROM INFORMATION_SCHEMA.SCHEMATA";

        /// <summary>
        /// When no database is selected, DATABASE() is NULL; a comparison with NULL is never true,
        /// so the schema comes back empty.
        /// </summary>
        protected override string SchemaFilter => "{0} = DATABASE()";

        /// <summary>
        /// MySQL's KEY_COLUMN_USAGE carries the REFERENCED_* columns itself, so rows with a
        /// referenced table are the foreign key columns. The aliases match the names the base query
        /// returns.
        /// </summary>
        protected override string ForeignKeysQuery =>
            "SELECT TABLE_SCHEMA AS Table_Schema, TABLE_NAME AS Table_Name, COLUMN_NAME AS Table_Field, CONSTRAINT_NAME AS Table_Key, " +
            "REFERENCED_COLUMN_NAME AS Table_Rfield, REFERENCED_TABLE_SCHEMA AS Table_Rschma, REFERENCED_TABLE_NAME AS Table_Rname " +
            "FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE REFERENCED_TABLE_NAME IS NOT NULL AND " + Filter("TABLE_SCHEMA");

        protected override DbConnection CreateConnection()
        {
            var builder = new MySqlConnectionStringBuilder(ConnectionString ?? string.Empty);
            if (!string.IsNullOrEmpty(ServerName))
                builder.Server = ServerName;
            if (!string.IsNullOrEmpty(Port))
                builder.Port = uint.Parse(Port);
            if (!string.IsNullOrEmpty(Database))
                builder.Database = Database;
            if (!string.IsNullOrEmpty(Username))
                builder.UserID = Username;
            if (!string.IsNullOrEmpty(Password))
                builder.Password = Password;
            if (ConnectionTimeout > 0)
                builder.ConnectionTimeout = (uint)ConnectionTimeout;
            return new MySqlConnection(builder.ConnectionString);
        }
    }
}
