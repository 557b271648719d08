using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Dashboard.Core.Cache;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Helpers;
using Syncfusion.Dashboard.Core.Plugin;
using Syncfusion.Dashboard.Core.Properties;

namespace Syncfusion.Dashboard.Core.Connection
{
	/// <summary>
	/// Instance of an underlying source of data
	/// </summary>
	public abstract class ConnectionBase : IPluginItem, IItem
	{
		#region Public Members
		/// <summary>
		/// Gets or sets the Timerange validation rule.
		/// </summary>
		/// <value>The validation rule.</value>
		public TimeValidationRule ValidationRule { get; set; }

		/// <summary>
		/// Parent container
		/// </summary>
		public DashboardContainer Dashboard { get; }

		/// <summary>
		/// Gets or sets the unique identifier.
		/// </summary>
		/// <value>
		/// The unique identifier.
		/// </value>
		public string Id { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		public string Name { get; set; }


		/// <summary>
		/// Gets or sets the selected tables information.
		/// </summary>
		/// <value>The selected tables information.</value>
		public List<string> SelectedTablesInfo { get; set; }

		/// <summary>
		/// Gets a value indicating whether this instance is relational.
		/// </summary>
		/// <value><c>true</c> if this instance is relational; otherwise, <c>false</c>.</value>
		public abstract bool IsRelational { get; }

		/// <summary>
		/// Gets the unique identifier.
		/// </summary>
		/// <value>
		/// The unique identifier.
		/// </value>
		public Guid PluginUID { get; }

		/// <summary>
		/// Gets or sets the custom reference object for UI purpose and more.
		/// </summary>
		/// <value>
		/// The UI reference.
		/// </value>
		public object Tag { get; set; }

		/// <summary>
		/// Gets an identifier for this instance of connection, this will be used by the Cache
		/// system. If this method returns the same value, the additional data cached (schema and/or 
		/// datatable) are expected to be the same, thus you must ensure this method is relevant.
		/// </summary>
		/// <value>
		/// An identifier for this instance of connection.
		/// </value>
		public virtual string GetIdentifier()
		{
			//if PluginUid are same -> plugin is same meaning its type is same  [file/ db/ service]
			//if the GetIdentityParameteres are similar => same source of data.
			return PluginUID.ToString("N") + "-" + string.Join("-", GetIdentityParameters().Select(p => p.Value?.ToString() ?? Resources.ConnectionBase_Null));
		}

		/// <summary>
		/// Provides all the parameters that are part of this connection identity, 
		/// it would be used to generate the connection identifier.
		/// </summary>
		/// <returns></returns>
		public abstract Dictionary<string, string> GetIdentityParameters();

		/// <summary>
		/// Gets the schema from connection with option to provide furthermore details and filter on the returned schema
		/// </summary>
		/// <param name="category">The category.</param>
		/// <param name="schemaDetails">The schema details.</param>
		/// <param name="ShouldLazyLoad"> true to perform lazy loading, false to load differently.</param>
		/// <returns></returns>
		public OperationResult<ConnectionSchema> GetSchemaAsync(string category = null, SchemaDetails schemaDetails = null, bool ShouldLazyLoad = false)
		{
			// Despite its name this runs synchronously and returns the finished result.
			return GetSchema(category, schemaDetails, ShouldLazyLoad);
		}

		/// <summary>
		/// Gets the schema from connection with option to provide furthermore details and filter on the returned schema
		/// </summary>
		/// <param name="category">The category.</param>
		/// <param name="schemaDetails">The schema details.</param>
		/// <param name="shouldLazyLoad"> true to perform lazy loading, false to load differently.</param>
		/// <returns></returns>
		public virtual OperationResult<ConnectionSchema> GetSchema(string category, SchemaDetails schemaDetails, bool shouldLazyLoad)
		{
			OperationResult<ConnectionSchema> result = new OperationResult<ConnectionSchema>();

			// Validity is tested before the schema is read; when it is false without an error (for
			// example when cancelled), an empty result with no exception is returned.
			OperationResult<bool> isValidResult = IsConnectionValid();
			if (isValidResult.Result)
			{
				try
				{
					result.Result = GetSchemaInternalAsync(category, schemaDetails, shouldLazyLoad);
				}
				catch (DashboardException ex)
				{
					result.Exception = ex;
				}
				catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
				{
					result.WasCancelled = true;
				}
				catch (Exception ex)
				{
					// Any other failure is wrapped into IC_UnableToRetrieveSchema, keeping only
					// the original message, so callers see a single exception type.
					result.Exception = new DashboardException(DashboardErrorCode.IC_UnableToRetrieveSchema,
						string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, Resources.Err_UnableToRetrieveSchema, ex.Message));
				}
			}
			else if (isValidResult.HasError)
			{
				result.Exception = isValidResult.Exception;
			}
			return result;
		}
		/// <summary>
		/// Builds the temporary table for the programmability table.
		/// </summary>
		/// <param name="programmabilityTable">The programmability table.</param>
		internal void GetTemporaryTableSchemaFieldsAsync(QueryProgrammabilityTable programmabilityTable)
		{
			 // Synchronous despite the name: the temporary table is built before this returns.
			 GetTempTableForProgrammibilityField(programmabilityTable);
		}

		/// <summary>
		/// Updates the table relations.
		/// </summary>
		/// <param name="dataSet">The data set.</param>
		/// <param name="dataSetFields">The data set fields.</param>
		/// <param name="invalidFields">The invalid fields.</param>
		/// <param name="tableId">The table identifier.</param>
		public void UpdateTableRelations(DataSource dataSet, List<DataSourceField> dataSetFields, List<DataSourceField> invalidFields, string tableId)
		{
			// Iterates over a copy because relations are removed from the list inside the loop; a
			// null dataSet makes ToList throw here despite the null-conditional.
			foreach (DataTableJoinInfo relation in dataSet?.TableRelations.ToList())
			{
				invalidFields.ForEach(j =>
				{
					// Drops every join condition that uses a field no longer present, on either
					// side of the join.
					relation.JoinOn.Elements.Where(i => i.Element.Field1.Id == j.Id || i.Element.Field2.Id == j.Id).ToList().ForEach(temp =>
					{
						relation.JoinOn.Elements.Remove(temp);
					});
				});
				// A relation left with no join condition cannot link its right table any more, so
				// that table and all of its fields are dropped with it.
				if (relation.JoinOn.Elements.Count == 0)
				{
					if (relation.RightTableIdentifier == tableId)
					{
						// When the broken relation points at the table being relinked, all of its
						// previous fields become invalid; the All check keeps each field in the
						// list once.
						dataSetFields.Where(i => invalidFields.All(j => j.Id != i.Id)).ToList().ForEach(k => { invalidFields.Add(k); });
					}
					else
					{
						var rightTable = dataSet?.Tables.FirstOrDefault(i => i.Id == relation.RightTableIdentifier);
						if (rightTable != null)
						{
							// Fields of the dropped right table join the invalid list so that
							// expressions and filters using them are removed by the later steps.
							rightTable.Fields.ToList().ForEach(k => { invalidFields.Add(k); });
						}

					}
					dataSet?.Tables.Remove(dataSet?.Tables.FirstOrDefault(i => i.Id == relation.RightTableIdentifier));
					// Other relations may join on columns of the dropped table; those conditions
					// are cleared here, and a relation left empty is handled when the loop reaches
					// it, since it is still in the copy.
					dataSet?.TableRelations.ForEach(i =>
					{
						i.JoinOn.Elements.Where(j => j.Element.Field1.TableId == relation.RightTableIdentifier || j.Element.Field2.TableId == relation.RightTableIdentifier)
							.ToList().ForEach(temp =>
							{
								i.JoinOn.Elements.Remove(temp);
							});
					});
					// Relations form a chain, each one's left table following from the previous
					// one; the next relation takes over the removed relation's left table so the
					// chain stays linked. For example, with A→B, B→C, removing A→B makes the next
					// one A→C.
					int position = dataSet.TableRelations.IndexOf(relation);
					if (dataSet.TableRelations.Count > position + 1)
					{
						dataSet.TableRelations[position + 1].LeftTableIdentifier = relation.LeftTableIdentifier;
					}
					dataSet.TableRelations.Remove(relation);
				}
			}
		}

		/// <summary>
		/// Updates the expressions.
		/// </summary>
		/// <param name="dataSet">The data set.</param>
		/// <param name="invalidQueryFields">The dashboard data fields query.</param>
		public void UpdateExpressions(DataSource dataSet, IEnumerable<QueryField> invalidQueryFields)
		{
			// Iterates over a copy because RemoveExpression changes the list; a null dataSet gives
			// a null sequence and throws in foreach.
			foreach (DataSourceExpressionField expression in dataSet != null ? dataSet.Expressions.ToList() : null)
			{
				foreach (QueryField query in invalidQueryFields)
				{
					// Matching is by plain substring of the full field name in the formatted text,
					// so one expression may match several fields and RemoveExpression can be
					// called more than once for it.
					if (!expression.SourceQueryField.CustomExpression.FormattedExpression.Contains(GetFieldFullName(query))) continue;
					dataSet.RemoveExpression(expression.FullId);
				}
			}
		}

		/// <summary>
		/// Updates the filters.
		/// </summary>
		/// <param name="dataSet">The data set.</param>
		/// <param name="invalidFields">The invalid fields.</param>
		public void UpdateFilters(DataSource dataSet, List<DataSourceField> invalidFields)
		{
			// Builds the kept filters apart and then replaces the contents, leaving the
			// MainFilters list instance unchanged for anyone holding it.
			List<DataSourceField> mainFilters = new List<DataSourceField>();
			dataSet?.MainFilters.ForEach(i => { mainFilters.Add(i); });
			invalidFields.ForEach(i =>
			{
				// Filters are matched by Id only; null entries on either side compare as equal
				// nulls.
				mainFilters = mainFilters.Where(j => j?.Id != i?.Id).ToList();
			});
			dataSet?.MainFilters?.Clear();
			dataSet?.MainFilters?.AddRange(mainFilters);
		}

		/// <summary>
		/// Updates the fields.
		/// </summary>
		/// <param name="dsTable">The ds table.</param>
		/// <param name="queryTable">The query table.</param>
		/// <param name="dataSourceField">The data source field.</param>
		public void UpdateFields(DataSourceTable dsTable, DataSourceCustomQueryTable queryTable, List<DataSourceField> dataSourceField)
		{
			// Uses the data source table when given, else the custom query table; fields are
			// matched to the earlier ones by the id of their source query field.
			foreach (DataSourceField field in (dsTable ?? (DataSourceTable)queryTable)?.Fields?.ToList())
			{
				if (dataSourceField.Any(i => i?.SourceQueryField?.Id == field?.SourceQueryField?.Id))
				{
					var localField = dataSourceField.FirstOrDefault(i => i?.SourceQueryField?.Id == field?.SourceQueryField?.Id);
					// Carries over the user's id, name, desired type and visibility, so existing
					// references to the field keep working after the table is rebuilt.
					field.Id = localField?.Id;
					field.Name = localField?.Name;
					field.DesiredType = localField.DesiredType;
					field.IsVisible = localField.IsVisible;
				}
				else
				{
					// Columns that did not exist before are hidden in regular tables, while in
					// custom query tables they keep their visibility.
					if (dsTable != null)
					{
						field.IsVisible = false;
					}
				}
			}
		}

		/// <summary>
		/// Gets the reconnect schema fields.
		/// </summary>
		/// <param name="dataSet">The data set.</param>
		/// <param name="tableId">The table identifier.</param>
		/// <param name="schemaDT">The schema dt.</param>
		public void GetReconnectSchemaFields(DataSource dataSet, string tableId, SchemaTable schemaDT)
		{
			// The old table is found by name equal to the schema table's id; it must be found
			// before it is removed so its fields, sharing and source can be reused.
			var dsTable = dataSet?.Tables?.FirstOrDefault(i => i?.Name == schemaDT?.Id);
			List<DataSourceField> dataSourceField = dsTable?.Fields?.ToList();
			string tableIdentifier = dsTable?.TableIdentifier;
			// The old table is removed and rebuilt from the new schema; comparing old fields
			// against the rebuilt ones then shows which columns disappeared.
			dataSet.RemoveTable(tableIdentifier);
			dataSet.AddTable(schemaDT, tableId, dsTable?.IsShared, dsTable?.SourceId);
			var newTable = dataSet?.Tables?.FirstOrDefault(i => i?.Name == schemaDT?.Id);
			// A field is invalid when no field of the rebuilt table has the same source query
			// field id; when nothing was found before, the invalid list is empty.
			IEnumerable<DataSourceField> result = dataSourceField?.Where(i => !newTable.Fields.Any(j => j?.SourceQueryField?.Id == i?.SourceQueryField?.Id));
			List<DataSourceField> invalidFields = result?.ToList() ?? new List<DataSourceField>();
			if (invalidFields.Count > 0)
			{
				UpdateTableRelations(dataSet, dataSourceField, invalidFields, tableId);
			}
			// Relation cleanup may have removed the rebuilt table; in that case the previous field
			// settings are discarded and not copied back.
			dataSourceField = dataSet?.Tables?.FirstOrDefault(i => i?.Name == schemaDT?.Id)?.Fields?.ToList() != null ? dataSourceField : null;
			IEnumerable<QueryField> queryFields = QueryFieldFactory.GetQueryField(invalidFields);
			// Expressions and filters are cleaned up only after the relations step, because that
			// step can add the fields of dropped tables to the invalid list.
			UpdateExpressions(dataSet, queryFields);
			UpdateFilters(dataSet, invalidFields);
			if (dataSourceField != null)
			{
				UpdateFields(newTable, null, dataSourceField);
			}
		}

		/// <summary>
		/// Clears the data set.
		/// </summary>
		/// <param name="dataSet">The data set.</param>
		public void ClearDataSet(DataSource dataSet)
		{
			// Clears tables first and then everything that refers to them, leaving the data set
			// empty but still usable.
			dataSet?.RemoveAllTable();
			dataSet?.Expressions?.Clear();
			dataSet?.TableRelations?.Clear();
			dataSet?.MainFilters?.Clear();
		}

		/// <summary>
		/// Gets the programmability connection.
		/// </summary>
		/// <param name="uniqueId">The unique identifier.</param>
		/// <returns>Y Db Connection for the connectionstring</returns>
		public DbConnection GetProgrammabilityConnection(string uniqueId)
		{
			return GetProgrammabilityConnectionFromCache(uniqueId);
		}

		/// <summary>
		/// Builds the source fields and temporary tables of the programmability tables when they are not cached.
		/// </summary>
		public void GetProgrammabilityConnectionStatus()
		{
			if (Dashboard != null)
			{
				DataSource dataSource = Dashboard?.DataSources?.Get(Id);
				if (dataSource == null)
				{
					// A temporary data source with this connection's id is used when the dashboard
					// has none registered, so the table check below finds nothing to build.
					dataSource = new DataSource(Dashboard)
					{
						Id = Id
					};
				}

				DataSource dataSourceFactory = dataSource;
				if (dataSourceFactory != null)
				{
					// Programmability tables are rebuilt only when nothing is cached under this
					// connection's id, so a cached entry skips the rebuild.
					if (dataSourceFactory.Tables.Any(table => table is DataSourceProgrammabilityTable)
						&& new CacheManager().GetFromCache(Id) == null)
					{
						dataSourceFactory?.Tables.ForEach(table =>
						{
							if (table is DataSourceProgrammabilityTable)
							{
								(table as DataSourceProgrammabilityTable)?.BuildSourceFieldsAsync();
								(table as DataSourceProgrammabilityTable)?.BuildTemporaryTableAsync();
							}
						});
					}
				}
			}
		}

		/// <summary>
		/// Gets the data table.
		/// </summary>
		/// <param name="query">The query object.</param>
		/// <returns>
		/// Returns the Datatables.
		/// </returns>
		public async Task<OperationResult<QueryResult>> GetDataTableAsync(QueryObject query)
		{
			return await GetDataTableAsync(query, CancellationToken.None);
		}

		/// <summary>
		/// Gets the data table.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns></returns>
		public async Task<OperationResult<QueryResult>> GetDataTableAsync(QueryObject query, CancellationToken cancellationToken)
		{
			OperationResult<QueryResult> result = new OperationResult<QueryResult>();

			// A token that is already cancelled returns before any connection test or query is
			// made.
			if (cancellationToken.IsCancellationRequested)
			{
				result.WasCancelled = true;
			}
			else if (IsRelational)
			{
				OperationResult<bool> isValidResult = IsConnectionValid();
				// Runs before the query so programmability tables have their source fields and
				// temporary tables ready when nothing is cached.
				GetProgrammabilityConnectionStatus();
				try
				{
					// ValidateQuery throws on a null or invalid query; the catch blocks below turn
					// that into the result's exception.
					if (isValidResult.Result && ValidateQuery(query))
					{
						// Queries with aggregate fields go through the summarized path, which
						// checks the connection and the query a second time.
						if (query.AggregateFields.Count > 0)
						{
							result = await GetAggregatedDataFromSummarizedTableAsync(query, cancellationToken);
						}
						else
						{
							result.Result = await GetDataTableInternalAsync(query, cancellationToken);
						}
					}
					else if (isValidResult.HasError)
					{
						result.Exception = isValidResult.Exception;
					}
				}
				catch (DashboardException ex)
				{
					result.Exception = ex;
				}
				catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
				{
					result.WasCancelled = true;
				}
				catch (Exception ex)
				{
					result.Exception = new DashboardException(DashboardErrorCode.IQ_UnableToRetrieveDataTable,
						string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, Resources.Err_UnableToRetrieveDatatable, ex.Message));
				}
			}
			else
			{
				// A non-relational connection without a NonRelationalConnection type gets a null
				// buffer passed through.
				NonRelationalConnection nonRelationalConnection = this as NonRelationalConnection;
				result = await new BufferizedConnection(Dashboard, this, nonRelationalConnection?.Buffer, ValidationRule).GetDataTableFromQueryAsync(query, cancellationToken);
			}

			// The result always carries a QueryResult, even on error or cancellation, holding an
			// empty table, the requested limit (int.MaxValue without a query) and the start index
			// (0).
			if (result.Result == null)
			{
				result.Result = new QueryResult
				{
					Limit = query?.MaximumRows ?? Int32.MaxValue,
					StartIndex = query?.StartIndex ?? 0,
					Data = new QueryResultTable()
				};
			}

			return result;
		}

		/// <summary>
		/// Gets the aggregated data from summarized table.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>
		/// Returns the Datatables.
		/// </returns>
		/// <exception cref="DashboardException">
		/// If the query has a problem, invalid connection, etc
		/// </exception>
		public async Task<OperationResult<QueryResult>> GetAggregatedDataFromSummarizedTableAsync(QueryObject query, CancellationToken cancellationToken)
		{
			OperationResult<QueryResult> result = new OperationResult<QueryResult>();

			if (cancellationToken.IsCancellationRequested)
			{
				result.WasCancelled = true;
			}
			else if (IsRelational)
			{
				OperationResult<bool> isValidResult = IsConnectionValid();
				try
				{
					if (isValidResult.Result && ValidateQuery(query))
					{
						result.Result = await GetAggregatedDataFromSummarizedTableInternalAsync(query, cancellationToken);
					}
					else if (isValidResult.HasError)
					{
						result.Exception = isValidResult.Exception;
					}
				}
				catch (DashboardException ex)
				{
					result.Exception = ex;
				}
				catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
				{
					result.WasCancelled = true;
				}
				catch (Exception ex)
				{
					result.Exception = new DashboardException(DashboardErrorCode.IQ_UnableToRetrieveDataTable,
						string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, Resources.Err_UnableToRetrieveDatatable, ex.Message));
				}
			}
			else
			{
				NonRelationalConnection nonRelationalConnection = this as NonRelationalConnection;
				result = await new BufferizedConnection(Dashboard, this, nonRelationalConnection?.Buffer, ValidationRule).GetDataTableFromQueryAsync(query, cancellationToken);
			}

			// Same empty-result fallback as GetDataTableAsync, so callers never need to check
			// Result for null.
			if (result.Result == null)
			{
				result.Result = new QueryResult
				{
					Limit = query?.MaximumRows ?? Int32.MaxValue,
					StartIndex = query?.StartIndex ?? 0,
					Data = new QueryResultTable()
				};
			}

			return result;
		}

		/// <summary>
		/// Determines whether this instance [can connect asynchronous].
		/// </summary>
		/// <returns></returns>
		protected bool CanConnectAsync()
		{
			// The test runs once per instance and its outcome is reused until
			// InvalidateConnectionTest clears it, so later calls cost nothing and return the
			// stored value without touching the source.
			if (!isConnectionValid.HasValue)
			{
				// Parameters are checked before any attempt to reach the source; a false result is
				// cached and then reported as IC_ParametersInvalid by the else branch.
				isConnectionValid = AreParametersOk();
				if (isConnectionValid.Value)
				{
					try
					{
						isConnectionValid = DoesConnectionSucceedAsync();
						if (!isConnectionValid.Value)
						{
							// This throw is caught by the catch below, which rewraps it, so a
							// failed reach reaches the caller as IC_ConnectionFailed with the
							// message built twice over.
							throw new DashboardException(DashboardErrorCode.IC_ConnectionFailed,
								string.Format(CultureInfo.CurrentCulture, Resources.Err_ConnectionFailedFormat, Name));
						}
					}
					catch (Exception exception)
					{
						// The failure is cached before rethrowing, so the next call returns false
						// directly instead of throwing again.
						isConnectionValid = false;
						throw new DashboardException(DashboardErrorCode.IC_ConnectionFailed,
							string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat,
								string.Format(CultureInfo.CurrentCulture, Resources.Err_ConnectionFailedFormat, Name), exception.Message));
					}
				}
				else
				{
					throw new DashboardException(DashboardErrorCode.IC_ParametersInvalid, Resources.Err_ParametersInvalid);
				}
			}
			// Only reached with a value: either it was already set, or the branch above assigned
			// it or threw.
			return isConnectionValid.Value;
		}

		/// <summary>
		/// Gets the schema table.
		/// </summary>
		/// <param name="table">The table to get the schema from.</param>
		/// <returns>
		/// Returns the schema table of the schemaTable.
		/// </returns>
		/// <exception cref="DashboardException">If parameter passed to function is not valid</exception>
		public async Task<OperationResult<SchemaTable>> GetSchemaTableAsync(QueryTable table)
		{
			return await GetSchemaTableAsync(table, CancellationToken.None);
		}

		/// <summary>
		/// Gets the schema table.
		/// </summary>
		/// <param name="table">The table to get the schema from.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>
		/// Returns the schema table of the schemaTable.
		/// </returns>
		/// <exception cref="DashboardException">If parameter passed to function is not valid</exception>
		public async Task<OperationResult<SchemaTable>> GetSchemaTableAsync(QueryTable table, CancellationToken cancellationToken)
		{
			OperationResult<SchemaTable> result = new OperationResult<SchemaTable>();

			// Schema tables are read for relational and non-relational connections alike; there is
			// no buffer path here.
			if (cancellationToken.IsCancellationRequested)
			{
				result.WasCancelled = true;
			}
			else
			{
				OperationResult<bool> isValidResult = IsConnectionValid();
				if (isValidResult.Result)
				{
					try
					{
						result.Result = await GetSchemaTableInternalAsync(table, cancellationToken);
					}
					catch (DashboardException ex)
					{
						result.Exception = ex;
					}
					catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
					{
						result.WasCancelled = true;
					}
					catch (Exception ex)
					{
						result.Exception = new DashboardException(DashboardErrorCode.IC_UnableToRetrieveSchema,
							string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, Resources.Err_UnableToRetrieveSchema, ex.Message));
					}
				}
				else if (isValidResult.HasError)
				{
					result.Exception = isValidResult.Exception;
				}
			}
			return result;
		}

		/// <summary>
		/// Gets the data table from schema.
		/// </summary>
		/// <param name="schemaTable">The schema table.</param>
		/// <returns>OperationResult&lt;QueryResultTable&gt;.</returns>
		public async Task<OperationResult<QueryResultTable>> GetDataTableFromSchemaAsync(SchemaTable schemaTable)
		{
			return await GetDataTableFromSchemaAsync(schemaTable, CancellationToken.None);
		}


		/// <summary>
		/// Creates the table.
		/// </summary>
		/// <param name="table">The table.</param>
		/// <param name="primaryKey">The primary key.</param>
		/// <returns>OperationResult&lt;System.Boolean&gt;.</returns>
		public abstract OperationResult<bool> CreateTable(DataSourceTable table, List<string> primaryKey = null);


		/// <summary>
		/// Moves the data to connection.
		/// </summary>
		/// <param name="input">The input.</param>
		/// <param name="inputType">Type of the input.</param>
		/// <param name="tableSchema">The table schema.</param>
		/// <returns>OperationResult&lt;System.Boolean&gt;.</returns>
		public abstract OperationResult<bool> MoveDataToConnection(string input, DataInputType inputType, DataSourceTable tableSchema);


		/// <summary>
		/// Moves the data table to connection.
		/// </summary>
		/// <param name="table">The table.</param>
		/// <param name="tableSchema">The table schema.</param>
		/// <param name="isAlterTableOnSchemaChangeNeeded">if set to <c>true</c> [is alter table on schema change needed].</param>
		/// <returns>OperationResult&lt;System.Boolean&gt;.</returns>
		public abstract OperationResult<bool> MoveDataTableToConnection(DataTable table, DataSourceTable tableSchema, bool isAlterTableOnSchemaChangeNeeded = false);


		/// <summary>
		/// Removes the data table.
		/// </summary>
		/// <param name="table">The table.</param>
		/// <returns>OperationResult&lt;System.Boolean&gt;.</returns>
		public abstract OperationResult<bool> RemoveDataTable(DataSourceTable table);

		/// <summary>
		/// Renames the table in target server.
		/// </summary>
		/// <param name="tablename">The tablename.</param>
		/// <param name="dataSourceTable">The data source table.</param>
		/// <returns>OperationResult&lt;System.Boolean&gt;.</returns>
		public abstract OperationResult<bool> RenameTableInTargetServer(string tablename, DataSourceTable dataSourceTable);

		/// <summary>
		/// Determines whether connection is valid (connection and parameters).
		/// </summary>
		/// <returns>OperationResult&lt;System.Boolean&gt;.</returns>
		public OperationResult<bool> IsConnectionValidAsync()
		{
			return IsConnectionValid();
		}

		/// <summary>
		/// Determines whether connection is valid (connection and parameters).
		/// </summary>
		/// <returns>OperationResult&lt;System.Boolean&gt;.</returns>
		public OperationResult<bool> IsConnectionValid()
		{
			OperationResult<bool> result = new OperationResult<bool>();
			try
			{
				// Turns the exceptions of CanConnectAsync into a result object; callers only read
				// Result and HasError, so this method never throws for a failed connection.
				result.Result = CanConnectAsync();
				// A cached false returns without throwing, so the error is rebuilt here to keep
				// HasError true on every later call, not only the first.
				if (!result.Result)
				{
					result.Exception = new DashboardException(DashboardErrorCode.IC_ConnectionFailed, 
						string.Format(CultureInfo.CurrentCulture, Resources.Err_ConnectionFailedFormat, Name));
				}
			}
			catch (DashboardException ex)
			{
				result.Exception = ex;
			}
			catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
			{
				result.WasCancelled = true;
			}
			catch (Exception ex)
			{
				result.Exception = new DashboardException(DashboardErrorCode.IC_ConnectionFailed, 
					string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, 
						string.Format(CultureInfo.CurrentCulture, Resources.Err_ConnectionFailedFormat, Name), ex.Message));
			}
			return result;
		}

		/// <summary>
		/// Gets the custom query schema fields.
		/// </summary>
		/// <param name="queryTable">The query table.</param>
		/// <returns>OperationResult&lt;IEnumerable&lt;SchemaField&gt;&gt;.</returns>
		public async Task<OperationResult<IEnumerable<SchemaField>>> GetCustomQuerySchemaFieldsAsync(CustomQueryTable queryTable)
		{
			return await GetCustomQuerySchemaFieldsAsync(queryTable, CancellationToken.None);
		}

		/// <summary>
		/// Gets the custom query schema fields.
		/// </summary>
		/// <param name="queryTable">The query table.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>OperationResult&lt;IEnumerable&lt;SchemaField&gt;&gt;.</returns>
		public async Task<OperationResult<IEnumerable<SchemaField>>> GetCustomQuerySchemaFieldsAsync(CustomQueryTable queryTable, CancellationToken cancellationToken)
		{
			OperationResult<IEnumerable<SchemaField>> result = new OperationResult<IEnumerable<SchemaField>>();

			if (cancellationToken.IsCancellationRequested)
			{
				result.WasCancelled = true;
			}
			else
			{
				if (IsRelational)
				{
					OperationResult<bool> isValidResult = IsConnectionValid();
					if (isValidResult.Result)
					{
						try
						{
							result.Result = await GetCustomQuerySchemaFieldsInternalAsync(queryTable, cancellationToken);
						}
						catch (DashboardException ex)
						{
							result.Exception = ex;
						}
						catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
						{
							result.WasCancelled = true;
						}
						catch (Exception ex)
						{
							result.Exception = new DashboardException(DashboardErrorCode.IC_UnableToRetrieveSchema, 
								string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, Resources.Err_UnableToRetrieveSchema, ex.Message));
						}
					}
					else if (isValidResult.HasError)
					{
						result.Exception = isValidResult.Exception;
					}
				}
				else
				{
					NonRelationalConnection nonRelationalConnection = this as NonRelationalConnection;
					result = await new BufferizedConnection(Dashboard, this, nonRelationalConnection?.Buffer, ValidationRule).GetSchemaFieldsFromCustomQueryAsync(queryTable, cancellationToken);
				}
			}
			return result;
		}

		/// <summary>
		/// Gets the getProgrammibility schema fields.
		/// </summary>
		/// <param name="programmabilityTable">The programmability table.</param>
		/// <returns>OperationResult&lt;IEnumerable&lt;SchemaField&gt;&gt;.</returns>
		public async Task<OperationResult<IEnumerable<SchemaField>>> GetProgrammibilitySchemaFieldsAsync(QueryProgrammabilityTable programmabilityTable)
		{
			return await GetProgrammibilitySchemaFieldsAsync(programmabilityTable, CancellationToken.None);
		}

		/// <summary>
		/// Gets the Programmibility programmability fields.
		/// </summary>
		/// <param name="programmabilityTable">The programmability table.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>OperationResult&lt;IEnumerable&lt;SchemaField&gt;&gt;.</returns>
		public async Task<OperationResult<IEnumerable<SchemaField>>> GetProgrammibilitySchemaFieldsAsync(QueryProgrammabilityTable programmabilityTable, CancellationToken cancellationToken)
		{
			OperationResult<IEnumerable<SchemaField>> result = new OperationResult<IEnumerable<SchemaField>>();

			if (cancellationToken.IsCancellationRequested)
			{
				result.WasCancelled = true;
			}
			else
			{
				if (IsRelational)
				{
					OperationResult<bool> isValidResult = IsConnectionValid();
					if (isValidResult.Result)
					{
						try
						{
							// Runs synchronously even though the method is async.
							result.Result = GetProgrammibilityFieldsInternalAsync(programmabilityTable);
						}
						catch (DashboardException ex)
						{
							result.Exception = ex;
						}
						catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
						{
							result.WasCancelled = true;
						}
						catch (Exception ex)
						{
							// The inner exception's message is preferred when present, because the
							// fields read may be wrapped in another exception.
							result.Exception = new DashboardException(DashboardErrorCode.IC_UnableToRetrieveSchema,
								string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, Resources.Err_UnableToRetrieveSchema, ex.InnerException != null ? ex.InnerException.Message : ex.Message));
						}
					}
					else if (isValidResult.HasError)
					{
						result.Exception = isValidResult.Exception; 
					}
				}
				else
				{
					NonRelationalConnection nonRelationalConnection = this as NonRelationalConnection;
					result = await new BufferizedConnection(Dashboard, this, nonRelationalConnection?.Buffer, ValidationRule).GetSchemaFieldsFromProgrammabilityAsync(programmabilityTable, cancellationToken);
				}
			}
			return result;
		}

		/// <summary>
		/// Validates the query.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <returns><c>true</c> if the query has no error; <c>false</c> otherwise.</returns>
		public bool ValidateQuery(QueryObject query)
		{
			if (query == null)
			{
				throw new DashboardException(DashboardErrorCode.IQ_QueryNull, Resources.Err_QueryNull);
			}
			// A query that is valid returns true; one that returns false without an error makes
			// the callers skip the query and return an empty result with no exception.
			OperationResult<bool> validateResult = query.Validate(Dashboard);
			if (validateResult.HasError)
			{
				throw validateResult.Exception;
			}

			return validateResult.Result;
		}

		/// <summary>
		/// Gets name of the query field result.
		/// </summary>
		/// <param name="field">The field.</param>
		/// <returns>System.String.</returns>
		public virtual string GetQueryFieldResultName(QueryField field)
		{ 
			if (field == null)
			{
				return null;
			}
			// Alias wins over Id, so two fields with the same alias get the same result name.
			return field?.Alias ?? field.Id;
		}

		/// <summary>
		/// Gets the field full name.
		/// </summary>
		/// <param name="field">The field to get fully qualified name for</param>
		/// <returns>
		/// Returns the fully qualified field name
		/// </returns>
		public abstract string GetFieldFullName(QueryField field);

		/// <summary>
		/// Builds the formatted expression text.
		/// </summary>
		/// <param name="displayText">The display text.</param>
		/// <param name="dataSet">The data set.</param>
		/// <returns>List&lt;System.String&gt;.</returns>
		public abstract List<string> BuildFormattedExpressionText(string displayText, DataSource dataSet);

		/// <summary>
		/// Checks whether conditional expression contains field value as params.
		/// </summary>
		/// <param name="displayText">The display text.</param>
		/// <param name="dataSet">The data set.</param>
		/// <returns><c>true</c> if [is expression contains field name] [the specified display text]; otherwise, <c>false</c>.</returns>
		public abstract bool IsExpressionContainsFieldName(string displayText, DataSource dataSet);

		/// <summary>
		/// Gets the expression field name.
		/// </summary>
		/// <param name="displayText">The display text.</param>
		/// <param name="dataSet">The data set.</param>
		/// <returns>List&lt;System.String&gt;.</returns>
		public abstract List<string> GetExpressionFieldName(string displayText, DataSource dataSet);

		/// <summary>
		/// Determines whether the specified query is valid.
		/// </summary>
		/// <param name="query">The query to be validated</param>
		/// <returns>System.Boolean.</returns>
		public abstract bool IsValidQuery(string query);

		/// <summary>
		/// Gets the type of the expression data.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="dataSet">The data set.</param>
		/// <returns>SimplifiedDataType.</returns>
		public abstract SimplifiedDataType GetExpressionDataType(string query, DataSource dataSet);

		/// <summary>
		/// Updates the end date.
		/// </summary>
		/// <param name="date">The date.</param>
		/// <returns>DateTime.</returns>
		public abstract DateTime UpdateEndDate(DateTime date);

		/// <summary>
		/// Determines whether connection is valid (connection and parameters).
		/// </summary>
		/// <returns><c>true</c> if valid, <c>false</c> otherwise</returns>
		protected internal abstract bool DoesConnectionSucceedAsync();

		/// <summary>
		/// Gets the schema table.
		/// </summary>
		/// <param name="table">The schema table query.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns></returns>
		protected abstract Task<SchemaTable> GetSchemaTableInternalAsync(QueryTable table, CancellationToken cancellationToken);

		/// <summary>
		/// Gets the data table from schema.
		/// </summary>
		/// <param name="schemaTable">The schema table.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns></returns>
		public abstract Task<OperationResult<QueryResultTable>> GetDataTableFromSchemaAsync(SchemaTable schemaTable, CancellationToken cancellationToken);

		/// <summary>
		/// Gets the custom query schema fields.
		/// </summary>
		/// <param name="queryTable">The query table.</param>
		/// <returns>IEnumerable&lt;SchemaField&gt;.</returns>
		protected abstract IEnumerable<SchemaField> GetCustomQuerySchemaFieldsInternal(CustomQueryTable queryTable);

		/// <summary>
		/// Gets the custom query schema fields.
		/// </summary>
		/// <param name="queryTable">The query table.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns></returns>
		protected abstract Task<IEnumerable<SchemaField>> GetCustomQuerySchemaFieldsInternalAsync(CustomQueryTable queryTable, CancellationToken cancellationToken);

		/// <summary>
		/// Gets the programmability schema fields.
		/// </summary>
		/// <param name="programmabilityTable">The programmability table.</param>
		/// <returns>IEnumerable&lt;SchemaField&gt;.</returns>
		protected abstract IEnumerable<SchemaField> GetProgrammibilityFieldsInternalAsync(QueryProgrammabilityTable programmabilityTable);

		/// <summary>
		/// Gets the temporary table schema fields asynchronous.
		/// </summary>
		/// <param name="programmabilityTable">The programmability table.</param>
		protected abstract void GetTempTableForProgrammibilityField(QueryProgrammabilityTable programmabilityTable);

		/// <summary>
		/// Gets the schema.
		/// </summary>
		/// <param name="category">The category.</param>
		/// <param name="schemaDetails">The schema details.</param>
		/// <param name="shouldLazyLoad">if set to <c>true</c> [should lazy load].</param>
		/// <returns>ConnectionSchema.</returns>
		protected abstract ConnectionSchema GetSchemaInternalAsync(string category, SchemaDetails schemaDetails, bool shouldLazyLoad);

		/// <summary>
		/// Ports the connection.
		/// </summary>
		/// <param name="connectionInfo">The connection information.</param>
		/// <returns>ConnectionBase.</returns>
		public abstract ConnectionBase PortConnection(IDataExtension connectionInfo);

		/// <summary>
		/// Ports the connection.
		/// </summary>
		/// <param name="connectionInfo">The connection information.</param>
		/// <returns>ConnectionBase.</returns>
		public abstract ConnectionBase PortConnection(Dictionary<string, string> connectionInfo);
		
		/// <summary>
		/// Return original connection string without converting it into different pattern
		/// </summary>
		/// <returns>
		/// Returns original connection string without converting it into different pattern.
		/// </returns>
		public abstract string GetOriginalConnectionString();

		/// <summary>
		/// Determines whether connection parameters are correct.
		/// </summary>
		/// <returns><c>true</c> if parameters are configured correctly, <c>false</c> otherwise</returns>
		public abstract bool AreParametersOk();

		/// <summary>
		/// Gets the current date time.
		/// </summary>
		/// <returns>System.DateTime.</returns>
		public abstract DateTime GetCurrentDateTime();

		/// <summary>
		/// Builds the formatted expression text.
		/// </summary>
		/// <param name="displayText">The display text.</param>
		/// <param name="dataSet">The data set.</param>
		/// <param name="isVirtualExpression">if set to <c>true</c> [is virtual expression].</param>
		/// <returns>List&lt;System.String&gt;.</returns>
		public abstract List<string> BuildFormattedExpressionText(string displayText, DataSource dataSet, bool isVirtualExpression = false);

		/// <summary>
		/// Prepares the data source table.
		/// </summary>
		/// <param name="dataTable">The data table.</param>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="schemaName">Name of the schema.</param>
		/// <param name="isProcedure">if set to <c>true</c> [is procedure].</param>
		/// <returns>DataSourceTable.</returns>
		public abstract DataSourceTable PrePareDataSourceTable(DataTable dataTable, string tableName, string schemaName,
			bool isProcedure = false);

		/// <summary>
		/// Gets the select query for source connection.
		/// </summary>
		/// <param name="dataSourceTable">The data source table.</param>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="isRefresh">if set to <c>true</c> [is refresh].</param>
		/// <returns>DataTable.</returns>
		public abstract DataTable GetSelectQueryForSourceConnection(DataSourceTable dataSourceTable, string tableName,
			bool isRefresh = false);

		/// <summary>
		/// Determines whether the specified table names is table exist.
		/// </summary>
		/// <param name="tableNames">The table names.</param>
		/// <returns>System.String.</returns>
		public abstract Dictionary<string,List<string>> IsTableExist(List<string> tableNames);

		/// <summary>
		/// Determines whether the specified table names is table exist.
		/// </summary>
		/// <param name="tableNames">The table names.</param>
		/// <returns>System.String.</returns>
		public abstract Dictionary<string, List<string>> IsTableExist(List<DataSourceTable> tableNames);

		/// <summary>
		/// To the simplified.
		/// </summary>
		/// <param name="connectionFieldType">Type of the connection field.</param>
		/// <returns>SimplifiedDataType.</returns>
		public abstract SimplifiedDataType ToSimplified(string connectionFieldType);

		/// <summary>
		/// Gets the table ids.
		/// </summary>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>
		/// Returns Table Ids 
		/// </returns>
		/// <exception cref="DashboardException">IC_TableIdsRetrievalFailed (Failed to retrieve table ids)</exception>
		public abstract Task<OperationResult<IEnumerable<string>>> GetTableIdsAsync(CancellationToken cancellationToken);

		/// <summary>
		/// Gets the table ids.
		/// </summary>
		/// <returns>
		/// Returns Table Ids 
		/// </returns>
		/// <exception cref="DashboardException">IC_TableIdsRetrievalFailed (Failed to retrieve table ids)</exception>
		public async Task<OperationResult<IEnumerable<string>>> GetTableIdsAsync()
		{
			return await GetTableIdsAsync(CancellationToken.None);
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <param name="newId">if set to <c>true</c> [new identifier].</param>
		/// <returns>ConnectionBase.</returns>
		public abstract IItem Clone(bool newId = false);

		/// <summary>
		/// Gets the programmability connection.
		/// </summary>
		/// <param name="uniqueId">The unique identifier.</param>
		/// <returns>Returns the programmibility Connection.</returns>
		protected abstract DbConnection GetProgrammabilityConnectionFromCache(string uniqueId);

		/// <summary>
		/// Gets the data table.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>Task&lt;OperationResult&lt;QueryResult&gt;&gt;.</returns>
		protected abstract Task<QueryResult> GetDataTableInternalAsync(QueryObject query, CancellationToken cancellationToken);

		/// <summary>
		/// Gets the aggregated data from summarizaed table internal.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>Task&lt;OperationResult&lt;QueryResult&gt;&gt;.</returns>
		protected abstract Task<QueryResult> GetAggregatedDataFromSummarizedTableInternalAsync(QueryObject query, CancellationToken cancellationToken);

		/// <summary>
		/// Does the table exist.
		/// </summary>
		/// <param name="table">The table.</param>
		/// <returns>OperationResult&lt;System.Boolean&gt;.</returns>
		protected abstract bool DoesTableExistAsync(QueryTable table);

		/// <summary>
		/// Does the field exist.
		/// </summary>
		/// <param name="field">The field.</param>
		/// <param name="table">The table.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>OperationResult&lt;System.Boolean&gt;.</returns>
		protected abstract Task<bool> DoesFieldExistAsync(QueryField field, QueryTable table, CancellationToken cancellationToken);

		/// <summary>
		/// Initializes a new instance of the <see cref="ConnectionBase" /> class.
		/// This is the default constructor of base connection class
		/// </summary>
		/// <param name="dashboard">The dashboard.</param>
		/// <param name="typeUID">The type uid.</param>
		/// <param name="id">The identifier.</param>
		/// <param name="name">The name.</param>
		/// <exception cref="ArgumentNullException">dashboard</exception>
		/// <exception cref="System.ArgumentNullException">dashboard</exception>
		protected ConnectionBase(DashboardContainer dashboard, Guid typeUID, string id, string name)
		{
			PluginUID = typeUID;
			Id = id;
			Name = name;
			// A dashboard is required, so Dashboard is never null in any instance; a null one
			// throws before the object can be used.
			Dashboard = dashboard ?? throw new ArgumentNullException(nameof(dashboard));
		}

		/// <summary>
		/// Invalidates the connection test.
		/// </summary>
		protected void InvalidateConnectionTest()
		{
			// Forces the next CanConnectAsync to test parameters and reach the source again; call
			// this after changing anything that affects the connection.
			isConnectionValid = null;
		}
		#endregion Public Members

		#region Non-public members
		/// <summary>
		/// Cached outcome of the reachability test: null means untested, so the next
		/// CanConnectAsync re-checks parameters and the source; only InvalidateConnectionTest
		/// resets it once set.
		/// </summary>
		private bool? isConnectionValid;
		#endregion Non-public members
	}
}
