namespace Syncfusion.Dashboard.Web.Data.Handler
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Configuration;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Linq;
    using Npgsql;
    using Syncfusion.Dashboard.Core.Connection;
    using Syncfusion.Dashboard.Json.Base.Google_Analytics;
    using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
    using Syncfusion.Dashboard.Web.Data.Handler.DataProviders;
    using Syncfusion.Dashboard.Web.Data.Handler.Model;

    /// <summary>
    /// Moves the data of an extract source into the intermediate database (PostgreSQL or SQL Server):
    /// reads the source's schema, creates and fills its tables in a schema of their own, refreshes and drops them,
    /// and keeps the lookup rows (which data source owns which table) and the users' OAuth credentials there.
    /// </summary>
    public partial class IntermediateDbDataMover
    {
        private const string LookupTable = "DataSourceLookup";

        private const string OAuthTable = "OAuthUserCredentials";

        private readonly ConnectionStringBuilder connection;

        private readonly Collection<GaColumn> gaColumns;

        /// <summary>
        /// Initializes a new instance of the IntermediateDbDataMover class.
        /// </summary>
        /// <param name="connection">The source and the intermediate database</param>
        /// <param name="gaColumns">Google Analytics columns kept as text</param>
        public IntermediateDbDataMover(ConnectionStringBuilder connection, Collection<GaColumn> gaColumns = null)
        {
            this.connection = connection;
            this.gaColumns = gaColumns;
        }

        /// <summary>
        /// Gets or sets the schema the tables are created in (the data source id).
        /// </summary>
        public string ParentSchemaName { get; set; }

        /// <summary>
        /// Gets a value indicating whether the intermediate database is PostgreSQL: by the target parameters given, else by the IntermediateDatabaseType setting.
        /// </summary>
        private bool IsPostgres
        {
            get
            {
                ConnectionParametersInfo info = this.connection.ConnectionParametersInfo;
                if (info?.PostgreSqlConnectParameters != null || info?.SqlConnectionParameters != null)
                {
                    return info.SqlConnectionParameters == null || (info.PostgreSqlConnectParameters != null && this.connection.TargetConnectionType == ConnectionType.PostgreSql);
                }

                return string.Equals(ConfigurationManager.AppSettings["IntermediateDatabaseType"], "postgresql", StringComparison.OrdinalIgnoreCase);
            }
        }

        #region Source

        /// <summary>
        /// Reads the tables and columns of the source.
        /// </summary>
        /// <returns>The schema, or the reason it could not be read</returns>
        public PopulateSchemaOperationResult PopulateSchemaFromSource()
        {
            PopulateSchemaOperationResult result = new PopulateSchemaOperationResult();
            try
            {
                foreach (DataTable table in new SourceReader(this.connection, this.gaColumns).ReadTables())
                {
                    result.TableSchemaInfo.Add(ToSchema(table, table.Columns.Cast<DataColumn>()));
                    result.TableSchemaList.Add(new TableSchemaInfo { ColumnName = table.TableName, SchemaType = "Table" });
                    result.TableList.Add(table.TableName);
                }

                result.Result = true;
            }
            catch (Exception e)
            {
                result.ErrorMessage = e.Message;
            }

            return result;
        }

        /// <summary>
        /// Gives the table made of the selected columns of a web or file source, with their data types.
        /// </summary>
        /// <param name="schemas">The selected table and its columns</param>
        /// <returns>The table with its typed columns</returns>
        public TableSchemaInfo CreateTableForWeb(List<TableSchemaInfo> schemas)
        {
            List<DataTable> tables = new SourceReader(this.connection, this.gaColumns).ReadTables();
            TableSchemaInfo selected = schemas[0];
            DataTable table = tables.FirstOrDefault(i => i.TableName == selected.ColumnName) ?? tables[0];
            return ToSchema(table, SelectedColumns(table, selected));
        }

        #endregion

        #region Intermediate database

        /// <summary>
        /// Creates the selected tables of the source in the schema ParentSchemaName, fills them, and records them in the lookup table.
        /// </summary>
        /// <param name="schemas">The tables to create, each with the columns to keep (all when none are listed)</param>
        /// <returns>The created tables, or the reason of a failure</returns>
        public CreateTableOperationResult CreateAndInsertDataInTargetServer(List<TableSchemaInfo> schemas)
        {
            CreateTableOperationResult result = new CreateTableOperationResult();
            try
            {
                List<DataTable> tables = new SourceReader(this.connection, this.gaColumns).ReadTables();
                List<KeyValuePair<DataTable, List<DataColumn>>> selected = schemas.Select(schema => tables.FirstOrDefault(i => i.TableName == schema.ColumnName) is DataTable table ? new KeyValuePair<DataTable, List<DataColumn>>(table, SelectedColumns(table, schema)) : new KeyValuePair<DataTable, List<DataColumn>>(null, null)).Where(i => i.Key != null).ToList();
                if (this.connection.TenantDbRowLimit > 0 && selected.Sum(i => i.Key.Rows.Count) > this.connection.TenantDbRowLimit)
                {
                    result.ErrorMessage = string.Format("The data has more rows than the {0} allowed in the intermediate database.", this.connection.TenantDbRowLimit);
                    return result;
                }

                using (DbConnection db = this.OpenTarget())
                {
                    this.Execute(db, this.IsPostgres ? "CREATE SCHEMA IF NOT EXISTS " + this.Quote(this.ParentSchemaName) : "IF SCHEMA_ID(@p0) IS NULL EXEC('CREATE SCHEMA ' + QUOTENAME(@p0))", this.ParentSchemaName);
                    this.EnsureLookupTable(db);
                    foreach (KeyValuePair<DataTable, List<DataColumn>> item in selected)
                    {
                        this.CreateTable(db, this.ParentSchemaName, item.Key.TableName, item.Value);
                        this.InsertRows(db, this.ParentSchemaName, item.Key, item.Value);
                        this.Execute(db, "DELETE FROM " + this.Quote(LookupTable) + " WHERE " + this.Quote("SchemaName") + " = @p0 AND " + this.Quote("TableName") + " = @p1", this.ParentSchemaName, item.Key.TableName);
                        this.Execute(db, "INSERT INTO " + this.Quote(LookupTable) + " (" + this.Quote("DataSourceId") + ", " + this.Quote("SchemaName") + ", " + this.Quote("TableName") + ", " + this.Quote("ClientId") + ") VALUES (@p0, @p1, @p2, @p3)", this.ParentSchemaName, this.ParentSchemaName, item.Key.TableName, this.connection.UniqueId);
                        result.CreatedTableNames.Add(item.Key.TableName);
                    }
                }

                result.Result = true;
            }
            catch (Exception e)
            {
                result.ErrorMessage = e.Message;
            }

            return result;
        }

        /// <summary>
        /// Reloads extracted tables from their source. Their rows are replaced; when the source's schema may change, the tables are made anew from it.
        /// </summary>
        /// <param name="tables">The extracted tables: name, schema (ParentSchemaName) and columns</param>
        /// <param name="selectedTableSchema">The columns selected from the source, used when the table lists none</param>
        /// <param name="enableSchemaChange">Whether the tables are recreated with the source's current columns</param>
        public void RefreshTables(List<TableSchemaInfo> tables, List<TableSchemaInfo> selectedTableSchema, bool enableSchemaChange)
        {
            List<DataTable> sourceTables = new SourceReader(this.connection, this.gaColumns).ReadTables();
            using (DbConnection db = this.OpenTarget())
            {
                foreach (TableSchemaInfo table in tables)
                {
                    DataTable source = sourceTables.FirstOrDefault(i => i.TableName == table.ColumnName) ?? (sourceTables.Count == 1 ? sourceTables[0] : null);
                    if (source == null)
                    {
                        continue;
                    }

                    TableSchemaInfo columns = table.ColumnSchemaInfoCollection.Count > 0 ? table : selectedTableSchema?.FirstOrDefault(i => i.ColumnName == table.ColumnName) ?? table;
                    List<DataColumn> selected = enableSchemaChange ? source.Columns.Cast<DataColumn>().ToList() : SelectedColumns(source, columns);
                    DataTable target = source.Copy();
                    target.TableName = table.ColumnName;
                    if (enableSchemaChange)
                    {
                        this.CreateTable(db, table.ParentSchemaName, target.TableName, selected);
                    }
                    else
                    {
                        this.Execute(db, "DELETE FROM " + this.Quote(table.ParentSchemaName) + "." + this.Quote(target.TableName));
                    }

                    this.InsertRows(db, table.ParentSchemaName, target, selected.Select(i => target.Columns[i.ColumnName]).ToList());
                }
            }
        }

        /// <summary>
        /// Drops a data source's schema with its tables, and its lookup rows.
        /// </summary>
        /// <param name="connectionString">The intermediate database</param>
        /// <param name="schemaName">The schema to drop</param>
        public void RemoveSchemaFromTargetServer(string connectionString, string schemaName)
        {
            using (DbConnection db = this.OpenTarget(connectionString))
            {
                if (this.IsPostgres)
                {
                    this.Execute(db, "DROP SCHEMA IF EXISTS " + this.Quote(schemaName) + " CASCADE");
                }
                else
                {
                    this.Execute(db, "DECLARE @sql nvarchar(max) = N''; SELECT @sql = @sql + N'DROP TABLE ' + QUOTENAME(TABLE_SCHEMA) + N'.' + QUOTENAME(TABLE_NAME) + N';' FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = @p0; EXEC(@sql); IF SCHEMA_ID(@p0) IS NOT NULL EXEC('DROP SCHEMA ' + QUOTENAME(@p0))", schemaName);
                }

                this.EnsureLookupTable(db);
                this.Execute(db, "DELETE FROM " + this.Quote(LookupTable) + " WHERE " + this.Quote("SchemaName") + " = @p0", schemaName);
            }
        }

        #endregion

        #region OAuth credentials

        /// <summary>
        /// Reads a user's stored OAuth credentials; a null user (no signed-in user) is stored as "-1", as the design-time files are.
        /// </summary>
        /// <param name="userId">The user</param>
        /// <returns>An ApiResponse whose Data is the stored JSON, or null when none is stored</returns>
        public object GetOAuthDetails(string userId)
        {
            using (DbConnection db = this.OpenTarget())
            {
                this.EnsureOAuthTable(db);
                using (DbCommand command = this.Command(db, "SELECT " + this.Quote("Credentials") + " FROM " + this.Quote(OAuthTable) + " WHERE " + this.Quote("UserId") + " = @p0", userId ?? "-1"))
                {
                    object value = command.ExecuteScalar();
                    return new ApiResponse { Data = value == null || value == DBNull.Value ? null : (string)value };
                }
            }
        }

        /// <summary>
        /// Stores a user's OAuth credentials.
        /// </summary>
        public void AddOAuthDetails(string userId, string credentials)
        {
            using (DbConnection db = this.OpenTarget())
            {
                this.EnsureOAuthTable(db);
                this.Execute(db, "INSERT INTO " + this.Quote(OAuthTable) + " (" + this.Quote("UserId") + ", " + this.Quote("Credentials") + ") VALUES (@p0, @p1)", userId ?? "-1", credentials);
            }
        }

        /// <summary>
        /// Replaces a user's stored OAuth credentials.
        /// </summary>
        public void UpdateOAuthDetails(string userId, string credentials)
        {
            using (DbConnection db = this.OpenTarget())
            {
                this.EnsureOAuthTable(db);
                this.Execute(db, "UPDATE " + this.Quote(OAuthTable) + " SET " + this.Quote("Credentials") + " = @p1 WHERE " + this.Quote("UserId") + " = @p0", userId ?? "-1", credentials);
            }
        }

        #endregion

        #region Helpers

        private static TableSchemaInfo ToSchema(DataTable table, IEnumerable<DataColumn> columns)
        {
            TableSchemaInfo schema = new TableSchemaInfo { ColumnName = table.TableName, SchemaType = "Table", HasChild = true };
            schema.ColumnSchemaInfoCollection.AddRange(columns.Select(i => new TableSchemaInfo { ColumnName = i.ColumnName, DataType = i.DataType.Name, ParentSchemaName = table.TableName, SchemaType = "Column", ValueType = i.DataType.Name }));
            return schema;
        }

        /// <summary>
        /// Gets the columns of a source table listed in a schema; all columns when it lists none.
        /// </summary>
        private static List<DataColumn> SelectedColumns(DataTable table, TableSchemaInfo schema)
        {
            List<DataColumn> all = table.Columns.Cast<DataColumn>().ToList();
            if (schema.ColumnSchemaInfoCollection.Count == 0)
            {
                return all;
            }

            return schema.ColumnSchemaInfoCollection.Select(i => all.FirstOrDefault(c => c.ColumnName == i.ColumnName)).Where(i => i != null).ToList();
        }

        private DbConnection OpenTarget(string connectionString = null)
        {
            ConnectionParametersInfo info = this.connection.ConnectionParametersInfo;
            DbConnection db = this.IsPostgres
                ? (DbConnection)new NpgsqlConnection(connectionString ?? info.PostgreSqlConnectParameters.ConnectionStringBuilder.ConnectionString)
                : new SqlConnection(connectionString ?? info.SqlConnectionParameters.ConnectionStringBuilder.ConnectionString);
            db.Open();
            return db;
        }

        private string Quote(string name)
        {
            return this.IsPostgres ? "\"" + name.Replace("\"", "\"\"") + "\"" : "[" + name.Replace("]", "]]") + "]";
        }

        private string SqlType(Type type)
        {
            bool pg = this.IsPostgres;
            return type == typeof(long) ? "bigint" : type == typeof(double) ? (pg ? "double precision" : "float") : type == typeof(bool) ? (pg ? "boolean" : "bit") : type == typeof(DateTime) ? (pg ? "timestamp" : "datetime2") : (pg ? "text" : "nvarchar(max)");
        }

        private void CreateTable(DbConnection db, string schema, string table, List<DataColumn> columns)
        {
            string name = this.Quote(schema) + "." + this.Quote(table);
            this.Execute(db, this.IsPostgres ? "DROP TABLE IF EXISTS " + name : "IF OBJECT_ID(@p0) IS NOT NULL DROP TABLE " + name, name);
            this.Execute(db, "CREATE TABLE " + name + " (" + string.Join(", ", columns.Select(i => this.Quote(i.ColumnName) + " " + this.SqlType(i.DataType))) + ")");
        }

        private void InsertRows(DbConnection db, string schema, DataTable table, List<DataColumn> columns)
        {
            string sql = "INSERT INTO " + this.Quote(schema) + "." + this.Quote(table.TableName) + " (" + string.Join(", ", columns.Select(i => this.Quote(i.ColumnName))) + ") VALUES (" + string.Join(", ", columns.Select((i, index) => "@p" + index)) + ")";
            using (DbTransaction transaction = db.BeginTransaction())
            {
                foreach (DataRow row in table.Rows)
                {
                    using (DbCommand command = this.Command(db, sql, columns.Select(i => row[i]).ToArray()))
                    {
                        command.Transaction = transaction;
                        command.ExecuteNonQuery();
                    }
                }

                transaction.Commit();
            }
        }

        private void EnsureLookupTable(DbConnection db)
        {
            string text = this.SqlType(typeof(string));
            this.EnsureTable(db, LookupTable, this.Quote("DataSourceId") + " " + text + ", " + this.Quote("SchemaName") + " " + text + ", " + this.Quote("TableName") + " " + text + ", " + this.Quote("ClientId") + " " + text);
        }

        private void EnsureOAuthTable(DbConnection db)
        {
            this.EnsureTable(db, OAuthTable, this.Quote("UserId") + (this.IsPostgres ? " text" : " nvarchar(450)") + " PRIMARY KEY, " + this.Quote("Credentials") + " " + this.SqlType(typeof(string)));
        }

        private void EnsureTable(DbConnection db, string table, string columns)
        {
            this.Execute(db, this.IsPostgres ? "CREATE TABLE IF NOT EXISTS " + this.Quote(table) + " (" + columns + ")" : "IF OBJECT_ID(@p0) IS NULL CREATE TABLE " + this.Quote(table) + " (" + columns + ")", this.Quote(table));
        }

        private DbCommand Command(DbConnection db, string sql, params object[] values)
        {
            DbCommand command = db.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }

            return command;
        }

        private void Execute(DbConnection db, string sql, params object[] values)
        {
            using (DbCommand command = this.Command(db, sql, values))
            {
                command.ExecuteNonQuery();
            }
        }

        #endregion
    }
}
