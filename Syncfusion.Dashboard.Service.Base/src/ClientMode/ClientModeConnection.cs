/*
 * Serves the designer's client-mode sources through two operations: fetching a schema, and copying
 * selected tables into the intermediate database. Each call builds a new DataServiceHelper from
 * the client id and hands it the request. ToResponse then turns the helper's DataServiceResponse
 * into the DBServiceResponse that the connection contract returns. No state is kept between calls,
 * so the two operations can run in any order and be repeated. The other connection members either
 * return fixed values (not relational, no identity parameters) or throw NotSupportedException.
 */
namespace Syncfusion.Dashboard.Service.Base.ClientMode
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Threading;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Core;
    using Syncfusion.Dashboard.Core.Connection;
    using Syncfusion.Dashboard.Core.Connection.Schema;
    using Syncfusion.Dashboard.Core.DataSources;
    using Syncfusion.Dashboard.Core.Helpers;
    using Syncfusion.Dashboard.Service.Base.Implementation.DataService;

    /// <summary>
    /// The connection of the designer's web and file sources: their schema tree, and the copy of their selected
    /// tables into the intermediate database, through DataServiceHelper. After the copy the designer queries the
    /// intermediate database through that database's own connection, so the query members of a connection are
    /// not supported here.
    /// </summary>
    public class ClientModeConnection : ClientModeConnectionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientModeConnection"/> class.
        /// </summary>
        /// <param name="dashboard">Parent dashboard container.</param>
        /// <param name="id">Connection id.</param>
        /// <param name="name">Connection name.</param>
        public ClientModeConnection(DashboardContainer dashboard, string id, string name)
            : base(dashboard, ClientModePlugin.ClientModePluginUID, id, name)
        {
        }

        #region Client mode

        /// <summary>
        /// The tables and columns of a web or file source (the designer's data source model).
        /// </summary>
        public override DBServiceResponse GetTreeViewSchema(string clientID, object inputData, object userCredential)
        {
            // The helper is created for this call and dropped after it, so nothing from one schema
            // request carries over to the next. inputData and userCredential reach
            // ValidateAndGetSchema unchanged.
            return ToResponse(new DataServiceHelper(clientID).ValidateAndGetSchema(inputData, userCredential));
        }

        /// <summary>
        /// Creates the selected tables ("schemas") of the source ("datasource") in the intermediate database
        /// ("intermediateDb", "intermediateDbTotalRows") and copies the source's rows into them.
        /// </summary>
        public override DBServiceResponse MoveDataToIntermediateDB(bool ignoreSchemaFetch, string clientId, Dictionary<string, object> jsonData, string conString)
        {
            // The designer hands the data source on as its model or as the model's JSON text.
            if (jsonData["datasource"] is Web.Serialization.Model.DataSources.DataSource)
            {
                // The caller's dictionary is changed in place, so after the call its "datasource"
                // entry is JSON text even if a model was passed in. A string or null entry fails
                // the type test above and is passed on as it is. A dictionary without the
                // "datasource" key makes the indexer in that test throw KeyNotFoundException
                // before anything is copied.
                jsonData["datasource"] = JsonConvert.SerializeObject(jsonData["datasource"]);
            }

            // The whole dictionary, with its datasource now text, string or null, goes to
            // CreateTableFromSchema. The result is mapped the same way as the schema reply, so
            // both operations report through the same four fields.
            return ToResponse(new DataServiceHelper(clientId).CreateTableFromSchema(jsonData));
        }

        /// <summary>
        /// Not supported: the sample rows are read from the intermediate database.
        /// </summary>
        public override DataTable GetSampleData()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Assigns Status, Message, Data and Table to a new DBServiceResponse. If the helper
        /// returns null, reading its members throws NullReferenceException here instead of
        /// producing an empty reply.
        /// </summary>
        private static DBServiceResponse ToResponse(DataServiceResponse response)
        {
            return new DBServiceResponse { Status = response.Status, Message = response.Message, Data = response.Data, Table = response.Table };
        }

        #endregion

        #region Connection members not supported by a client-mode source

        /// <summary>
        /// Returns the same false as ClientModePlugin.IsRelational, so the connection and its
        /// plug-in agree.
        /// </summary>
        public override bool IsRelational
        {
            get { return false; }
        }

        /// <summary>
        /// Builds a new empty dictionary on each call, so a caller that adds entries does not
        /// change what the next call returns.
        /// </summary>
        public override Dictionary<string, string> GetIdentityParameters()
        {
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Every member from here to the end of the class throws NotSupportedException, whatever
        /// its arguments, null ones included. Table creation, data moves, removal, renaming and
        /// existence checks are not done through this connection.
        /// </summary>
        public override OperationResult<bool> CreateTable(DataSourceTable table, List<string> primaryKey = null)
        {
            throw new NotSupportedException();
        }

        public override OperationResult<bool> MoveDataToConnection(string input, DataInputType inputType, DataSourceTable tableSchema)
        {
            throw new NotSupportedException();
        }

        public override OperationResult<bool> MoveDataTableToConnection(DataTable table, DataSourceTable tableSchema, bool isAlterTableOnSchemaChangeNeeded = false)
        {
            throw new NotSupportedException();
        }

        public override OperationResult<bool> RemoveDataTable(DataSourceTable table)
        {
            throw new NotSupportedException();
        }

        public override OperationResult<bool> RenameTableInTargetServer(string tablename, DataSourceTable dataSourceTable)
        {
            throw new NotSupportedException();
        }

        public override string GetFieldFullName(QueryField field)
        {
            throw new NotSupportedException();
        }

        public override List<string> BuildFormattedExpressionText(string displayText, DataSource dataSet)
        {
            throw new NotSupportedException();
        }

        public override bool IsExpressionContainsFieldName(string displayText, DataSource dataSet)
        {
            throw new NotSupportedException();
        }

        public override List<string> GetExpressionFieldName(string displayText, DataSource dataSet)
        {
            throw new NotSupportedException();
        }

        public override bool IsValidQuery(string query)
        {
            throw new NotSupportedException();
        }

        public override SimplifiedDataType GetExpressionDataType(string query, DataSource dataSet)
        {
            throw new NotSupportedException();
        }

        public override DateTime UpdateEndDate(DateTime date)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A connection test throws instead of returning false, so probing this connection ends in
        /// the exception rather than a false result.
        /// </summary>
        protected override bool DoesConnectionSucceedAsync()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// These Task-returning members are not async, so the exception is thrown at the call
        /// itself rather than stored in a returned task. An await around such a call is never
        /// reached.
        /// </summary>
        protected override Task<SchemaTable> GetSchemaTableInternalAsync(QueryTable table, CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        public override Task<OperationResult<QueryResultTable>> GetDataTableFromSchemaAsync(SchemaTable schemaTable, CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        protected override IEnumerable<SchemaField> GetCustomQuerySchemaFieldsInternal(CustomQueryTable queryTable)
        {
            throw new NotSupportedException();
        }

        protected override Task<IEnumerable<SchemaField>> GetCustomQuerySchemaFieldsInternalAsync(CustomQueryTable queryTable, CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        protected override IEnumerable<SchemaField> GetProgrammibilityFieldsInternalAsync(QueryProgrammabilityTable programmabilityTable)
        {
            throw new NotSupportedException();
        }

        protected override void GetTempTableForProgrammibilityField(QueryProgrammabilityTable programmabilityTable)
        {
            throw new NotSupportedException();
        }

        protected override ConnectionSchema GetSchemaInternalAsync(string category, SchemaDetails schemaDetails, bool shouldLazyLoad)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Both PortConnection overloads throw, so a client-mode connection cannot be ported to
        /// another connection from either an extension or a dictionary of settings.
        /// </summary>
        public override ConnectionBase PortConnection(IDataExtension connectionInfo)
        {
            throw new NotSupportedException();
        }

        public override ConnectionBase PortConnection(Dictionary<string, string> connectionInfo)
        {
            throw new NotSupportedException();
        }

        public override string GetOriginalConnectionString()
        {
            throw new NotSupportedException();
        }

        public override bool AreParametersOk()
        {
            throw new NotSupportedException();
        }

        public override DateTime GetCurrentDateTime()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The overload with isVirtualExpression throws just like the two-argument one above, for
        /// either value of the flag.
        /// </summary>
        public override List<string> BuildFormattedExpressionText(string displayText, DataSource dataSet, bool isVirtualExpression = false)
        {
            throw new NotSupportedException();
        }

        public override DataSourceTable PrePareDataSourceTable(DataTable dataTable, string tableName, string schemaName, bool isProcedure = false)
        {
            throw new NotSupportedException();
        }

        public override DataTable GetSelectQueryForSourceConnection(DataSourceTable dataSourceTable, string tableName, bool isRefresh = false)
        {
            throw new NotSupportedException();
        }

        public override Dictionary<string, List<string>> IsTableExist(List<string> tableNames)
        {
            throw new NotSupportedException();
        }

        public override Dictionary<string, List<string>> IsTableExist(List<DataSourceTable> tableNames)
        {
            throw new NotSupportedException();
        }

        public override SimplifiedDataType ToSimplified(string connectionFieldType)
        {
            throw new NotSupportedException();
        }

        public override Task<OperationResult<IEnumerable<string>>> GetTableIdsAsync(CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Clone throws for both values of newId, so this connection cannot be duplicated through
        /// the IItem contract.
        /// </summary>
        public override IItem Clone(bool newId = false)
        {
            throw new NotSupportedException();
        }

        protected override DbConnection GetProgrammabilityConnectionFromCache(string uniqueId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Like the Task-returning members above, these throw at the call rather than returning a
        /// faulted task.
        /// </summary>
        protected override Task<QueryResult> GetDataTableInternalAsync(QueryObject query, CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        protected override Task<QueryResult> GetAggregatedDataFromSummarizedTableInternalAsync(QueryObject query, CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        protected override bool DoesTableExistAsync(QueryTable table)
        {
            throw new NotSupportedException();
        }

        protected override Task<bool> DoesFieldExistAsync(QueryField field, QueryTable table, CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
