/*
 * Copies whole tables from a SQL Server, PostgreSQL or OLE DB database into a SQL Server or
 * PostgreSQL database. Both public copy methods run Copy. Copy opens both connections through Open
 * and makes sure the target schema exists. For each selected table it then reads every row into
 * memory, drops and recreates the target table with types from SqlType, and inserts the rows one
 * by one through Execute. ExtractSourceProvider only wraps a source builder.
 */
namespace Syncfusion.Dashboard.Sql.Extraction
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Linq;
    using Npgsql;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Sql.Extraction.Model;

    /// <summary>
    /// Copies the selected tables of a database (SQL Server, PostgreSQL or OLE DB) into the intermediate database (SQL Server or
    /// PostgreSQL), each as the table "table_schema" in the target's ParentSchemaName schema.
    /// </summary>
    public class ExtractProvider
    {
        /// <summary>
        /// Gets the source of an extraction, with its connection string made from the builder's parts when none is given.
        /// </summary>
        public ExtractSourceProvider GetSourceProviderInstance(ExtractConnectionBuilder source)
        {
            // The built string is written back into the caller's builder, so later uses of the
            // same object skip building. For OLE DB or any other type the built string is empty.
            if (string.IsNullOrEmpty(source.ConnectionString))
            {
                source.ConnectionString = BuildConnectionString(source);
            }

            return new ExtractSourceProvider(source);
        }

        /// <summary>
        /// Creates the selected tables in the target and fills them from the source.
        /// </summary>
        public void ProcessExtration(ExtractConnectionBuilder source, ExtractConnectionBuilder target, List<SelectedTables> selectedTables)
        {
            this.Copy(source, target, selectedTables);
        }

        /// <summary>
        /// Reloads the extracted tables from the source: they are made anew and filled with the source's current rows.
        /// </summary>
        public void RefreshSqlServerTableSynchronization(ExtractConnectionBuilder source, ExtractConnectionBuilder target, List<SelectedTables> selectedTables)
        {
            this.Copy(source, target, selectedTables);
        }

        /// <summary>
        /// Only SQL Server and PostgreSQL strings are built. For example, Server db1 with Port 1433
        /// gives Data Source db1,1433 for SQL Server. PostgreSQL falls back to port 5432 when Port
        /// is 0 or less.
        /// </summary>
        private static string BuildConnectionString(ExtractConnectionBuilder builder)
        {
            switch (builder.ProviderType)
            {
                case ProviderType.SQL:
                    SqlConnectionStringBuilder sql = new SqlConnectionStringBuilder { DataSource = builder.Port > 0 ? builder.Server + "," + builder.Port : builder.Server, InitialCatalog = builder.Database ?? string.Empty, IntegratedSecurity = builder.IntegratedSecurity };
                    if (!builder.IntegratedSecurity)
                    {
                        sql.UserID = builder.UserName ?? string.Empty;
                        sql.Password = builder.Password ?? string.Empty;
                    }

                    return sql.ConnectionString;
                case ProviderType.PostgreSQL:
                    return new NpgsqlConnectionStringBuilder { Host = builder.Server, Port = builder.Port > 0 ? builder.Port : 5432, Database = builder.Database, Username = builder.UserName, Password = builder.Password }.ConnectionString;
                default:
                    return string.Empty;
            }
        }

        private static DbConnection Open(ExtractConnectionBuilder builder)
        {
            // Unlike GetSourceProviderInstance, this does not store the built string back on the
            // builder. Any provider type other than the three listed throws NotSupportedException
            // before a connection is made.
            string connectionString = string.IsNullOrEmpty(builder.ConnectionString) ? BuildConnectionString(builder) : builder.ConnectionString;
            DbConnection connection;
            switch (builder.ProviderType)
            {
                case ProviderType.SQL:
                    connection = new SqlConnection(connectionString);
                    break;
                case ProviderType.PostgreSQL:
                    connection = new NpgsqlConnection(connectionString);
                    break;
                case ProviderType.OleDb:
                    connection = new OleDbConnection(connectionString);
                    break;
                default:
                    throw new NotSupportedException("No data provider for " + builder.ProviderType + " here.");
            }

            connection.Open();
            return connection;
        }

        private void Copy(ExtractConnectionBuilder source, ExtractConnectionBuilder target, List<SelectedTables> selectedTables)
        {
            bool pg = target.ProviderType == ProviderType.PostgreSQL;
            // Target identifiers are quoted for the target's dialect, with the closing delimiter
            // doubled: a]b becomes [a]]b] on SQL Server, and a"b becomes "a""b" on PostgreSQL.
            Func<string, string> quote = name => pg ? "\"" + name.Replace("\"", "\"\"") + "\"" : "[" + name.Replace("]", "]]") + "]";
            using (DbConnection from = Open(source))
            using (DbConnection to = Open(target))
            {
                // On SQL Server the schema name goes in as the value @p0, and QUOTENAME builds the
                // statement inside EXEC. On PostgreSQL the quoted name is part of the text, and
                // the value passed as @p0 is unused.
                Execute(to, pg ? "CREATE SCHEMA IF NOT EXISTS " + quote(target.ParentSchemaName) : "IF SCHEMA_ID(@p0) IS NULL EXEC('CREATE SCHEMA ' + QUOTENAME(@p0))", target.ParentSchemaName);
                foreach (SelectedTables selected in selectedTables)
                {
                    // Source names get double quotes only for a PostgreSQL source; SQL Server and
                    // OLE DB sources both get square brackets.
                    Func<string, string> sourceQuote = source.ProviderType == ProviderType.PostgreSQL ? (Func<string, string>)(name => "\"" + name.Replace("\"", "\"\"") + "\"") : name => "[" + name.Replace("]", "]]") + "]";
                    DataTable table = new DataTable();
                    using (DbCommand command = from.CreateCommand())
                    {
                        command.CommandText = "SELECT * FROM " + (string.IsNullOrEmpty(selected.schemaName) ? string.Empty : sourceQuote(selected.schemaName) + ".") + sourceQuote(selected.tableName);
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            // The whole source table is held in memory before anything is written.
                            // The DataTable's column types come from the reader and feed SqlType.
                            table.Load(reader);
                        }
                    }

                    // Example: table Orders in schema dbo, with target schema ds1 on SQL Server,
                    // gives [ds1].[Orders_dbo]. An empty source schema gives Orders_.
                    string name = quote(target.ParentSchemaName) + "." + quote(selected.tableName + "_" + selected.schemaName);
                    List<DataColumn> columns = table.Columns.Cast<DataColumn>().ToList();
                    // Dropping first makes every run, refresh included, replace the table's rows
                    // instead of adding to them. OBJECT_ID receives the already quoted two-part
                    // name as its value.
                    Execute(to, pg ? "DROP TABLE IF EXISTS " + name : "IF OBJECT_ID(@p0) IS NOT NULL DROP TABLE " + name, name);
                    Execute(to, "CREATE TABLE " + name + " (" + string.Join(", ", columns.Select(i => quote(i.ColumnName) + " " + SqlType(i.DataType, pg))) + ")");
                    // Placeholders are named by position to match Execute, so three columns give
                    // VALUES (@p0, @p1, @p2). ItemArray supplies the values in the same column
                    // order.
                    string insert = "INSERT INTO " + name + " (" + string.Join(", ", columns.Select(i => quote(i.ColumnName))) + ") VALUES (" + string.Join(", ", columns.Select((i, index) => "@p" + index)) + ")";
                    foreach (DataRow row in table.Rows)
                    {
                        // Each row is a separate statement with no enclosing transaction, so an
                        // exception ends the copy and leaves the rows already inserted in place.
                        Execute(to, insert, row.ItemArray);
                    }
                }
            }
        }

        /// <summary>
        /// Every integer type maps to bigint, and float, double and decimal map to one floating
        /// type. Anything else, such as string, Guid or byte[], becomes text or nvarchar(max). For
        /// example, typeof(short) gives bigint on both targets.
        /// </summary>
        private static string SqlType(Type type, bool pg)
        {
            return type == typeof(int) || type == typeof(short) || type == typeof(long) || type == typeof(byte) ? "bigint"
                : type == typeof(double) || type == typeof(float) || type == typeof(decimal) ? (pg ? "double precision" : "float")
                : type == typeof(bool) ? (pg ? "boolean" : "bit")
                : type == typeof(DateTime) ? (pg ? "timestamp" : "datetime2")
                : (pg ? "text" : "nvarchar(max)");
        }

        private static void Execute(DbConnection connection, string sql, params object[] values)
        {
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = values[i] ?? DBNull.Value;
                    command.Parameters.Add(parameter);
                }

                command.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// The source of an extraction.
    /// </summary>
    public class ExtractSourceProvider
    {
        private readonly ExtractConnectionBuilder source;

        public ExtractSourceProvider(ExtractConnectionBuilder source)
        {
            this.source = source;
        }

        /// <summary>
        /// Gets the source's settings: ReturnValue is its ExtractConnectionBuilder.
        /// </summary>
        public ExtractProperties GetProperties()
        {
            // ReturnValue is the same builder instance that was given to the constructor, typed as
            // object.
            return new ExtractProperties { ReturnValue = this.source };
        }
    }

    /// <summary>
    /// The settings of an extraction source.
    /// </summary>
    public class ExtractProperties
    {
        public object ReturnValue { get; set; }
    }
}
