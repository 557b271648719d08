using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Plugin;
using Syncfusion.Dashboard.Core.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Define class that handles all logic for buffers
    /// </summary>
    /// <remarks>This class is a singleton</remarks>
    public class BufferUpdateManager
    {
        /// <summary>
        /// Define service instance
        /// </summary>
        private volatile static BufferUpdateManager instance;

        /// <summary>
        /// Path of the configuration file
        /// </summary>
        private static string filePathValue = Path.Combine(Syncfusion.Dashboard.Core.ConfigFileResolver.ConfigInfo.BufferConfigPath
                                                            ?? Syncfusion.Dashboard.Core.ConfigFileResolver.ConfigInfo.AppDataPath
                                                            ?? string.Empty, "BufferUpdateSettings.json");

        /// <summary>
        /// Buffer connection parameters
        /// </summary>
        private BufferConnectionBase bufferParameters;

        /// <summary>
        /// Validation rule for a buffer/cache connection
        /// </summary>
        private TimeValidationRule defaultValidationRule;

        /// <summary>
        /// List of connections that has been bufferized
        /// </summary>
        private List<ConnectionTimeStamp> bufferConnections;

        /// <summary>
        /// Gets or sets the dashboard used when building the default buffer
        /// </summary>
        public static DashboardContainer Dashboard { get; set; }

        /// <summary>
        /// Gets the instance of <see cref="BufferUpdateManager"/>
        /// </summary>
        /// <param name="dashboard">Dashboard container associated with the parser.</param>
        /// <returns>BufferUpdateManager instance</returns>
        public static BufferUpdateManager GetInstance(DashboardContainer dashboard)
        {
            Dashboard = dashboard;
            return instance ?? (instance = new BufferUpdateManager());
        }

        /// <summary>
        /// Load file from a given path
        /// </summary>
        /// <param name="filePath">Path of the file to load</param>
        /// <param name="dashboard">Dashboard associated with the buffer update manager's configuration</param>
        /// <returns>Always null</returns>
        private static BufferUpdateManager Load(string filePath, DashboardContainer dashboard)
        {
            return null;
        }

        private BufferUpdateManager()
        {
        }

        /// <summary>
        /// Gets path of the configuration file
        /// </summary>
        public static string FilePath
        {
            get { return filePathValue; }
        }

        /// <summary>
        /// Gets singleton BufferUpdateManager instance
        /// </summary>
        public static BufferUpdateManager Instance
        {
            get { return instance ?? new BufferUpdateManager(); }
        }

        /// <summary>
        /// Gets list of connections that has been bufferized
        /// </summary>
        public List<ConnectionTimeStamp> BufferConnections
        {
            get { return this.bufferConnections ?? (this.bufferConnections = new List<ConnectionTimeStamp>()); }
        }

        /// <summary>
        /// Gets or sets the default buffer
        /// </summary>
        public BufferConnectionBase DefaultBuffer
        {
            get
            {
                if (this.bufferParameters == null)
                {
                    this.bufferParameters = CoreConfiguration.Instance.ConnectionFactory.GetPlugins()
                        .FirstOrDefault(p => p.IsRelational)
                        ?.BuildNewConnection(BufferUpdateManager.Dashboard) as BufferConnectionBase;
                }
                return this.bufferParameters;
            }

            set
            {
                this.bufferParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets the default validation rule
        /// </summary>
        public TimeValidationRule DefaultValidationRule
        {
            get { return this.defaultValidationRule ?? new TimeValidationRule(); }
            set { this.defaultValidationRule = value; }
        }

        private async Task SaveAsync(string filePath, DashboardContainer dashboard, CancellationToken token)
        {
            await Task.Factory.StartNew(() => { return CoreConfiguration.Instance.CoreRepository.Save(this, filePath, dashboard); }).ConfigureAwait(false);
        }

        /// <summary>
        /// Reports whether the timestamp of the bufferized connection was removed
        /// </summary>
        /// <param name="ci">Bufferized connect used to find the timestamp to remove</param>
        /// <returns>Always false</returns>
        public static bool RemoveConnectionTimeStampAsync(BufferizedConnection ci)
        {
            return false;
        }

        /// <summary>
        /// Get bufferized query equivalent of given query image version
        /// </summary>
        /// <param name="query">Query image version oforiginal query</param>
        /// <returns>Update query using buffer connections' tables</returns>
        public async Task<QueryObject> BuildBufferQueryAsync(QueryObject query, DashboardContainer dashboard)
        {
            return await BuildBufferQueryAsync(query, dashboard, CancellationToken.None);
        }

        /// <summary>
        /// Get bufferized query equivalent of given query image version
        /// </summary>
        /// <param name="query">Query image version oforiginal query</param>
        /// <param name="token">Cancellation token</param>
        /// <returns>Update query using buffer connections' tables</returns>
        public async Task<QueryObject> BuildBufferQueryAsync(QueryObject query, DashboardContainer dashboard, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            QueryObject result = (query == null) ? null : query.Clone();
            if (result != null && result.Tables != null)
            {
                foreach (QueryTable t in result.Tables)
                {
                    ConnectionBase c = (dashboard.Connections == null) ? null : dashboard.Connections.Get(t.ConnectionId);
                    string oldTableId = t.Id;

                    t.Id = GetBufferTableId(new BufferizedConnection(dashboard, c, this.DefaultBuffer, null), t);

                    // fix related items
                    if (result.MainFilterFields != null && result.MainFilterFields.Any())
                    {
                        foreach (QueryField f in result.MainFilterFields.Where(f => f.TableId == oldTableId))
                        {
                            f.TableId = t.Id;
                        }
                    }
                    if (result.Fields != null)
                    {
                        foreach (QueryField f in result.Fields.Where(f => f.TableId == oldTableId).ToList())
                        {
                            f.TableId = t.Id;
                        }
                    }

                    // Fix table query for upcoming table name
                    if (result.TableRelations != null && result.TableRelations.Any())
                    {
                        foreach (DataTableJoinInfo dtji in result.TableRelations)
                        {
                            if (dtji.JoinOn != null)
                            {
                                foreach (AndOrElement<JoinOn> e in dtji.JoinOn.GetAllAndOrElements())
                                {
                                    e.Element.Field1.TableId = GetFieldReferenceTableId(e.Element.Field1, dashboard, query);
                                    e.Element.Field2.TableId = GetFieldReferenceTableId(e.Element.Field2, dashboard, query);
                                }
                            }
                        }
                    }

                    // Fix custom query
                    CustomQueryTable qt = t as CustomQueryTable;
                    if (qt != null)
                    {
                        List<string> tids = (await c.GetTableIdsAsync(token)).Result.ToList();
                        foreach (string id in tids)
                        {
                            qt.CustomQuery = Regex.Replace(qt.CustomQuery
                                        , string.Format(CultureInfo.CurrentCulture, "(\\[?\\w+\\]?\\.)?\\[?\\b{0}\\b\\]?", id)
                                        , this.DefaultBuffer.GetSafeTableName(GetBufferTableId(new BufferizedConnection(dashboard, c, this.DefaultBuffer, null)
                                                                                                , await GetQueryTableFromTableIdAsync(id, this.DefaultBuffer, token))),
                                           RegexOptions.IgnoreCase);
                        }
                    }
                }

                foreach (QueryProgrammabilityTable qt2 in result.Tables.OfType<QueryProgrammabilityTable>().ToList())
                {
                    int i = result.Tables.IndexOf((QueryTable)qt2);
                    result.Tables[i] = new QueryTable(dashboard) { Id = qt2.Id, ConnectionId = qt2.ConnectionId };
                }

                // Fix columns query
                foreach (QueryField f in result.Fields.Where(f => f.HasExpression))
                {
                    foreach (FieldReferenceInfo fieldReferenceInfo in f.Expression.GetAllFieldReferences())
                    {
                        fieldReferenceInfo.TableId = GetFieldReferenceTableId(fieldReferenceInfo, dashboard, query);
                    }
                }
            }

            return await Task.FromResult(result);
        }

        /// <summary>
        /// Get id of the buffer table
        /// </summary>
        /// <param name="connection">Connection info with both source and target idxw</param>
        /// <param name="t">Instance of QueryTable</param>
        /// <returns>Id of the table in buffer</returns>
        public string GetBufferTableId(BufferizedConnection connection, QueryTable t)
        {
            if (connection != null && t != null)
            {
                if (t as CustomQueryTable != null)
                {
                    return t.Id;
                }

                return GetTableId(connection.GetSourceId(), connection.GetTargetId(), t.Id);
            }
            if (connection == null)
            { throw new DashboardParameterNullException("connection"); }
            if (t == null)
            { throw new DashboardParameterNullException("t"); }

            return string.Empty;
        }

        /// <summary>
        /// Bufferizes the table to query in the buffer connection and sets its timestamp
        /// </summary>
        /// <param name="connection">Connection info</param>
        /// <param name="queryTables">List of query tables to look for in the buffer connection</param>
        /// <returns>True if all the tables were added to the buffer connection successfully, false otherwise</returns>
        public async Task<OperationResult<bool>> BufferizeAsync(BufferizedConnection connection, IEnumerable<QueryTable> queryTables)
        {
            return await BufferizeAsync(connection, queryTables, CancellationToken.None);
        }

        /// <summary>
        /// Bufferizes the table to query in the buffer connection and sets its timestamp
        /// </summary>
        /// <param name="connection">Connection info</param>
        /// <param name="queryTables">List of query tables to look for in the buffer connection</param>
        /// <param name="token">The cancellation token to cancel operation</param>
        /// <returns>True if all the tables were added to the buffer connection successfully, false otherwise</returns>
        public async Task<OperationResult<bool>> BufferizeAsync(BufferizedConnection connection, IEnumerable<QueryTable> queryTables, CancellationToken token)
        {
            OperationResult<bool> result = new OperationResult<bool>();

            if (token.IsCancellationRequested)
            {
                result.WasCancelled = true;
                return result;
            }

            if (connection == null)
            {
                result.Exception = new DashboardParameterNullException("connection");
            }
            if (queryTables == null)
            {
                result.Exception = new DashboardParameterNullException("queryTables");
            }

            if (result.HasError)
            {
                return result;
            }

            BufferConnectionBase buffer = connection.BufferConnection ?? this.DefaultBuffer;

            OperationResult<IEnumerable<QueryTable>> iresult = await CheckDataValidityAsync(connection, queryTables, token);
            if (iresult.HasError)
            {
                result.Exception = iresult.Exception;
                return result;
            }

            IEnumerable<QueryTable> tables = iresult.Result;
            foreach (QueryTable t in tables)
            {
                iresult = await CheckDataValidityAsync(connection, new QueryTable[] { t }, token);
                if (iresult.HasError)
                {
                    result.Exception = iresult.Exception;
                    return result;
                }

                //this updates whenever the time stamp is beyond the validation rule
                if (iresult.Result.Any())
                {
                    OperationResult<SchemaTable> stResult;
                    try
                    {
                        stResult = await connection.Source.GetSchemaTableAsync(t, token);
                        if (stResult.HasError || stResult.Result == null)
                        {
                            if (stResult.HasError)
                            {
                                result.Exception = stResult.Exception;
                            }
                            else
                            {
                                result.Exception = new DashboardException(DashboardErrorCode.IQ_UnableToCreateTableSchema,
                                Resources.Err_UnableToCreateTableSchema, true);
                            }

                            return result;
                        }

                        stResult.Result.Id = GetBufferTableId(connection, t);
                        OperationResult<bool> oper = buffer.CreateTableAsync(stResult.Result, token);
                        if (!oper.Result)
                        {
                            result.Exception = oper.Exception ?? (new DashboardException(DashboardErrorCode.IQ_UnableToCreateTable,
                                Resources.Err_UnableToCreateTable, true));
                            return result;
                        }
                    }
                    catch (Exception e) when (e is OperationCanceledException || e is TaskCanceledException)
                    {
                        result.WasCancelled = true;
                        return result;
                    }
                    catch (Exception ex)
                    {
                        result.Exception = new DashboardException(DashboardErrorCode.IQ_UnableToCreateTable,
                            string.Format(CultureInfo.CurrentCulture, Resources.Err_FailToCreateBufferTableFormat, t.Id, ex.Message), true);
                        return result;
                    }

                    try
                    {
                        string targeId = stResult.Result.Id;
                        stResult.Result.Id = t.Id;
                        QueryResultTable data = null;

                        SchemaProgrammabilityTable spt;
                        if ((spt = stResult.Result as SchemaProgrammabilityTable) != null)
                        {
                            QueryProgrammabilityTable qpt;
                            if ((qpt = t as QueryProgrammabilityTable) != null)
                            {
                                OperationResult<QueryResult> oresult = await connection.GetDataTableFromQueryAsync(GetProgrammabilityTableQueryObject(spt, qpt), token);
                                data = oresult.Result.Data;
                                if (oresult.HasError)
                                {
                                    result.Exception = oresult.Exception;
                                    return result;
                                }
                            }
                        }

                        Core.OperationResult<QueryResultTable> temp = await connection.Source.GetDataTableFromSchemaAsync(stResult.Result, token);
                        if (temp.HasError)
                        {
                            result.Exception = temp.Exception;
                            return result;
                        }

                        if (data == null)
                        {
                            data = temp.Result;
                        }

                        if (data != null)
                        {
                            data.TableName = targeId;
                        }
                        OperationResult<bool> insertResult = await buffer.UpdateTableAsync(data, token);
                        if (!insertResult.Result)
                        {
                            result.Exception = insertResult.Exception ?? new DashboardException(DashboardErrorCode.IQ_UnableToCreateBuffer,
                            Resources.Err_UnableToCreateBuffer, true);

                            return result;
                        }

                        data = null;
                    }
                    catch (Exception e) when (e is OperationCanceledException || e is TaskCanceledException)
                    {
                        result.WasCancelled = true;
                        return result;
                    }
                    catch (Exception ex)
                    {
                        result.Exception = new DashboardException(DashboardErrorCode.IQ_UnableToUpdateBuffer,
                            string.Format(CultureInfo.CurrentCulture, Resources.Err_FailToCreateDataBufferFormat, ex.Message), true);
                        return result;
                    }
                }
            }

            result.Result = true;

            return result;
        }

        private static QueryObject GetProgrammabilityTableQueryObject(SchemaProgrammabilityTable spt, QueryProgrammabilityTable qpt)
        {
            QueryObject result = new QueryObject();
            QueryTable t = qpt.Clone();
            result.Tables.Clear();
            result.Tables.Add(t);
            result.Fields.Clear();
            result.Fields.AddRange(spt.Fields.Select(f => new QueryField() { IsInResult = true, Id = f.Id, TableId = t.Id, Type = f.Type }).ToList());
            return result;
        }

        /// <summary>
        /// Gets the table ids of the required tables of the given connection from the custom queries of the given CustomQueryTables
        /// </summary>
        /// <param name="connection">Connection up from which to retrieve the required tables</param>
        /// <param name="queryTables">Table query with custom queries to exam</param>
        /// <param name="token">Cancellation token</param>
        /// <returns>List of table ids required by the custom queries of the provided tables</returns>
        private static async Task<IEnumerable<string>> GetRequiredTableIdsFromCustomQueryTablesAsync(ConnectionBase connection
                                                                                                    , IEnumerable<CustomQueryTable> queryTables
                                                                                                    , CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            List<string> result = new List<string>();

            if (queryTables?.Any() ?? false)
            {
                var _tableIds = (await connection.GetTableIdsAsync(token)).Result;
                if (_tableIds == null || queryTables == null)
                {
                    return result;
                }

                foreach (string id in _tableIds)
                {
                    foreach (CustomQueryTable qTable in queryTables)
                    {
                        if (!result.Contains(id) && Regex.IsMatch(qTable.CustomQuery, string.Format(CultureInfo.CurrentCulture, @"\b{0}\b", id), RegexOptions.IgnoreCase))
                        {
                            result.Add(id);
                        }
                    }
                }
            }

            return result;
        }

        private static async Task<QueryTable> GetQueryTableFromTableIdAsync(string tableId, ConnectionBase c, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            QueryTable result = new QueryTable(c.Dashboard) { Id = tableId, ConnectionId = c.Id };
            OperationResult<SchemaTable> oresult = await c.GetSchemaTableAsync(result, token);
            if (oresult.Result != null)
            {
                result.Id = oresult.Result.Id;
            }

            return result;
        }

        /// <summary>
        /// Filters the tables by removing CustomQueryTables and adding every table required to fulfill the CustomQueryTables' custom queries
        /// </summary>
        /// <param name="connection">Connection from which to retrieve the required tables for the custom query</param>
        /// <param name="queryTables">List of tables where to find the tables for the custom queries</param>
        /// <returns>List of tables cleaned of any CustomQueryTable and containing all the tables required by the custom queries</returns>
        private static async Task<IEnumerable<QueryTable>> GetRequiredTablesAsync(BufferizedConnection connection, IEnumerable<QueryTable> queryTables, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            List<QueryTable> result = queryTables.Where(t => !(t is CustomQueryTable)).ToList();

            foreach (string tableId in await GetRequiredTableIdsFromCustomQueryTablesAsync(connection.Source, queryTables.OfType<CustomQueryTable>(), token))
            {
                if (!result.Any(t => t.Id == tableId))
                {
                    result.Add(await GetQueryTableFromTableIdAsync(tableId, connection.Source, token));
                }
            }

            return result;
        }

        /// <summary>
        /// Gets whether the table timestamp is valid for the current rule validation or not
        /// </summary>
        /// <param name="connection">Connection up from which to retrieve the timestamp</param>
        /// <param name="tableId">Data table for which to query the timestamp</param>
        /// <returns>True if table exists, false otherwise</returns>
        private bool IsTimestampValid(BufferizedConnection connection, string tableId)
        {
            ConnectionTimeStamp cts = GetConnectionTimeStamp(connection);
            return (cts != null) ? (connection.ValidationRule ?? this.DefaultValidationRule).IsTimeStampValid(tableId, cts.TimeStamps) : false;
        }

        /// <summary>
        /// Filters the list of tables by timestamp validation
        /// </summary>
        /// <param name="connection">Connection from which to retrieve the buffered tables timestamps</param>
        /// <param name="queryTables">List of tables to check for</param>
        /// <returns>List of table that need to be inserted in the buffer again</returns>
        private async Task<OperationResult<IEnumerable<QueryTable>>> CheckDataValidityAsync(BufferizedConnection connection, IEnumerable<QueryTable> queryTables, CancellationToken token)
        {
            OperationResult<IEnumerable<QueryTable>> result = new OperationResult<IEnumerable<QueryTable>>();

            if (token.IsCancellationRequested)
            {
                result.WasCancelled = true;
                return result;
            }

            BufferConnectionBase buffer = (connection.BufferConnection ?? this.DefaultBuffer);

            List<QueryTable> tables = new List<QueryTable>();
            result.Result = tables;

            if (connection.GetSourceId() == connection.GetTargetId())
            {
                return result;
            }

            OperationResult<bool> bresult = await connection.IsConnectionValidAsync(token);
            if (!bresult.Result)
            {
                if (bresult.HasError)
                {
                    result.Exception = bresult.Exception;
                }
                else
                {
                    result.Exception = new DashboardException(DashboardErrorCode.IC_ConnectionFailed, string.Format(CultureInfo.CurrentCulture, Resources.Err_ConnectionFailedFormat, connection.Source.Name), true);
                }
                return result;
            }

            foreach (QueryTable t in await GetRequiredTablesAsync(connection, queryTables, token))
            {
                string tableId = GetBufferTableId(connection, t);
                if (!((await buffer.DoesTableExistAsync(tableId, token)).Result && IsTimestampValid(connection, tableId)))
                {
                    tables.Add(t);
                }
            }

            return result;
        }

        private bool ExistsTable(string targetid, string tableId)
        {
            return BufferConnections.Any(bc => bc.TargetId == targetid && bc.TimeStamps.Any(ts => ts.Table.ToUpperInvariant() == tableId.ToUpperInvariant()));
        }

        private string GetTableId(string sourceId, string targetId, string tableId)
        {
            return BufferConnections.FirstOrDefault(bc => bc.TargetId == targetId && bc.SourceId == sourceId)
                ?.TimeStamps.FirstOrDefault(ts => Regex.IsMatch(ts.Table, string.Format(CultureInfo.CurrentCulture, "^{0}(_[0-9]+)?$", tableId), RegexOptions.IgnoreCase))?.Table
                ?? BuildTableId(targetId, tableId);
        }

        private string BuildTableId(string targetId, string tableId)
        {
            string _tableId = tableId;
            Int32 i = 1;

            while (ExistsTable(targetId, _tableId) && i <= Int32.MaxValue)
            {
                _tableId = string.Format(CultureInfo.CurrentCulture, "{0}_{1}", tableId, i++);
            }

            if (i < int.MaxValue)
            {
                return _tableId;
            }

            throw new DashboardException(DashboardErrorCode.IC_FailedToCreateTableId, string.Format(CultureInfo.CurrentCulture, Resources.Err_FailedToCreateTableIdFormat, tableId), true);
        }

        private string GetFieldReferenceTableId(FieldReferenceInfo fieldInfo, DashboardContainer dashboard, QueryObject query)
        {
            ConnectionBase c = (dashboard.Connections == null) ? null : dashboard.Connections.Get(fieldInfo.ConnectionId);
            return GetBufferTableId(new BufferizedConnection(dashboard, c, DefaultBuffer, null), query.Tables.First(t => t.Id == fieldInfo.TableId));
        }

        /// <summary>
        /// Saves singleton in its current path
        /// </summary>
        /// <returns>Asynchronous operation</returns>
        public async Task SaveAsync(DashboardContainer dashboard, CancellationToken token)
        {
            await SaveAsync(filePathValue, dashboard, token);
        }

        /// <summary>
        /// Gets the <see cref="ConnectionTimeStamp"/> instance that is mapped to the given connection
        /// </summary>
        /// <param name="connection">Connection for which to fetch the time stamp</param>
        /// <returns>ConnecitonTimeStamp instance or null if none matching mapping found</returns>
        private ConnectionTimeStamp GetConnectionTimeStamp(BufferizedConnection connection)
        {
            string sourceId = connection.GetSourceId();
            string targetId = connection.GetTargetId();

            return BufferConnections.FirstOrDefault(c => c.SourceId == sourceId && c.TargetId == targetId);
        }

        /// <summary>
        /// Sets the time stamp of the connection info for a specific table
        /// </summary>
        /// <param name="connectionInfo">Connecton info object to update</param>
        /// <param name="tableId">Table for which to set time stamp</param>
        /// <param name="timeStamp">Time stamp of the table</param>
        private void SetTimeStampAsync(BufferizedConnection connectionInfo, string tableId, DateTime timeStamp)
        {
        }
    }
}
