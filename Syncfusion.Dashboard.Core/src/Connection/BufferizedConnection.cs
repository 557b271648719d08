using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Properties;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents class for bufferized connection. It will takes last updated or defined data from buffer connection and source connection and gets last updated data or defined data from buffer connection to update the data in connection.
    /// </summary>
    public sealed class BufferizedConnection
    {
        /// <summary>
        /// Create a new instance of bufferized connection object with the specified buffer connection and source connection.
        /// </summary>
        /// <param name="dashboard">The dashboard where the connection is in.</param>
        /// <param name="source">The source connection which is going to be bufferized.</param>
        /// <param name="target">The target connection where the bufferize is made upon.</param>
        /// <param name="validationRule">Checks the time validation for source connection with buffer and  decides about triggering refresh on source connection.</param>
        public BufferizedConnection(DashboardContainer dashboard, ConnectionBase source, BufferConnectionBase target = null, TimeValidationRule validationRule = null)
        {
            Dashboard = dashboard ?? throw new ArgumentNullException(nameof(dashboard));
            // When no target is given, the dashboard's default buffer is used.
            BufferConnection = target == null ? dashboard.DefaultBuffer : target;

            Source = source ?? throw new DashboardParameterNullException(nameof(source));
            // When no rule is given, the default rule of the dashboard's buffer update manager is
            // used.
            ValidationRule = validationRule ?? BufferUpdateManager.GetInstance(dashboard).DefaultValidationRule;
        }

        /// <summary>
        /// Gets the dashboard in which the connection resides. 
        /// </summary>
        public DashboardContainer Dashboard { get; }

        /// <summary>
        /// Gets the Buffer connection. This is where the data are saved.
        /// </summary>
        public BufferConnectionBase BufferConnection { get; }

        /// <summary>
        /// Gets the Source connection. This is the connection whose data will be bufferized upon.
        /// </summary>
        public ConnectionBase Source { get; }

        /// <summary>
        /// Gets the validation rule.
        /// </summary>
        public TimeValidationRule ValidationRule { get; }

        /// <summary>
        /// Checks the basic parameters of the connection.
        /// </summary>
        /// <returns>
        /// <c>true</c> if all the checks are passed otherwise <c>false</c>.
        /// </returns>
        public bool AreParametersOk()
        {
            return BufferConnection.AreParametersOk() && Source.AreParametersOk();
        }

        /// <summary>
        /// Checks the validity of the connection.
        /// </summary>
        /// <returns><see cref="OperationResult{Boolean}"/> with Result set to true if the connection validity is valid.</returns>
        public async Task<OperationResult<bool>> IsConnectionValidAsync()
        {
            return await IsConnectionValidAsync(CancellationToken.None);
        }

        /// <summary>
        /// Checks the validity of the connection.
        /// </summary>
        /// <param name="token">The <see cref="CancellationToken"/> used to signal cancellation.</param>
        /// <returns><see cref="OperationResult{Boolean}"/> with Result set to true if the connection validity is valid.</returns>
        public async Task<OperationResult<bool>> IsConnectionValidAsync(CancellationToken token)
        {
            // Initialize result
            OperationResult<bool> result = new OperationResult<bool>();

            // Check cancellation
            if (token.IsCancellationRequested)
            {
                // An early cancellation returns before any connection is touched.
                result.WasCancelled = true;
                return result;
            }

            // Check the parameters
            if (!AreParametersOk())
            {
                // Missing parameters are reported against the source's name, even when it is the
                // buffer's parameters that failed.
                result.Exception = new DashboardException(DashboardErrorCode.IC_BufferizedParametersRequired, string.Format(CultureInfo.CurrentCulture, Resources.Err_BufferizedConnectionInfoRequiredFormat, Source.Name), true);
                return result;
            }

            // If target null, cannot do anything
            var target = this.BufferConnection;
            // With no buffer connection, the method returns an error rather than falling back to
            // the source.
            if (target == null)
            {
                result.Exception = new DashboardException(DashboardErrorCode.IC_BufferConnectionNull, Resources.Err_BufferConnectionNull, true);
                return result;
            }

            // Check the buffer validity
            var tempResult = target.IsConnectionValidAsync();

            // The source is checked only after the buffer is found valid. A buffer failure is
            // reported on its own and never reaches the source.
            if (tempResult.Result)
            {
                // Buffer is valid, so check source
                return Source.IsConnectionValidAsync();
            }

            // Not valid, so set with proper message and exception
            string errorMessage = string.Format(CultureInfo.CurrentCulture, Resources.Err_ConnectionFailedFormat, Source.Name);

            // If there is error, we want to include that error in the message
            if (tempResult.HasError)
            {
                // The buffer's own error text is appended to the source-named message so the
                // reason is not lost.
                errorMessage = string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, errorMessage, tempResult.Exception.Message);
            }
            
            result.Exception = new DashboardException(DashboardErrorCode.IC_BufferConnectionFailed, errorMessage, true);

            return result;
        }

        /// <summary>
        /// Gets the table full id of target (buffer) connection, if there is no buffer, source full table id.
        /// </summary>
        /// <returns><see cref="String"/> containing full id of table.</returns>
        public string GetTargetId()
        {
            // With no buffer, the source identifier is used, so callers always get an identifier
            // to query against.
            if (this.BufferConnection == null)
            {
                return this.Source.GetIdentifier();
            }

            return this.BufferConnection.GetIdentifier();
        }

        /// <summary>
        /// Gets the table full id of source connection.
        /// </summary>
        /// <returns><see cref="String"/> containing full id of table.</returns>
        public string GetSourceId()
        {
            return this.Source.GetIdentifier();
        }

        /// <summary>
        /// Gets the datatable from the specified query asynchronously. 
        /// </summary>
        /// <param name="query"><see cref="QueryObject"/> to use to retrieve data.</param>
        /// <returns><see cref="OperationResult{QueryResult}"/> with DataTable set to the table.</returns>
        /// <remarks>This method will result in exceptions if connection is not valid, or query is not valid.</remarks>
        public async Task<OperationResult<QueryResult>> GetDataTableFromQueryAsync(QueryObject query)
        {
            return await GetDataTableFromQueryAsync(query, CancellationToken.None);
        }

        /// <summary>
        /// Gets the datatable from the specified query asynchronously and monitor for cancellation request.
        /// </summary>
        /// <param name="query"><see cref="QueryObject"/> to use to retrieve data.</param>
        /// <param name="token">The <see cref="CancellationToken"/> used to signal cancellation.</param>
        /// <returns><see cref="OperationResult{QueryResult}"/> with DataTable set to the table.</returns>
        /// <remarks>This method will result in exceptions if connection is not valid, or query is not valid.</remarks>
        public async Task<OperationResult<QueryResult>> GetDataTableFromQueryAsync(QueryObject query, CancellationToken token)
        {
            // Initialize result
            OperationResult<QueryResult> result = new OperationResult<QueryResult>();

            // Check cancellation
            if (token.IsCancellationRequested)
            {
                // An early cancellation returns before validation, so Result stays null.
                result.WasCancelled = true;
                return result;
            }

            // Validate connection
            OperationResult<bool> connCheck = await IsConnectionValidAsync(token);

            // The result shell is built before the try block, so even a failed or rejected query
            // returns paging values. With a null query, Limit is Int32.MaxValue and StartIndex is
            // 0, and Data is an empty QueryResultTable.
            result.Result = new QueryResult()
            {
                Limit = query?.MaximumRows ?? Int32.MaxValue,
                StartIndex = query?.StartIndex ?? 0,
                Data = new QueryResultTable()
            };

            try
            {
                // Connection is valid, and query is valid, so make buffer update
                if (connCheck.Result && Source.ValidateQuery(query))
                {
                    // Make a bufferize
                    OperationResult<bool> bufferCheck = await BufferUpdateManager.GetInstance(this.Dashboard).BufferizeAsync(this, query.Tables, token);

                    // Success, so proceed
                    if (bufferCheck.Result)
                    { 
                        // Build the query for the buffer connection and run it there
                            var dataResult = await BufferUpdateManager.GetInstance(this.Dashboard).BuildBufferQueryAsync(query, this.Dashboard, token);
                        return await this.BufferConnection.GetDataTableAsync(dataResult, token);
                    }

                    // Fail, so stop and set exception
                    result.Exception = bufferCheck.HasError ? bufferCheck.Exception : new DashboardException(DashboardErrorCode.IQ_UnableToCreateBuffer, Resources.Err_UnableToCreateBuffer, true);
                    return result;
                }

                if (connCheck.HasError)
                {
                    // Has some error, so set it
                    result.Exception = connCheck.Exception;
                }
            }
            catch (DashboardException ex)
            {
                // Error, so save the exception
                result.Exception = ex;
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
            {
                result.WasCancelled = true;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped in a DashboardException whose message keeps the
                // original reason.
                result.Exception = new DashboardException(DashboardErrorCode.IQ_UnableToRetrieveDataTable, string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, Resources.Err_UnableToRetrieveDatatable, ex.Message), true);
            }

            return result;
        }

        public async Task<OperationResult<IEnumerable<SchemaField>>> GetSchemaFieldsFromCustomQueryAsync(CustomQueryTable queryTable)
        {
            return await GetSchemaFieldsFromCustomQueryAsync(queryTable, CancellationToken.None);
        }

        public async Task<OperationResult<IEnumerable<SchemaField>>> GetSchemaFieldsFromCustomQueryAsync(CustomQueryTable queryTable, CancellationToken token)
        {
            // Initialize result
            OperationResult<IEnumerable<SchemaField>> result = new OperationResult<IEnumerable<SchemaField>>() { Result = new SchemaField[0] };

            // Check cancellation
            if (token.IsCancellationRequested)
            {
                result.WasCancelled = true;
                return result;
            }

            // The single table is wrapped in a query object so it can go through the same
            // buffering path as ordinary queries.
            var tq = new QueryObject();
            tq.Tables.Add(queryTable);

            // Make a bufferize
            var customList = new List<SchemaField>();
            // The buffer is filled from the source before its schema is read, so the fields
            // describe the buffered copy of the custom query.
            var bufferCheck = await BufferUpdateManager.Instance.BufferizeAsync(this, tq.Tables, token);
            if (bufferCheck.Result)
            {
                var query = await BufferUpdateManager.Instance.BuildBufferQueryAsync(tq, this.Dashboard);
                var target = this.BufferConnection;
                // The query handed in held exactly one custom query table, so the first
                // CustomQueryTable in the rebuilt buffer query is taken as its counterpart.
                var customResult = await target.GetCustomQuerySchemaFieldsAsync(query.Tables.OfType<CustomQueryTable>().First(), token);
                if (customResult.HasError)
                {
                    result.Exception = customResult.Exception;
                    return result;
                }
                customList = customResult.Result.ToList();
            }
            else
            {
                result.Exception = new DashboardException(DashboardErrorCode.IQ_UnableToCreateBuffer, Resources.Err_UnableToCreateBuffer, true);
                return result; ;
            }

            // Fields from a custom query are filed under a schema category with the fixed id
            // "Custom", keyed by the source connection id rather than the buffer's, so callers see
            // them as belonging to the source.
            var schema = new SchemaCategory(new ConnectionSchema(this.Source.Id)) { Id = "Custom" };
            var t = new SchemaTable(schema) { Id = queryTable?.Id };
            var list = new List<SchemaField>();
            foreach (var field in customList)
            {
                // Each field is rebuilt under the new table so that its parent is this schema
                // table. The type is cloned so the returned fields do not share type objects with
                // the buffer's result.
                list.Add(new SchemaField(t) { Id = field.Id, Type = field.Type.Clone() });
            }
            result.Result = list;

            // Return model
            return result;
        }

        public async Task<OperationResult<IEnumerable<SchemaField>>> GetSchemaFieldsFromProgrammabilityAsync(QueryProgrammabilityTable programmabilityTable, CancellationToken token)
        {
            // Initialize result
            OperationResult<IEnumerable<SchemaField>> result = new OperationResult<IEnumerable<SchemaField>>() { Result = new SchemaField[0] };

            // Check cancellation
            if (token.IsCancellationRequested)
            {
                result.WasCancelled = true;
                return result;
            }

            // The single procedure table is wrapped in a query object so it can go through the
            // same buffering path as ordinary queries.
            var tq = new QueryObject();
            tq.Tables.Add(programmabilityTable);

            // Make a bufferize
            var schemaFieldList = new List<SchemaField>();
            // The buffer is filled from the source first, so the stored procedure's fields are
            // read from the buffered copy.
            var bufferCheck = await BufferUpdateManager.Instance.BufferizeAsync(this, tq.Tables, token);
            if (bufferCheck.Result)
            {
                var query = await BufferUpdateManager.Instance.BuildBufferQueryAsync(tq, this.Dashboard);
                var target = this.BufferConnection;
                // The query handed in held exactly one programmability table, so the first
                // QueryProgrammabilityTable in the rebuilt buffer query is taken as its
                // counterpart.
                var programmabilityResult = await target.GetProgrammibilitySchemaFieldsAsync(query.Tables.OfType<QueryProgrammabilityTable>().First(), token);
                if (programmabilityResult.HasError)
                {
                    result.Exception = programmabilityResult.Exception;
                    return result;
                }
                schemaFieldList = programmabilityResult.Result.ToList();
            }
            else
            {
                result.Exception = new DashboardException(DashboardErrorCode.IQ_UnableToCreateBuffer, Resources.Err_UnableToCreateBuffer, true);
                return result; ;
            }

            // Stored procedure fields go under the fixed category id "Programmability", keyed by
            // the source connection id, in the same way as custom query fields.
            var schema = new SchemaCategory(new ConnectionSchema(Source.Id)) { Id = "Programmability" };
            var t = new SchemaTable(schema) { Id = programmabilityTable?.Id };
            var list = new List<SchemaField>();
            foreach (var field in schemaFieldList)
            {
                // The field is rebuilt under the source-side table and its type is cloned, as for
                // custom query fields.
                list.Add(new SchemaField(t) { Id = field.Id, Type = field.Type.Clone() });
            }
            result.Result = list;

            // Return model
            return result;
        }
    }
}
