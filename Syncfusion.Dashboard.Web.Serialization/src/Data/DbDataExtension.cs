using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Syncfusion.Dashboard.Web.Serialization.Data
{
    /// <summary>
    /// The work of a relational extension through its ADO.NET provider: the connection is built from ConnectionString,
    /// and the ServerName, Port, Database, Username and Password properties that are set replace its parts. The schema
    /// is read from INFORMATION_SCHEMA, limited to the schemas SchemaFilter lets through.
    /// </summary>
    public abstract class DbDataExtension : DataExtension
    {
        /// <summary>
        /// A new, closed connection to the database the properties describe.
        /// </summary>
        protected abstract DbConnection CreateConnection();

        /// <summary>
        /// The query listing the server's databases in a column "name".
        /// </summary>
        protected abstract string DatabasesQuery { get; }

        /// <summary>
        /// The condition, with {0} for a schema column, that keeps the database's own schemas.
        /// </summary>
        protected abstract string SchemaFilter { get; }

        /// <summary>
        /// One row per foreign key column, with the column names DataProvider reads.
        /// </summary>
        protected virtual string ForeignKeysQuery
        {
            get
            {
                return "SELECT k.TABLE_SCHEMA AS Table_Schema, k.TABLE_NAME AS Table_Name, k.COLUMN_NAME AS Table_Field, k.CONSTRAINT_NAME AS Table_Key, " +
                    "r.COLUMN_NAME AS Table_Rfield, r.TABLE_SCHEMA AS Table_Rschma, r.TABLE_NAME AS Table_Rname " +
                    "FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS c " +
                    "JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE k ON k.CONSTRAINT_SCHEMA = c.CONSTRAINT_SCHEMA AND k.CONSTRAINT_NAME = c.CONSTRAINT_NAME " +
                    "JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE r ON r.CONSTRAINT_SCHEMA = c.UNIQUE_CONSTRAINT_SCHEMA AND r.CONSTRAINT_NAME = c.UNIQUE_CONSTRAINT_NAME AND r.ORDINAL_POSITION = k.ORDINAL_POSITION " +
                    "WHERE " + Filter("k.TABLE_SCHEMA");
            }
        }

        public override bool ValidateConnection(string connectionString)
        {
            var given = ConnectionString;
            ConnectionString = connectionString;
            try
            {
                return IsTestConnection(out _);
            }
            finally
            {
                ConnectionString = given;
            }
        }

        public override bool IsTestConnection(out string error)
        {
            error = string.Empty;
            try
            {
                using (var connection = CreateConnection())
                {
                    connection.Open();
                }
                return true;
            }
            catch (Exception e)
            {
                error = e.Message;
                return false;
            }
        }

        public override DataTable GetDatabases()
        {
            return Fill(DatabasesQuery, CommandType.Text, CommandBehavior.Default, false);
        }

        /// <summary>
        /// The rows of CommandText, run as CommandType with the design and query parameters.
        /// </summary>
        public override DataTable GetTableData()
        {
            return Fill(CommandText, CommandType, CommandBehavior.Default, true);
        }

        /// <summary>
        /// The columns (names and types) of CommandText, without rows.
        /// </summary>
        public override DataTable GetQuerySchema()
        {
            return Fill(CommandText, CommandType, CommandBehavior.SchemaOnly, true);
        }

        /// <summary>
        /// The tables DataProvider builds a schema tree from: Tables, Views, Procedures, ProcedureParameters, Columns,
        /// ForeignKeys and PrimaryKeys.
        /// </summary>
        public override Dictionary<string, DataTable> GetSchema()
        {
            return new Dictionary<string, DataTable>
            {
                ["Tables"] = Query("SELECT TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE FROM INFORMATION_SCHEMA.TABLES WHERE " + Filter("TABLE_SCHEMA")),
                ["Views"] = Query("SELECT TABLE_SCHEMA, TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS WHERE " + Filter("TABLE_SCHEMA")),
                ["Procedures"] = Query("SELECT ROUTINE_SCHEMA AS SPECIFIC_SCHEMA, SPECIFIC_NAME, ROUTINE_NAME, ROUTINE_TYPE FROM INFORMATION_SCHEMA.ROUTINES WHERE " + Filter("ROUTINE_SCHEMA")),
                ["ProcedureParameters"] = Query("SELECT SPECIFIC_SCHEMA, SPECIFIC_NAME, PARAMETER_NAME, PARAMETER_MODE, DATA_TYPE, ORDINAL_POSITION FROM INFORMATION_SCHEMA.PARAMETERS WHERE " + Filter("SPECIFIC_SCHEMA")),
                ["Columns"] = Query("SELECT TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, IS_NULLABLE, DATA_TYPE, ORDINAL_POSITION FROM INFORMATION_SCHEMA.COLUMNS WHERE " + Filter("TABLE_SCHEMA")),
                ["ForeignKeys"] = Query(ForeignKeysQuery),
                ["PrimaryKeys"] = Query("SELECT k.TABLE_SCHEMA, k.TABLE_NAME, k.COLUMN_NAME FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS t " +
                    "JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE k ON k.CONSTRAINT_SCHEMA = t.CONSTRAINT_SCHEMA AND k.CONSTRAINT_NAME = t.CONSTRAINT_NAME AND k.TABLE_NAME = t.TABLE_NAME " +
                    "WHERE t.CONSTRAINT_TYPE = 'PRIMARY KEY' AND " + Filter("k.TABLE_SCHEMA"))
            };
        }

        /// <summary>
        /// The size of the schema: one row per table and view with its type and its number of columns.
        /// </summary>
        public override DataTable GetSchemaSize()
        {
            return Query("SELECT t.TABLE_SCHEMA, t.TABLE_NAME, t.TABLE_TYPE, COUNT(c.COLUMN_NAME) AS COLUMN_COUNT FROM INFORMATION_SCHEMA.TABLES t " +
                "LEFT JOIN INFORMATION_SCHEMA.COLUMNS c ON c.TABLE_SCHEMA = t.TABLE_SCHEMA AND c.TABLE_NAME = t.TABLE_NAME " +
                "WHERE " + Filter("t.TABLE_SCHEMA") + " GROUP BY t.TABLE_SCHEMA, t.TABLE_NAME, t.TABLE_TYPE");
        }

        protected string Filter(string schemaColumn)
        {
            return string.Format(SchemaFilter, schemaColumn);
        }

        private DataTable Query(string sql)
        {
            return Fill(sql, CommandType.Text, CommandBehavior.Default, false);
        }

        private DataTable Fill(string sql, CommandType commandType, CommandBehavior behavior, bool withParameters)
        {
            using (var connection = CreateConnection())
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.CommandType = commandType;
                    if (CommandTimeout > 0)
                        command.CommandTimeout = CommandTimeout;
                    if (withParameters)
                    {
                        DesignQueryParameters?.ForEach(p => AddParameter(command, p.Name, p.IsNull ? null : p.Value));
                        if (QueryParameters != null)
                            foreach (var parameter in QueryParameters)
                                AddParameter(command, parameter.Key, parameter.Value);
                    }
                    using (var reader = command.ExecuteReader(behavior))
                    {
                        var table = new DataTable();
                        // A name that repeats (a join's two "id" columns) gets its position appended.
                        for (int i = 0; i < reader.FieldCount; i++)
                            table.Columns.Add(table.Columns.Contains(reader.GetName(i)) ? reader.GetName(i) + i : reader.GetName(i), reader.GetFieldType(i));
                        var values = new object[reader.FieldCount];
                        while (behavior != CommandBehavior.SchemaOnly && reader.Read())
                        {
                            reader.GetValues(values);
                            table.Rows.Add(values);
                        }
                        return table;
                    }
                }
            }
        }

        private static void AddParameter(DbCommand command, string name, object value)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }
    }
}
