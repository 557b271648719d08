namespace Syncfusion.Dashboard.Web.Data.Handler
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Linq;
    using Syncfusion.Dashboard.Web.Data.Handler.Model;

    /// <summary>
    /// The members of the intermediate database mover that the web designer uses: the publish status of its data sources
    /// (which server item and refresh schedule a designer data source was published as), the extracted tables of a
    /// published data source, their row counts, and dropping them.
    /// </summary>
    public partial class IntermediateDbDataMover : IDisposable
    {
        private const string PublishTable = "DataSourcePublishStatus";

        /// <summary>
        /// Gets the mover that writes the lookup rows, made by CreateTargetServerDataProviderInstance.
        /// </summary>
        public IntermediateDbDataMover TargetServerDataProvider { get; private set; }

        /// <summary>
        /// Makes the mover that writes the lookup rows into the given intermediate database.
        /// </summary>
        public void CreateTargetServerDataProviderInstance(ConnectionStringBuilder connection)
        {
            this.TargetServerDataProvider = new IntermediateDbDataMover(connection, this.gaColumns);
        }

        /// <summary>
        /// Records which server item and schedule a designer data source was published as, and the tables extracted for it.
        /// </summary>
        /// <param name="clientId">The designer client</param>
        /// <param name="dataSourceId">The designer data source (also the schema of its tables)</param>
        /// <param name="publishId">The published item id</param>
        /// <param name="scheduleId">The refresh schedule id</param>
        /// <param name="tables">The tables extracted for it, recorded in the lookup table when not there yet</param>
        public void SavePublishStatus(string clientId, string dataSourceId, string publishId, string scheduleId, List<string> tables = null)
        {
            using (DbConnection db = this.OpenTarget())
            {
                this.EnsurePublishTable(db);
                this.Execute(db, "DELETE FROM " + this.Quote(PublishTable) + " WHERE " + this.Quote("DataSourceId") + " = @p0", dataSourceId);
                this.Execute(db, "INSERT INTO " + this.Quote(PublishTable) + " (" + this.Quote("DataSourceId") + ", " + this.Quote("ClientId") + ", " + this.Quote("PublishId") + ", " + this.Quote("ScheduleId") + ") VALUES (@p0, @p1, @p2, @p3)", dataSourceId, clientId, publishId, scheduleId);
                if (tables != null)
                {
                    this.EnsureLookupTable(db);
                    List<string> known = this.Read(db, "SELECT " + this.Quote("TableName") + " FROM " + this.Quote(LookupTable) + " WHERE " + this.Quote("DataSourceId") + " = @p0", dataSourceId).Select(i => i[0]).ToList();
                    foreach (string table in tables.Where(i => !known.Contains(i)))
                    {
                        this.Execute(db, "INSERT INTO " + this.Quote(LookupTable) + " (" + this.Quote("DataSourceId") + ", " + this.Quote("SchemaName") + ", " + this.Quote("TableName") + ", " + this.Quote("ClientId") + ") VALUES (@p0, @p1, @p2, @p3)", dataSourceId, dataSourceId, table, clientId);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the publish status of a designer data source.
        /// </summary>
        /// <param name="dataSourceId">The designer data source</param>
        /// <param name="clientId">The designer client; null for any</param>
        /// <returns>DataSourceId holds the published item id (null when not published) and ScheduleId its schedule; null when nothing is recorded</returns>
        public LookupTableModel GetDataSourceInfo(string dataSourceId, string clientId)
        {
            using (DbConnection db = this.OpenTarget())
            {
                this.EnsurePublishTable(db);
                string sql = "SELECT " + this.Quote("PublishId") + ", " + this.Quote("ScheduleId") + " FROM " + this.Quote(PublishTable) + " WHERE " + this.Quote("DataSourceId") + " = @p0";
                string[] row = (clientId == null ? this.Read(db, sql, dataSourceId) : this.Read(db, sql + " AND " + this.Quote("ClientId") + " = @p1", dataSourceId, clientId)).FirstOrDefault();
                return row == null ? null : new LookupTableModel { DataSourceId = string.IsNullOrEmpty(row[0]) ? null : row[0], ScheduleId = string.IsNullOrEmpty(row[1]) ? null : row[1], SchemaName = dataSourceId };
            }
        }

        /// <summary>
        /// Gets the extracted tables of a published data source.
        /// </summary>
        /// <param name="publishedId">The published item id (or the designer data source id)</param>
        /// <returns>Its tables, with the schema holding them</returns>
        public List<LookupTableModel> GetDataSourceInfo(string publishedId)
        {
            using (DbConnection db = this.OpenTarget())
            {
                return this.TablesOfPublished(db, publishedId);
            }
        }

        /// <summary>
        /// Gets the extracted tables of published data sources.
        /// </summary>
        /// <param name="publishedIds">The published item ids</param>
        /// <returns>Their tables; DataSourceId is the published id</returns>
        public List<LookupTableModel> GetExtractModeTables(List<string> publishedIds)
        {
            using (DbConnection db = this.OpenTarget())
            {
                return publishedIds.SelectMany(i => this.TablesOfPublished(db, i)).ToList();
            }
        }

        /// <summary>
        /// Gets the names of the tables extracted for a designer data source.
        /// </summary>
        public List<string> RetriveTableNameFromLookupTable(string clientId, string dataSourceId)
        {
            using (DbConnection db = this.OpenTarget())
            {
                this.EnsureLookupTable(db);
                return this.Read(db, "SELECT " + this.Quote("TableName") + " FROM " + this.Quote(LookupTable) + " WHERE " + this.Quote("DataSourceId") + " = @p0 AND " + this.Quote("ClientId") + " = @p1", dataSourceId, clientId).Select(i => i[0]).ToList();
            }
        }

        /// <summary>
        /// Gets the number of rows held in all extracted tables.
        /// </summary>
        public long GetTotalUsedRowCount()
        {
            using (DbConnection db = this.OpenTarget())
            {
                this.EnsureLookupTable(db);
                List<string[]> tables = this.Read(db, "SELECT DISTINCT " + this.Quote("SchemaName") + ", " + this.Quote("TableName") + " FROM " + this.Quote(LookupTable));
                return tables.Sum(i => this.RowCount(db, i[0], i[1]));
            }
        }

        /// <summary>
        /// Gets the number of rows held in the extracted tables of each published data source.
        /// </summary>
        /// <param name="publishedIds">The published item ids</param>
        /// <returns>The row count per published id</returns>
        public Dictionary<string, long> GetUsedRowCountPerDataSource(List<string> publishedIds)
        {
            using (DbConnection db = this.OpenTarget())
            {
                return (publishedIds ?? new List<string>()).Distinct().ToDictionary(i => i, i => this.TablesOfPublished(db, i).Sum(t => this.RowCount(db, t.SchemaName, t.TableName)));
            }
        }

        /// <summary>
        /// Drops extracted tables and their lookup rows.
        /// </summary>
        /// <param name="schemaName">The schema holding them</param>
        /// <param name="tables">The table names</param>
        public void DropTable(string schemaName, List<string> tables)
        {
            using (DbConnection db = this.OpenTarget())
            {
                this.EnsureLookupTable(db);
                foreach (string table in tables)
                {
                    string name = this.Quote(schemaName) + "." + this.Quote(table);
                    this.Execute(db, this.IsPostgres ? "DROP TABLE IF EXISTS " + name : "IF OBJECT_ID(@p0) IS NOT NULL DROP TABLE " + name, name);
                    this.Execute(db, "DELETE FROM " + this.Quote(LookupTable) + " WHERE " + this.Quote("SchemaName") + " = @p0 AND " + this.Quote("TableName") + " = @p1", schemaName, table);
                }
            }
        }

        /// <summary>
        /// Nothing is held open between calls: each call opens and closes its own connection.
        /// </summary>
        public void Dispose()
        {
        }

        private List<LookupTableModel> TablesOfPublished(DbConnection db, string publishedId)
        {
            this.EnsureLookupTable(db);
            this.EnsurePublishTable(db);
            return this.Read(db, "SELECT " + this.Quote("SchemaName") + ", " + this.Quote("TableName") + " FROM " + this.Quote(LookupTable) + " WHERE " + this.Quote("DataSourceId") + " = @p0 OR " + this.Quote("DataSourceId") + " IN (SELECT " + this.Quote("DataSourceId") + " FROM " + this.Quote(PublishTable) + " WHERE " + this.Quote("PublishId") + " = @p0)", publishedId)
                .Select(i => new LookupTableModel { DataSourceId = publishedId, SchemaName = i[0], TableName = i[1] }).ToList();
        }

        private long RowCount(DbConnection db, string schema, string table)
        {
            if (this.Read(db, "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = @p0 AND TABLE_NAME = @p1", schema, table).Count == 0)
            {
                return 0;
            }

            using (DbCommand command = this.Command(db, "SELECT COUNT(*) FROM " + this.Quote(schema) + "." + this.Quote(table)))
            {
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        private void EnsurePublishTable(DbConnection db)
        {
            string text = this.SqlType(typeof(string));
            this.EnsureTable(db, PublishTable, this.Quote("DataSourceId") + " " + text + ", " + this.Quote("ClientId") + " " + text + ", " + this.Quote("PublishId") + " " + text + ", " + this.Quote("ScheduleId") + " " + text);
        }

        private List<string[]> Read(DbConnection db, string sql, params object[] values)
        {
            List<string[]> rows = new List<string[]>();
            using (DbCommand command = this.Command(db, sql, values))
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? null : Convert.ToString(reader.GetValue(i))).ToArray());
                }
            }

            return rows;
        }
    }
}
