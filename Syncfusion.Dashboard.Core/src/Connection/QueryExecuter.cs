using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Properties;

namespace Syncfusion.Dashboard.Core.Connection
{
	/// <summary>
	/// Proxy class used to handle execution of query objects
	/// This class plays also the role of the Query Processing Engine
	/// </summary>
	public static class QueryExecuter
	{
		/// <summary>
		/// Executes a query and returns its result output.
		/// </summary>
		/// <param name="dashboard">Parent dashboard</param>
		/// <param name="query">Query object to execute</param>
		/// <param name="cancellationToken">Cancellation token that allows to cancel the execution</param>
		/// <param name="defaultConnectionId">Default connection to use if none is specified in tables</param>
		/// <param name="multiSourceBuffer">Default buffer to use if more than one datasource is requested in the query</param>
		/// <returns></returns>
		public static async Task<OperationResult<QueryResult>> ExecuteQuery(DashboardContainer dashboard, QueryObject query, CancellationToken cancellationToken, string defaultConnectionId = null, BufferConnectionBase multiSourceBuffer = null)
		{
			// The result is built before the null check so every early return carries the paging
			// values; with a null query Limit and StartIndex are 0.
			OperationResult<QueryResult> result = new OperationResult<QueryResult>
			{
				Result = new QueryResult
				{
					Limit = query?.MaximumRows ?? 0,
					StartIndex = query?.StartIndex ?? 0,
					Data = new QueryResultTable()
				}
			};

			if (query == null)
			{
				result.Exception = new DashboardParameterNullException(nameof(query));
				return result;
			}

			try
			{
				if (cancellationToken.IsCancellationRequested)
				{
					result.WasCancelled = true;
					return result;
				}

				// A single-source query goes straight to its own connection; only multi-source
				// queries pay for copying tables into the buffer.
				if (!query.IsQueryMultiSource())
				{
					// The first table's connection decides, so tables without a ConnectionId fall
					// back to defaultConnectionId; an empty table list uses the default too.
					string connId = query.Tables?.FirstOrDefault()?.ConnectionId ?? defaultConnectionId;

					ConnectionBase connection = dashboard.Connections?.Get(connId);
					if (connection == null)
					{
						result.Exception = new DashboardException(DashboardErrorCode.IQ_ConnectionNotFound, string.Format(CultureInfo.CurrentCulture, Resources.Err_ConnectionNotFoundFormat, connId), true);
						return result;
					}

					return await connection.GetDataTableAsync(query, cancellationToken);
				}

				BufferUpdateManager bum = BufferUpdateManager.Instance;
				// An explicit buffer wins over the manager's default buffer.
				BufferConnectionBase buffer = multiSourceBuffer ?? bum.DefaultBuffer;
				if (buffer == null)
				{
					result.Exception = new DashboardException(DashboardErrorCode.IS_BufferNull, Resources.Err_BufferConnectionNull, true);
					return result;
				}

				// A false result without an error still fails, reported as a connection failure
				// naming the buffer.
				OperationResult<bool> bufferCheck = buffer.IsConnectionValidAsync();
				if (!bufferCheck.Result)
				{
					if (bufferCheck.HasError)
					{
						result.Exception = bufferCheck.Exception;
						return result;
					}
					result.Exception = new DashboardException(DashboardErrorCode.IC_BufferConnectionFailed, string.Format(CultureInfo.CurrentCulture, Resources.Err_ConnectionFailedFormat, buffer.Name), true);
					return result;
				}

				//==============================================================================================
				// Executes query for the buffer connection
				// If cube is connected to the target buffer, a time validation rule is setup on the buffer connection
				//==============================================================================================
				var multiSourceTables = query.Tables.GroupBy(ta => ta.ConnectionId);

				// This only flags cancellation and carries on; the actual stop comes from the
				// token passed to the awaited calls below.
				if (cancellationToken.IsCancellationRequested)
				{
					result.WasCancelled = true;
				}

				foreach (var tablesById in multiSourceTables)
				{
					var connection = dashboard.Connections?.Get(tablesById.Key);
					if (connection == null)
					{
						result.Exception = new DashboardException(DashboardErrorCode.IS_ConnectionNull, Resources.Err_ConnectionNull, true);
						return result;
					}

					// A connection without its own rule uses the manager's default validity rule
					// for buffered data.
					TimeValidationRule validity = connection.ValidationRule ?? bum.DefaultValidationRule;

					var bufferedConnection = new BufferizedConnection(dashboard, connection, buffer, validity);

					// Any source that fails to copy aborts the whole query, since the buffer query
					// would read incomplete tables.
					OperationResult<bool> bx = await bum.BufferizeAsync(bufferedConnection, tablesById, cancellationToken);
					if (!bx.Result)
					{
						if (bx.HasError)
						{
							result.Exception = bx.Exception;
						}
						else
						{
							result.Exception = new DashboardException(DashboardErrorCode.IS_BufferizationFailed, string.Format(CultureInfo.CurrentCulture, Resources.Err_BufferizationFailedFormat, tablesById.Key), true);
						}
						return result;
					}
				}

				if (cancellationToken.IsCancellationRequested)
				{
					result.WasCancelled = true;
				}

				// The query is rewritten to read the buffered copies, so it must run after every
				// source has been copied.
				QueryObject bufferQuery = await bum.BuildBufferQueryAsync(query, dashboard);

				return await buffer.GetDataTableAsync(bufferQuery, cancellationToken);
			}
			catch (DashboardException e)
			{
				result.Exception = e;
			}
			catch (System.Exception ex) when (ex is System.OperationCanceledException || ex is TaskCanceledException)
			{
				result.WasCancelled = true;
			}
			catch (System.Exception e)
			{
				// Any other failure is wrapped with the original message as the reason.
				result.Exception = new DashboardException(DashboardErrorCode.IQ_UnableToRetrieveDataTable, string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, Resources.Err_UnableToRetrieveDatatable, e.Message), true);
			}

			return result;
		}
	}
}
