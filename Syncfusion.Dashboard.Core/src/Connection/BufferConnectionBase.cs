using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Properties;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Base class for connection which will store data locally instead of querying server for data. 
    /// This connection class will store the queried data locally in the dashboard.
    /// Type of connection is relational.
    /// </summary>
    public abstract class BufferConnectionBase : ConnectionBase
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BufferConnectionBase"/> class.
        /// </summary>
        /// <param name="dashboard">The dashboard.</param>
        /// <param name="typeUID">The type UID.</param>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        protected BufferConnectionBase(DashboardContainer dashboard, Guid typeUID, string id, string name)
            : base(dashboard, typeUID, id, name)
        {

        }

        #endregion

        #region properties

        /// <summary>
        /// Data driven connection mechanisms are always relational
        /// </summary>
        public sealed override bool IsRelational
        {
            // Sealed, so derived buffer connections cannot report themselves as non-relational.
            get { return true; }
        }
        #endregion

        #region public methods

        /// <summary>
        /// By default the name passes through as given. Derived connections can override this to
        /// adapt names to their storage.
        /// </summary>
        public virtual string GetSafeTableName(string tableName)
        {
            return tableName;
        }

        /// <summary>
        /// Creates the table, replacing the existing one if same name.
        /// </summary>
        /// <param name="table">The table to create.</param>
        /// <returns>Success of the create operation and any exceptions encountered while creating table.</returns>
        public OperationResult<bool> CreateTableAsync(SchemaTable table)
        { 
            return CreateTableAsync(table, CancellationToken.None);
        }

        /// <summary>
        /// Creates the table with a cancellation token, replacing the existing one if same name.
        /// </summary>
        /// <param name="table">The table to create.</param>
        /// <returns>Success of the create operation and any exceptions encountered while creating table.</returns>
        public OperationResult<bool> CreateTableAsync(SchemaTable table, CancellationToken cancellationToken)
        {
            OperationResult<bool> result = new OperationResult<bool>();
            // Cancellation is checked only before work starts. The internal create and remove
            // calls receive no token.
            if (cancellationToken.IsCancellationRequested)
            { result.WasCancelled = true; return result; }

            if (table == null)
            {
                result.Exception = new DashboardParameterNullException(nameof(table));
                return result;
            }

            // When the connection is invalid but reports no error, the result stays false with no
            // exception.
            OperationResult<bool> connectionValidResult = IsConnectionValidAsync();
            if (connectionValidResult.Result)
            {
                try
                {
                    // Any existing table with the same id is removed first so the create replaces
                    // it. The remove outcome is overwritten by the create outcome.
                    if (DoesTableExistAsync(new QueryTable(Dashboard) { Id = table.Id, ConnectionId = Id }))
                    {
                        result.Result = RemoveTableInternalAsync(table.Id);
                    }
                    // Create runs even if the remove returned false, so the final result reflects
                    // only the create.
                    result.Result = CreateTableInternalAsync( table);
                }
                catch (DashboardException exception)
                {
                    result.Exception = exception;
                }
                catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
                {
                    result.WasCancelled = true;
                }
                catch (Exception e)
                {
                    // Exceptions other than dashboard and cancellation exceptions are wrapped with
                    // a table-creation error code. The message keeps the original text as the
                    // reason.
                    result.Exception = new DashboardException(DashboardErrorCode.IQ_UnableToCreateTable, string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, Resources.Err_UnableToCreateTable, e.Message));
                }
            }
            else if (connectionValidResult.HasError)
            {
                result.Exception = connectionValidResult.Exception;
            }

            return result;
            
        }

        /// <summary>
        /// Gets the relative boundaries given a query distance. For example LAST 5 DAYS will result in last days DateTime[0], 5 days ago DateTime[1]. 
        /// </summary>
        /// <param name="range">The range of the query.</param>
        /// <param name="period">The period of the query.</param>
        /// <param name="periodNumber">The period number of the query.</param>
        /// <param name="referenceDate">The reference point, usually UTCNOW.</param>
        /// <returns>Async enumerable of dates representing upper and lower bounds, null if cannot do so.</returns>
        public async Task<OperationResult<IEnumerable<DateTime>>> GetRelativeDateBoundStringAsync(RelativeDateRange range, RelativeDatePeriod period, int periodNumber, string referenceDate)
        {
            return await GetRelativeDateBoundStringAsync(range, period, periodNumber, referenceDate, CancellationToken.None);
        }

        /// <summary>
        /// Gets the relative boundaries given a query distance. For example LAST 5 DAYS will result in last days DateTime[0], 5 days ago DateTime[1]. 
        /// </summary>
        /// <param name="range">The range of the query.</param>
        /// <param name="period">The period of the query.</param>
        /// <param name="periodNumber">The period number of the query.</param>
        /// <param name="referenceDate">The reference point, usually UTCNOW.</param>
        /// <param name="cancellationToken">Token that allows cancellation of operation.</param>
        /// <returns>Async enumerable of dates representing upper and lower bounds, null if cannot do so.</returns>
        public abstract Task<OperationResult<IEnumerable<DateTime>>> GetRelativeDateBoundStringAsync(RelativeDateRange range, RelativeDatePeriod period, int periodNumber, string referenceDate, CancellationToken cancellationToken);
        
        /// <summary>
        /// Removes the table asynchronously.
        /// </summary>
        /// <param name="tableId">The schema Id of the table.</param>
        /// <returns>Success of the remove operation and any exceptions encountered while removing table.</returns>
        public async Task<OperationResult<bool>> RemoveTableAsync(string tableId)
        {
            return await RemoveTableAsync(tableId, CancellationToken.None);
        }

        /// <summary>
        /// Removes the table asynchronously with a cancellation token.
        /// </summary>
        /// <param name="tableId">The schema Id of the table.</param>
        /// <returns>Success of the remove operation and any exceptions encountered while removing table.</returns>
        public async Task<OperationResult<bool>> RemoveTableAsync(string tableId, CancellationToken cancellationToken)
        {
            OperationResult<bool> result = new OperationResult<bool>();
            if (cancellationToken.IsCancellationRequested)
            { result.WasCancelled = true; return result; }

            OperationResult<bool> connectionValidResult = IsConnectionValidAsync();
            if (connectionValidResult.Result)
            {
                try
                {
                    // No existence check is made before removing. What happens for a missing id is
                    // left to RemoveTableInternalAsync.
                    result.Result = RemoveTableInternalAsync(tableId);
                }
                catch (DashboardException exception)
                {
                    result.Exception = exception;
                }
                catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
                {
                    result.WasCancelled = true;
                }
                catch (Exception e)
                {
                    result.Exception = new DashboardException(DashboardErrorCode.IQ_UnableToRemoveTable, string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, Resources.Err_UnableToRemoveTable, e.Message));
                }
            }
            else if (connectionValidResult.HasError)
            {
                result.Exception = connectionValidResult.Exception;
            }

            return result;
        }

        /// <summary>
        /// Updates the table asynchronously.
        /// </summary>
        /// <param name="data">The data table.</param>
        /// <returns>Success of the update operation and any exceptions.</returns>
        public async Task<OperationResult<bool>> UpdateTableAsync(QueryResultTable data)
        {
            return await UpdateTableAsync(data, CancellationToken.None);
        }

        /// <summary>
        /// Updates the table asynchronously with a cancellation token.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>Success of the update operation and any exceptions.</returns>
        public async Task<OperationResult<bool>> UpdateTableAsync(QueryResultTable data, CancellationToken cancellationToken)
        {
            OperationResult<bool> result = new OperationResult<bool>();
            if (cancellationToken.IsCancellationRequested)
            { result.WasCancelled = true; return result; }

            OperationResult<bool> connectionValidResult = IsConnectionValidAsync();
            if (connectionValidResult.Result)
            {
                try
                {
                    // This is the only operation that awaits its internal call and passes the
                    // token on, so cancellation during the update shows up as WasCancelled.
                    result.Result = await UpdateTableInternalAsync(data, cancellationToken);
                }
                catch (DashboardException exception)
                {
                    result.Exception = exception;
                }
                catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
                {
                    result.WasCancelled = true;
                }
                catch (Exception e)
                {
                    // This error code differs from its message resource name:
                    // IQ_UnableToUpdateBuffer with Err_UnableToUpdateTable.
                    result.Exception = new DashboardException(DashboardErrorCode.IQ_UnableToUpdateBuffer, string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, Resources.Err_UnableToUpdateTable, e.Message));
                }
            }
            else if (connectionValidResult.HasError)
            {
                result.Exception = connectionValidResult.Exception;
            }

            return result;
        }

        /// <summary>
        /// Query whether a specified table id exists.
        /// </summary>
        /// <param name="tableId">The schema Id of the table.</param>
        /// <returns>True if the table exists, false otherwise.</returns>
        public async Task<OperationResult<bool>> DoesTableExistAsync(string tableId)
        {
            return await DoesTableExistAsync(tableId, CancellationToken.None);
        }

        /// <summary>
        /// Query whether a specified table id exists with a cancellation token.
        /// </summary>
        /// <param name="tableId">The schema Id of the table.</param>
        /// <returns>True if the table exists, false otherwise.</returns>
        public async Task<OperationResult<bool>> DoesTableExistAsync(string tableId, CancellationToken cancellationToken)
        {
            OperationResult<bool> result = new OperationResult<bool>();
            if (cancellationToken.IsCancellationRequested)
            { result.WasCancelled = true; return result; }

            var connectionValidResult = IsConnectionValidAsync();
            try
            {
                // Validity is checked again inside the try, so exceptions from this check become a
                // result error instead of propagating.
                connectionValidResult = IsConnectionValidAsync();
                if (connectionValidResult.Result)
                {
                    // Delegates to the QueryTable overload and passes only the id and this
                    // connection's id.
                    result.Result = DoesTableExistAsync(new QueryTable(Dashboard) { Id = tableId, ConnectionId = Id });
                }
                else if (connectionValidResult.HasError)
                {
                    result.Exception = connectionValidResult.Exception;
                }
            }
            catch (DashboardException exception)
            {
                result.Exception = exception;
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
            {
                result.WasCancelled = true;
            }
            catch (Exception e)
            {
                result.Exception = new DashboardException(DashboardErrorCode.IQ_UnableToCheckIfTableExists, string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, Resources.Err_UnableToCheckIfTableExists, e.Message));
            }

            return result;
        }

        /// <summary>
        /// Gets the alias name of the specified function for a field.
        /// </summary>
        /// <param name="function">The query function.</param>
        public abstract string GetAliasFunctionName(FunctionType function, string fieldName);

        /// <summary>
        /// Gets the expression string directly from field (without parameters or object/enum wrappers).
        /// </summary>
        /// <param name="expression">The query expression.</param>
        public abstract string GetExpressionString(ExpressionField expression, SimplifiedDataType expectedType);

        #endregion

        #region protected methods

        /// <summary>
        /// Creates the table internal using the schema table.
        /// </summary>
        /// <param name="table">The schema table.</param>
        /// <returns>True if the creation succeeded, false otherwise.</returns>
        protected abstract bool CreateTableInternalAsync(SchemaTable table);

        /// <summary>
        /// Updates the table asynchronously internal with a cancellation token with a QueryResultTable.
        /// </summary>
        /// <param name="data">The query result data.</param>
        /// <returns>True if the update succeeded, false otherwise or if there was an operation already in progress.</returns>
        protected abstract Task<bool> UpdateTableInternalAsync(QueryResultTable data, CancellationToken cancellationToken);

        /// <summary>
        /// Removes the table internal.
        /// </summary>
        /// <param name="tableId">The schema Id of the table.</param>
        /// <returns>True if the remove succeeded, false otherwise.</returns>
        protected abstract bool RemoveTableInternalAsync(string tableId);

        #endregion

        #region overrides

        /// <summary>
        /// The result list is never null. On a schema error the ids already gathered are returned
        /// together with the exception.
        /// </summary>
        public override async Task<OperationResult<IEnumerable<string>>> GetTableIdsAsync(CancellationToken cancellationToken)
        {
            OperationResult<IEnumerable<string>> result = new OperationResult<IEnumerable<string>>();
            List<string> tables = new List<string>();
            result.Result = tables;

            // Table ids come from every category of the schema.
            OperationResult<ConnectionSchema> schemaResult = GetSchemaAsync( null);
            if (schemaResult.Result != null)
            {
                foreach (SchemaCategory category in schemaResult.Result.Categories)
                {
                    tables.AddRange(category.Tables.Select(t => t.Id));
                }
            }
            if (schemaResult.HasError)
            {
                result.Exception = schemaResult.Exception;
            }

            return result;
        }

        public override async Task<OperationResult<QueryResultTable>> GetDataTableFromSchemaAsync(SchemaTable schemaTable, CancellationToken cancellationToken)
        {
            OperationResult<QueryResultTable> result = new OperationResult<QueryResultTable>();
            if (cancellationToken.IsCancellationRequested)
            { result.WasCancelled = true; return result; }

            // A throwaway data source with fresh GUID ids wraps the single schema table, so each
            // call reads it in isolation.
            DataSource source = new DataSource(Dashboard) { Id = Guid.NewGuid().ToString() };
            DataSource dataSource = source;
            dataSource.AddTable(schemaTable, Guid.NewGuid().ToString());

            try
            {
                // All source fields are requested, so the result holds every column of the table.
                OperationResult<QueryResult> dataResult = await dataSource.GetDataTableAsync(dataSource.GetAllSourceFields( false), cancellationToken);
                if (dataResult.HasError)
                {
                    result.Exception = dataResult.Exception;
                    return result;
                }

                QueryResultTable queryableData = dataResult.Result.Data;
                result.Result = queryableData;
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
            {
                result.WasCancelled = true;
            }

            return result;
        }

        #endregion
    }
}
