using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Helpers;
using Syncfusion.Dashboard.Core.Properties;
using Syncfusion.Dashboard.Core.Widget;

namespace Syncfusion.Dashboard.Core.DataSources
{
	/// <summary>
	/// A data source that can have many tables joined, and then return the result 
	/// and the data for any of the fields in this data source.
	/// </summary>
	[JsonConverter(typeof(BaseConverter<IItem>))]
	[DebuggerDisplay("{this." + nameof(Name) + "}")]
	public sealed class DataSource : IItem
	{
		/// <summary>
		/// Gets the base date time.
		/// </summary>
		private DateTime BaseDateTime;

		/// <summary>
		/// Backs up the <see cref="Tables"/> property.
		/// </summary>
		[JsonProperty(PropertyName = "Tables", NullValueHandling = NullValueHandling.Ignore)]
		private Lazy<List<DataSourceTable>> tables = new Lazy<List<DataSourceTable>>();

		/// <summary>
		/// Backs up the <see cref="Expressions"/> property.
		/// </summary>
		[JsonProperty(PropertyName = "Expressions", NullValueHandling = NullValueHandling.Ignore)]
		private Lazy<List<DataSourceExpressionField>> expressions = new Lazy<List<DataSourceExpressionField>>();

		/// <summary>
		/// Backs up the <see cref="MainFilters"/> property.
		/// </summary>
		[JsonProperty(PropertyName = "CommonFilters", NullValueHandling = NullValueHandling.Ignore)]
		private Lazy<List<DataSourceField>> mainFilters = new Lazy<List<DataSourceField>>();

		/// <summary>
		/// Contains the informations of each relation definied in this data source.
		/// </summary>
		[JsonProperty(PropertyName = "TableRelations", NullValueHandling = NullValueHandling.Ignore)]
		private Lazy<List<DataTableJoinInfo>> tableRelations = new Lazy<List<DataTableJoinInfo>>();

		/// <summary>
		/// Initializes a new instance of the <see cref="DataSource"/> class.
		/// </summary>
		/// <param name="dashboard">The container for this data source.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="dashboard"/> is <c>null</c></exception>
		public DataSource(DashboardContainer dashboard)
		{
			this.Dashboard = dashboard ?? throw new ArgumentNullException(nameof(dashboard));
		}

		/// <summary>
		/// Gets the dashboard that this data source belongs to.
		/// </summary>
		/// <value>
		/// A reference to the current <see cref="DashboardContainer"/>.
		/// </value>
		public DashboardContainer Dashboard { get; }

		/// <summary>
		/// Gets or sets the unique identifier representing this item in the JSON file.
		/// </summary>
		/// <value>
		/// The unique ID.
		/// </value>
		public string PublishId { get; set; }

		/// <summary>
		/// Gets or sets the unique identifier.
		/// </summary>
		/// <value>
		/// The unique ID.
		/// </value>
		public string Id { get; set; }

		/// <summary>
		/// Gets or sets the security information of this data source.
		/// </summary>
		/// <value>
		/// The permission information.
		/// </value>
		public DataSourcePermissionEntity Permission { get; set; }

		/// <summary>
		/// Gets or sets the name of this data source.
		/// </summary>
		/// <value>
		/// A string containing the name of this data source.
		/// </value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the original data source.
		/// </summary>
		/// <value>
		/// The original data source.
		/// </value>
		[JsonConverter(typeof(DsConverter))]
		public object OriginalDataSource { get; set; }

		/// <summary>
		/// Gets a value indicating whether gets the query is multi source.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is multi source; otherwise, <c>false</c>.
		/// </value>
		public bool IsMultiSource => Tables.Select(t => t.ConnectionId).Distinct().Count() > 1;

		/// <summary>
		/// Gets or sets the unified buffer connection for the join-able buffer connections available in the dashboard.
		/// </summary>
		/// <value>
		/// The view model.
		/// </value>
		public BufferConnectionBase Buffer { get; set; }

		/// <summary>
		/// Gets or sets the selected join-able buffer connections available in the dashboard.
		/// </summary>
		/// <value>
		/// The view model.
		/// </value>
		[JsonProperty(PropertyName ="SelectedTableInfo", NullValueHandling = NullValueHandling.Ignore)]
		public List<string> SelectedTableInfo { get; set; }

		/// <summary>
		/// Gets all the tables in this data source.
		/// </summary>
		/// <value>
		/// A list of <see cref="DataSourceTable"/>.
		/// </value>
		[JsonIgnore]
		public List<DataSourceTable> Tables => this.tables.Value;

		/// <summary>
		/// Gets the connections identifier.
		/// </summary>
		/// <value>
		/// The connections identifier.
		/// </value>
		public IEnumerable<string> ConnectionIds => (from t in Tables
													 group t by t.ConnectionId
													 into g
													 select g.Key);

		/// <summary>
		/// Gets all expressions in this data source.
		/// </summary>
		/// <value>
		/// A list containing all expression fields added in this data source.
		/// </value>
		[JsonIgnore]
		public List<DataSourceExpressionField> Expressions => this.expressions.Value;

		/// <summary>
		/// Gets the fields which is used as filter at dashboard level.
		/// </summary>
		/// <value>
		/// List of <see cref="DataSourceField"/>.
		/// </value>
		public List<DataSourceField> MainFilters => this.mainFilters.Value;

		/// <summary>
		/// Gets the relation information for the tables in this data source.
		/// </summary>
		/// <value>
		/// A list of <see cref="DataTableJoinInfo"/>.
		/// </value>
		[JsonIgnore]
		public List<DataTableJoinInfo> TableRelations => this.tableRelations.Value;

		/// <summary>
		/// Gets the unique identifier for both a source ID and a connection ID of a table.
		/// </summary>
		/// <param name="connectionId">The connection identifier.</param>
		/// <param name="id">The source identifier.</param>
		/// <returns>
		/// A string containing the table identifier as used internally.
		/// </returns>
		public static string GetTableIdentifier(string connectionId, string id)
		{
			// Example: connection "c1" and source "orders" give "c1.orders".
			return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", connectionId, id);
		}

		/// <summary>
		/// Gets the name of the field in the <c>SELECT</c> clause.
		/// </summary>
		/// <param name="dashboard">The parent dashboard of <paramref name="field"/>.</param>
		/// <param name="field">The field.</param>
		/// <returns>
		/// The name of <paramref name="field"/> as will appear in the result.
		/// </returns>
		/// <exception cref="DashboardExecutionException"><paramref name="field" /> previously had an execution failure.</exception>
		[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here.")]
		[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "Reviewed. Suppression is OK here.")]
		public static string GetFieldResultName(DashboardContainer dashboard, DataSourceField field)
		{
			if (field == null)
			{
				return null;
			}

			// Expression fields get their name from the aggregate alias logic, since they have no
			// single source column on a connection.
			if (field is DataSourceExpressionField ex)
			{
				return GetExpressionResultName(dashboard, ex);
			}

			// A field whose connection is not found in the dashboard falls back to its plain Name.
			ConnectionBase requiredConnection = dashboard.Connections.Get(field.ConnectionId);

			if (requiredConnection != null)
			{
				return requiredConnection.GetQueryFieldResultName(field.SourceQueryField);
			}

			return field.Name;
		}

		/// <summary>
		/// Determines whether the specified query is multi source.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <returns><c>true</c> if query is multisource; otherwise, <c>false</c>.</returns>
		/// <exception cref="DashboardParameterNullException"><paramref name="query" /> is <c>null</c></exception>
		public static bool IsQueryMultiSource(QueryObject query)
		{
			if (query == null)
			{
				throw new DashboardParameterNullException(nameof(query));
			}

			// More than one distinct connection ID among the query's tables means the query spans
			// sources and needs a shared buffer.
			bool result = query.Tables.GroupBy(t => t.ConnectionId).Count() > 1;

			return result;
		}

		/// <summary>
		/// Edits the applied expression.
		/// </summary>
		/// <param name="requiredConnection">The required connection.</param>
		/// <param name="selectedExpression">The selected expression.</param>
		/// <param name="expressionName">Name of the expression.</param>
		/// <param name="displayText">The display text.</param>
		public void EditExpression(ConnectionBase requiredConnection, string selectedExpression, string expressionName, string displayText)
		{
			// The replacement is built first; only Name and SourceQueryField are copied onto the
			// first expression whose Name matches, so its Id and FullId stay the same for widgets
			// that refer to it.
			DataSourceExpressionField tempExp = BuildExpression(requiredConnection, expressionName, displayText);

			foreach (var exp in Expressions)
			{
				if (exp.Name == selectedExpression)
				{
					exp.Name = tempExp.Name;
					exp.SourceQueryField = tempExp.SourceQueryField;
					break;
				}
			}
		}

		/// <summary>
		/// Adds the expression.
		/// </summary>
		/// <param name="requiredConnection">The required connection.</param>
		/// <param name="expressionName">Name of the expression.</param>
		/// <param name="displayText">The display text.</param>
		public void AddExpression(ConnectionBase requiredConnection, string expressionName, string displayText)
		{
			DataSourceExpressionField tempExp = BuildExpression(requiredConnection, expressionName, displayText);
			Expressions.Add(tempExp);
		}

		/// <summary>
		/// Removes the expression.
		/// </summary>
		/// <param name="expressionFullId">The expression id.</param>
		public void RemoveExpression(string expressionFullId)
		{
			if (!string.IsNullOrWhiteSpace(expressionFullId))
			{
				// Comparison ignores case; every expression with a matching FullId is removed, not
				// just the first.
				this.Expressions.RemoveAll(ex => ex.FullId.ToUpperInvariant() == expressionFullId.ToUpperInvariant());
			}
		}

		/// <summary>
		/// Adds a table to this data source.
		/// </summary>
		/// <param name="table">A <see cref="SchemaTable"/> from which to built this new table.</param>
		/// <param name="tableId">The identifier to assign to this new table.</param>
		/// <param name="isShared">A <see cref="Nullable{Boolean}"/> indicating a share in data source directory.</param>
		/// <param name="sourceId">The source identifier.</param>
		/// <param name="alias">The alias.</param>
		/// <returns>
		/// A <see cref="DataSourceTable" /> created from <paramref name="table" />, with ID of <paramref name="tableId" />.
		/// </returns>
		public DataSourceTable AddTable(SchemaTable table, string tableId, bool? isShared = null, string sourceId = null, string alias = null)
		{
			Tables.Add(DataSourceTableFactory.Build(Dashboard, table, tableId, isShared, sourceId, alias));
			// Returns the table just added, since Add appends at the end.
			return Tables.LastOrDefault();
		}

		/// <summary>
		/// Adds the table.
		/// </summary>
		/// <param name="table">The table.</param>
		public void AddTable(DataSourceTable table)
		{
			this.tables.Value.Add(table);
		}

		/// <summary>
		/// Adds the table for a custom query.
		/// </summary>
		/// <param name="connectionId">The connection identifier.</param>
		/// <returns>
		///A new instance of the <see cref="DataSourceCustomQueryTable" /> class.
		/// </returns>
		public DataSourceCustomQueryTable AddCustomQueryTable(string connectionId)
		{
			// A name is chosen that is not already used by a table, and the ID combines connection
			// and name, so two custom query tables on one connection never share an ID.
			string tableName = GetCustomQueryTableUniqueName();
			var result = new DataSourceCustomQueryTable(Dashboard)
			{
				Id = GetCustomQueryTableId(tableName, connectionId),
				ConnectionId = connectionId,
				Name = tableName
			};

			Tables.Add(result);

			return result;
		}

		/// <summary>
		/// Removes a table from this data source.
		/// </summary>
		/// <param name="tableIdentifier">The tableIdentifier.</param>
		/// <returns>
		/// <c>true</c>
		/// if table was removed.
		/// </returns>
		public bool RemoveTable(string tableIdentifier)
		{
			// Case-insensitive match; returns false for a blank identifier or when nothing
			// matched.
			return !string.IsNullOrWhiteSpace(tableIdentifier) && Tables.RemoveAll(t => t.TableIdentifier.ToUpperInvariant() == tableIdentifier.ToUpperInvariant()) > 0;
		}

		/// <summary>
		/// Removes the table.
		/// </summary>
		public void RemoveAllTable()
		{
			Tables.Clear();
		}

		/// <summary>
		/// Gets the data table analyser.
		/// </summary>
		/// <param name="fields">The field to be queried.</param>
		/// <param name="maxRows">The maximum rows to fetch.</param>
		/// <param name="startIndex">The row to start fetching from.</param>
		/// <param name="aggregatedFields">Explicitly mark <paramref name="fields"/> as having aggregates.</param>
		/// <returns>
		/// A <see cref="DataTable" /> containing the query results.
		/// </returns>
		public async Task<OperationResult<QueryResult>> GetDataTableAsync(IEnumerable<DataSourceField> fields, int maxRows = int.MaxValue, int startIndex = 0, IEnumerable<DataSourceField> aggregatedFields = null)
		{
			return await GetDataTableAsync(fields, CancellationToken.None, maxRows, startIndex, aggregatedFields);
		}

		/// <summary>
		/// Gets the data table analyser.
		/// </summary>
		/// <param name="fields">The fields.</param>
		/// <param name="cancellationToken">Cancellation token for this operation.</param>
		/// <param name="maxRows">The maximum rows to fetch.</param>
		/// <param name="startIndex">The row to start fetching from.</param>
		/// <param name="aggregatedFields">Explicitly mark <paramref name="fields"/> as having aggregates.</param>
		/// <returns>
		/// A <see cref="DataTable" /> containing the query results.
		/// </returns>
		public async Task<OperationResult<QueryResult>> GetDataTableAsync(IEnumerable<DataSourceField> fields, CancellationToken cancellationToken, int maxRows = int.MaxValue, int startIndex = 0, IEnumerable<DataSourceField> aggregatedFields = null)
		{
			QueryResult result = null;
			var operationResult = new OperationResult<QueryResult>() { Result = result };

			if (cancellationToken.IsCancellationRequested)
			{
				operationResult.WasCancelled = true;
				return operationResult;
			}

			result = new QueryResult
			{
				Limit = maxRows,
				StartIndex = startIndex,
				Data = new QueryResultTable()
			};

			// Checked after the cancellation test but before the table test, so an unconfigured
			// core fails even for a data source with no tables.
			if (!CoreConfiguration.IsConfigured)
			{
				operationResult.Exception = new DashboardException(DashboardErrorCode.IS_ConnectionFactoryNull, Resources.Err_ConnectionFactoryNull, traceError: true);
				return operationResult;
			}

			// A data source with no tables returns an empty result with the requested limit and
			// start index, without building or running a query.
			if (!Tables.Any())
			{
				operationResult.Result = result;
				return operationResult;
			}

			var analyser = await BuildQueryAsync(fields, cancellationToken, maxRows, startIndex, aggregatedFields);

			if (!analyser.HasError && analyser.Result != null)
			{
				// The first table's connection ID is passed as the buffer ID, so every table is
				// assumed to be reachable through that one buffer or through the unified Buffer.
				return await QueryExecuter.ExecuteQuery(Dashboard, analyser.Result, cancellationToken, defaultConnectionId: Tables.First().ConnectionId, multiSourceBuffer: Buffer);
			}
			else
			{
				operationResult.Result = result;
				operationResult.Exception = analyser.Exception;
			}

			return operationResult;
		}

		/// <summary>
		/// Builds the query.
		/// </summary>
		/// <param name="fields">The fields.</param>
		/// <param name="token">The cancellation token.</param>
		/// <param name="maxRows">The maximum rows.</param>
		/// <param name="startIndex">The row to start fetching from.</param>
		/// <param name="aggregatedFields">The fields from <paramref name="fields"/> that are aggregate expressions.</param>
		/// <returns>
		/// A <see cref="QueryObject"/> explaining the query result specification.
		/// </returns>
		public async Task<OperationResult<QueryObject>> BuildQueryAsync(IEnumerable<DataSourceField> fields, CancellationToken token, int maxRows = int.MaxValue, int startIndex = 0, IEnumerable<DataSourceField> aggregatedFields = null)
		{
			var result = new OperationResult<QueryObject>();

			if (token.IsCancellationRequested)
			{
				result.WasCancelled = true;
				return result;
			}

			try
			{
				// Fields are cloned so that the aggregate rewriting below changes only this query
				// and never the caller's fields or the data source's own expressions.
				List<DataSourceField> cloneFields = fields.Select(f => f.Clone()).ToList();

				foreach (DataSourceExpressionField exp in cloneFields.OfType<DataSourceExpressionField>())
				{
					// An expression is matched by FullId against the stored expressions; a field
					// with no stored match is passed through unchanged.
					var bakupExpField = this.Expressions?.FirstOrDefault(fi => fi.FullId == exp.FullId);

					if (bakupExpField != null)
					{
						// With an aggregate, the stored expression is wrapped as the single
						// argument of that aggregate function and the field is renamed to the
						// aggregate alias, so the result column name matches what
						// GetFieldResultName returns for the same field.
						if (exp.Aggregate != null)
						{
							var requiredFunc = exp.BuildOneArgFunction((FunctionType)exp.Aggregate);
							(requiredFunc.Expression as OneArgFunctionInfo).Arg1 = bakupExpField.SourceQueryField.Expression.Clone();
							exp.SourceQueryField.Expression = requiredFunc;
							exp.Name = GetExpressionResultName(Dashboard, exp);
						}
						else
						{
							// Without an aggregate, the stored custom expression is copied in, so
							// a query always uses the current definition rather than whatever the
							// field carried when it was cloned.
							exp.SourceQueryField.CustomExpression = bakupExpField?.SourceQueryField?.CustomExpression?.Clone();
						}
					}
				}

				//	Filter rank setting will decide how many rows are there. Instead of taking it in the backend.
				//	We implicitly applies in the datasource object conversion level.
				//	SQL and other connectors that has filter rank take last only for ordering and filtering not for limit and offset.
				var filterRank = cloneFields.OrderBy(f => f.FilterRankLimit).FirstOrDefault(f => f.FilterRankLimit != 0)?.FilterRankLimit ?? int.MaxValue;
				// The row limit is the smaller of maxRows and the lowest non-zero FilterRankLimit
				// among the fields; a maxRows of 0 means no limit. Example: maxRows 100 and fields
				// with rank limits 0, 10 and 25 give a limit of 10; maxRows 0 and no rank limits
				// give int.MaxValue.
				var limit = Math.Min((maxRows == 0 ? int.MaxValue : maxRows), filterRank);

				result.Result = QueryObjectFactory.Build(this, cloneFields, maxRows: limit, startIndex: startIndex, aggregatedFields: aggregatedFields);
			}
			catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
			{
				result.WasCancelled = true;
			}
			catch (DashboardException dex)
			{
				result.Exception = dex;
			}
			catch (Exception e)
			{
				// Any other failure is wrapped as a bad-query error carrying the original message;
				// DashboardException instances are kept as they are so their error codes survive.
				result.Exception = new DashboardException(DashboardErrorCode.IQ_BadQuery, string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, Resources.Err_BuildingQuery, e.Message), true);
			}

			return await Task.FromResult(result);
		}

		/// <summary>
		/// Gets the relative date bounds.
		/// </summary>
		/// <param name="range">The range.</param>
		/// <param name="period">The period.</param>
		/// <param name="periodNumber">The number of periods, valid only for 'Last' and 'Next' ranges.</param>
		/// <param name="referenceDate">A date to use as current date, is retrieved from server clock if this is <c>null</c>.</param>
		/// <returns>
		/// An array of <see cref="DateTime"/> to be used as start and end for relative date ranges.
		/// </returns>
		public async Task<IEnumerable<DateTime>> GetRelativeDateBoundsAsync(RelativeDateRange range, RelativeDatePeriod period, int periodNumber, string referenceDate)
		{
			return await GetRelativeDateBoundsAsync(range, period, periodNumber, referenceDate, CancellationToken.None);
		}

		/// <summary>
		/// Gets the relative date bounds.
		/// </summary>
		/// <param name="range">The range.</param>
		/// <param name="period">The period.</param>
		/// <param name="periodNumber">The number of periods, valid only for 'Last' and 'Next' ranges.</param>
		/// <param name="referenceDate">A date to use as current date, is retrieved from server clock if this is <c>null</c>.</param>
		/// <param name="token">Cancellation token for this operation.</param>
		/// <returns>
		/// An array of <see cref="DateTime"/> to be used as start and end for relative date ranges.
		/// </returns>
		public async Task<IEnumerable<DateTime>> GetRelativeDateBoundsAsync(RelativeDateRange range, RelativeDatePeriod period, int periodNumber, string referenceDate, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();

			BufferConnectionBase requiredConnection = this.Dashboard.DefaultBuffer;

			// Connection choice: the unified Buffer for multi-source data sources; otherwise the
			// single connection itself if it is a buffer, or its buffer if it is non-relational;
			// otherwise the dashboard's default buffer.
			if (IsMultiSource && Buffer != null)
			{
				requiredConnection = Buffer;
			}
			else if (ConnectionIds.Count() == 1)
			{
				ConnectionBase actualConnection = this.Dashboard.Connections.Get(ConnectionIds.First());

				if (actualConnection != null)
				{
					switch (actualConnection)
					{
						case BufferConnectionBase bbc:
							requiredConnection = bbc;
							break;

						case NonRelationalConnection nonRelationalConnection:
							if (nonRelationalConnection.Buffer != null)
							{
								requiredConnection = nonRelationalConnection.Buffer;
							}

							break;
					}
				}
			}

			// If the connection returns no bounds, both bounds fall back to the local current
			// time, giving an empty range rather than null.
			return (await (requiredConnection?.GetRelativeDateBoundStringAsync(range, period, periodNumber, referenceDate, token))).Result ?? new DateTime[] { DateTime.Now, DateTime.Now };
		}

		/// <summary>
		/// Determines whether this instance references a variable.
		/// </summary>
		/// <param name="variableId">The variable identifier.</param>
		/// <returns>
		///   <c>true</c> if this instance references the specified variable; otherwise, <c>false</c>.
		/// </returns>
		public bool DoesReferenceVariable(string variableId)
		{
			// A variable counts as used if any table field, expression, programmability table
			// parameter or custom query references it; parameter values are compared ignoring
			// case.
			return this.Tables.Any(t => t.Fields.Any(f => f.DoesReferenceVariable(variableId)))
				|| this.Expressions.Any(e => e.DoesReferenceVariable(variableId))
				|| this.Tables.OfType<DataSourceProgrammabilityTable>().Any(pt => pt.Parameters.Any(p => p.Value?.IsVariable == true && p.Value.Value?.ToUpperInvariant() == variableId.ToUpperInvariant()))
				|| this.Tables.OfType<DataSourceCustomQueryTable>().Any(qt => qt.DoesReferenceVariable(variableId));
		}

		/// <summary>
		/// Gets the measure fields.
		/// </summary>
		/// <returns>List of <see cref="DataSourceField"/>.</returns>
		public IEnumerable<DataSourceField> GetMeasureFields()
		{
			return from f in GetVisibleSourceFields()
				   where f.DesiredType.IsMeasure()
				   select f;
		}

		/// <summary>
		/// Gets the dimension fields.
		/// </summary>
		/// <returns>List of <see cref="DataSourceField"/>.</returns>
		public IEnumerable<DataSourceField> GetDimensionFields()
		{
			return from f in GetVisibleSourceFields()
				   where f.DesiredType.IsDimension()
				   select f;
		}

		/// <summary>
		/// Gets the all source fields.
		/// </summary>
		/// <param name="IsIncludeExpressions">if set to <c>true</c> [IsIncludeExpressions].</param>
		/// <returns>
		/// List of <see cref="DataSourceField"/>.
		/// </returns>
		public List<DataSourceField> GetAllSourceFields(bool IsIncludeExpressions = false)
		{
			var fields = new List<DataSourceField>();

			foreach (var dsTable in Tables)
			{
				fields.AddRange(dsTable.Fields);
			}

			if (IsIncludeExpressions)
			{
				fields.AddRange(Expressions);
			}

			return fields;
		}

		/// <summary>
		/// Gets all visible fields from the source.
		/// </summary>
		/// <returns>List of <see cref="DataSourceField"/>.</returns>
		public IEnumerable<DataSourceField> GetVisibleSourceFields()
		{
			return GetAllSourceFields().Where(f => f.IsVisible);
		}

		/// <summary>
		/// Gets the aggregate fields in form of list.
		/// </summary>
		/// <returns>
		/// List of <see cref="DataSourceField"/>.
		/// </returns>
		public IEnumerable<DataSourceField> GetAggregateFields()
		{
			// Union removes duplicates by reference, so an expression that is also a visible
			// aggregate source field appears once.
			return Expressions.Union(GetVisibleSourceFields().Where(f => f.SourceQueryField.IsAggregate()));
		}

		/// <summary>
		/// Gets the date fields.
		/// </summary>
		/// <returns>List of <see cref="DataSourceField"/>.</returns>
		public IEnumerable<DataSourceField> GetDateFields()
		{
			return from f in GetVisibleSourceFields()
				   where f.DesiredType.IsDate()
				   select f;
		}

		/// <summary>
		/// Gets the fields.
		/// </summary>
		/// <param name="type">The type of data items that should be in the output.</param>
		/// <returns>List of <see cref="DataSourceField"/>.</returns>
		public IEnumerable<DataSourceField> GetFields(WidgetSupportedDataItemType type)
		{
			switch (type)
			{
				case WidgetSupportedDataItemType.Measures:
					return this.GetMeasureFields();
				case WidgetSupportedDataItemType.Dimensions:
					return this.GetDimensionFields();
				case WidgetSupportedDataItemType.Expressions:
					return this.GetAggregateFields();
				case WidgetSupportedDataItemType.Date:
					return this.GetDateFields();
				default:
					return Enumerable.Empty<DataSourceField>();
			}
		}

		/// <summary>
		/// Clones this data source. Deep copies all properties.
		/// </summary>
		/// <param name="newId">Generate a new unique ID for this instance.</param>
		/// <returns>
		/// A new instance of <see cref="DataSource"/>.
		/// </returns>
		public IItem Clone(bool newId = false)
		{
			// With newId, both a fresh GUID and a non-clashing name are generated so the copy can
			// sit beside the original in the same dashboard.
			var result = new DataSource(Dashboard)
			{
				Id = newId ? Guid.NewGuid().ToString("N") : Id,
				Name = newId ? this.Dashboard.DataSources.GetNewName(Name, true) : Name,
				Buffer = (BufferConnectionBase)Buffer?.Clone()
			};

			// Tables, expressions, filters and relations are cloned one by one so edits to the
			// copy do not reach the original; OriginalDataSource is shared by reference, not
			// cloned.
			result.Tables.AddRange(Tables?.Select(t => t.Clone()));
			result.Expressions.AddRange(this.Expressions?.Select(e => e.Clone() as DataSourceExpressionField));
			result.MainFilters.AddRange(this.MainFilters?.Select(e => e.Clone()));
			result.TableRelations.AddRange(TableRelations?.Select(e => e.Clone()));
			result.OriginalDataSource = OriginalDataSource;
			return result;
		}

		/// <summary>
		/// Gets a string to represent the column in this data source for a given expression.
		/// </summary>
		/// <param name="expression">The expression for which to obtain the string.</param>
		/// <param name="excpectedType">The expected data type of the expression result.</param>
		/// <param name="token">A <see cref="CancellationToken"/> to track the task.</param>
		/// <returns>
		/// A <see cref="string"/> representing the required expression in queries
		/// applicable to this kind of column and connection. <c>null</c> if the given
		/// expression is not valid with this column.
		/// </returns>
		public async Task<string> GetExpressionStringAsync(ExpressionField expression, CancellationToken token, SimplifiedDataType excpectedType = SimplifiedDataType.String)
		{
			// Same connection choice as in GetRelativeDateBoundsAsync, except the fallback is the
			// global default buffer rather than this dashboard's default buffer.
			BufferConnectionBase requiredConnection = BufferUpdateManager.Instance.DefaultBuffer;

			if (IsMultiSource && Buffer != null)
			{
				requiredConnection = Buffer;
			}
			else if (ConnectionIds.Count() == 1)
			{
				ConnectionBase actualConnection = this.Dashboard.Connections.Get(ConnectionIds.First());

				if (actualConnection != null)
				{
					switch (actualConnection)
					{
						case BufferConnectionBase bbc:
							requiredConnection = bbc;
							break;

						case NonRelationalConnection nonRelationalConnection:
							if (nonRelationalConnection.Buffer != null)
							{
								requiredConnection = nonRelationalConnection.Buffer;
							}

							break;
					}
				}
			}

			return await Task.FromResult(requiredConnection?.GetExpressionString(expression, excpectedType));
		}

		/// <summary>
		/// Gets the main filter field.
		/// </summary>
		/// <param name="targetId">The target id, it is full id of the field.</param>
		/// <returns><see cref="DataSourceField"/></returns>
		public DataSourceField GetMainFilterField(string targetId)
		{
			if (!string.IsNullOrWhiteSpace(targetId))
			{
				// Searches only table fields, not expressions, matching FullId ignoring case.
				return this.GetAllSourceFields().FirstOrDefault(f => f.FullId.Equals(targetId, StringComparison.OrdinalIgnoreCase));
			}

			return null;
		}

		/// <summary>
		/// Gets the custom query table identifier.
		/// </summary>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="connectionId">The connection identifier.</param>
		/// <returns>
		/// A new unique ID.
		/// </returns>
		private static string GetCustomQueryTableId(string tableName, string connectionId)
		{
			// Example: connection "c1" and table name "Query1" give "#c1_Query1".
			return string.Format(CultureInfo.InvariantCulture, "#{0}_{1}", connectionId, tableName);
		}

		/// <summary>
		/// Gets the name of the expression result.
		/// </summary>
		/// <param name="dashboard">The dashboard.</param>
		/// <param name="ex">The expression.</param>
		/// <returns></returns>
		private static string GetExpressionResultName(DashboardContainer dashboard, DataSourceExpressionField ex)
		{
			string name = ex.Name ?? string.Empty;

			if (ex.Aggregate != null)
			{
				var requiredConnection = dashboard.Connections.Get(ex.ConnectionId);
				BufferConnectionBase bufferConnection = requiredConnection as BufferConnectionBase;
				if (requiredConnection is NonRelationalConnection nonRelationalConnection)
				{
					bufferConnection = nonRelationalConnection.Buffer;
				}

				if (bufferConnection == null)
				{
					bufferConnection = BufferUpdateManager.Instance.DefaultBuffer;
				}

				// The alias comes from the field's own connection buffer, or a non-relational
				// connection's buffer, or the global default buffer; if no buffer is found the
				// plain name is kept.
				name = bufferConnection?.GetAliasFunctionName((FunctionType)ex.Aggregate, ex.Name) ?? ex.Name;
			}

			return name;
		}

		/// <summary>
		/// Gets the name of the custom query table unique.
		/// </summary>
		/// <returns></returns>
		private string GetCustomQueryTableUniqueName()
		{
			string nameFormat = Resources.DataSource_CustomQueryTableNameFormat;

			int tableNameNumber = 0;
			bool nameAlreadyExists = false;

			do
			{
				// Numbers start at 1 and climb until a name no table uses is found.
				string tableName = string.Format(CultureInfo.CurrentCulture, nameFormat, ++tableNameNumber);

				nameAlreadyExists = Tables.Any(ta => ta.Name == tableName);
			} while (nameAlreadyExists && tableNameNumber < int.MaxValue);

			// The name is formatted again from the final counter, which equals the last tried free
			// number.
			return string.Format(CultureInfo.CurrentCulture, nameFormat, tableNameNumber); // When reach max value.
		}

		/// <summary>
		/// Gets the data source filtering or ordering fields.
		/// </summary>
		/// <param name="queryFields">The query fields.</param>
		/// <returns></returns>
		private IEnumerable<DataSourceField> GetDataSourceFilteringOrOrderingFields(IEnumerable<DataSourceField> queryFields)
		{
			// Two fields "combine" when they have different Ids but the same FullId and the same
			// first aggregate function (or both none), i.e. copies of one source column used with
			// the same aggregation.
			Func<DataSourceField, DataSourceField, bool> isSameField = (ff, qf) => ff.Id == qf.Id;
			Func<DataSourceField, DataSourceField, bool> isSameFieldReference = (ff, qf) => ff.FullId == qf.FullId;
			Func<DataSourceField, DataSourceField, bool> canCombineFilter = (dsf, qf) =>
			{
				if (!isSameField(dsf, qf) && isSameFieldReference(dsf, qf))
				{
					var func = dsf.SourceQueryField.Expression?.GetAllFunctions().FirstOrDefault(f => FunctionExtensions.IsAggregate(f.Type));
					var func2 = qf.SourceQueryField.Expression?.GetAllFunctions().FirstOrDefault(f => FunctionExtensions.IsAggregate(f.Type));

					return func == func2;
				}

				return false;
			};
			Func<DataSourceField, DataSourceField, bool> haveDifferentIdButCannotCombineFilter = (dsf, qf) => !isSameField(dsf, qf) && !canCombineFilter(dsf, qf);

			// For each plain query field, filters and sorting from a combinable filtered or
			// ordered source field are merged in: sorting only when the query field has none, and
			// filter elements appended when it already has a filter.
			foreach (var f in queryFields.Where(qf => qf.SourceQueryField?.IsExpressionField == false))
			{
				var field = GetAllSourceFields()
					.Where(fi => (fi.SourceQueryField?.HasFilter ?? false) || (fi.SourceQueryField?.IsOrdered ?? false))
					.FirstOrDefault(fi => canCombineFilter(fi, f));

				if (field != null)
				{
					if (f.SourceQueryField.IsOrdered == false)
					{
						f.SourceQueryField.Sorting = field?.SourceQueryField?.Sorting;
					}

					if (!f.SourceQueryField.HasFilter)
					{
						f.SourceQueryField.Filter = field.SourceQueryField.Filter;
					}
					else
					{
						foreach (var fil in field.SourceQueryField.Filter.Elements)
						{
							f.SourceQueryField.Filter.Add(fil.Element, fil.Operator);
						}
					}
				}
			}

			// The remaining filtered or ordered source fields are returned as hidden clones so
			// they take part in the query without showing in the result.
			return GetAllSourceFields()
				.Where(f => (f.SourceQueryField?.HasFilter ?? false) || (f.SourceQueryField?.IsOrdered ?? false))
				.Where(f => queryFields.Any(qf => haveDifferentIdButCannotCombineFilter(f, qf)))
				.Select(f =>
				{
					var clonedField = f.Clone();
					clonedField.IsVisible = false;
					return clonedField;
				})
				.ToList();
		}

		/// <summary>
		/// Builds the expression.
		/// </summary>
		/// <param name="requiredConnection">The required connection.</param>
		/// <param name="expressionName">Name of the expression.</param>
		/// <param name="displayText">The display text.</param>
		/// <returns></returns>
		public DataSourceExpressionField BuildExpression(ConnectionBase requiredConnection, string expressionName, string displayText)
		{
			List<string> formattedExp = requiredConnection?.BuildFormattedExpressionText(displayText, this);

			// When the connection is null, the type falls back to the enum's zero value;
			// formattedExp is then null and Last() would not be reached only because the
			// null-conditional skips the call.
			SimplifiedDataType projectedDataType = requiredConnection?.GetExpressionDataType(formattedExp.Last(), this) ?? 0;
			bool hasFieldName = requiredConnection?.IsExpressionContainsFieldName(formattedExp.Last(), this) ?? false;
			List<string> fieldNames = (hasFieldName) ? requiredConnection?.GetExpressionFieldName(displayText, this) : new List<string>();

			DataSourceExpressionField tempExp = new DataSourceExpressionField(Dashboard, Guid.NewGuid().ToString("N"))
			{
				Id = Guid.NewGuid().ToString("N").Remove(0, 2),
				SourceQueryField = new QueryField
				{
					Id = string.Empty,
					TableId = string.Empty,
					Type = projectedDataType,
					IsInResult = true,
					IsExpressionField = true,
					Expression = null,
					CustomExpression = new CustomExpressionField
					{
						DisplayText = displayText,
						FormattedExpression = formattedExp?.Last(),
						Expression = formattedExp?.First(),
						HasFieldName = hasFieldName
					}
				}
			};

			tempExp.Name = expressionName;
			// Aggregation is worked out from the finished custom expression, so it must be set
			// after the expression is assigned.
			tempExp.SourceQueryField.CustomExpression.IsAggregation = tempExp.SourceQueryField.CustomExpression.IsAggregateExpression();
			tempExp.SourceQueryField.CustomExpression.HasFieldName = hasFieldName;
			tempExp.SourceQueryField.CustomExpression.FieldName = fieldNames;
			return tempExp;
		}

		/// <summary>
		/// Gets the relative date range.
		/// </summary>
		/// <param name="filterInfo">The filter information.</param>
		/// <returns></returns>
		public DateRange getRelativeDateRange(RelativeDateFilterInfo filterInfo)
		{
			DateRange menudates = null;

			DateTime startDate = new DateTime();
			DateTime endDate = new DateTime();
			DateTime baseDate;

			// An anchor date, when enabled and present, replaces the current time as the base; it
			// is parsed with the invariant culture.
			if (filterInfo.UseAnchorDate && !string.IsNullOrEmpty(filterInfo.AnchorDate))
			{
				baseDate = DateTime.Parse(filterInfo.AnchorDate, CultureInfo.InvariantCulture);
			}
			else
			{
				// BaseDateTime is never assigned here, so unless it is set elsewhere the current
				// local time is used.
				baseDate = BaseDateTime == DateTime.MinValue ? DateTime.Now : BaseDateTime;
			}

			switch (filterInfo.RelativeDateFormat)
			{
				case FunctionType.YEAR:
					menudates = RelativeDateByYear(filterInfo, startDate, endDate, baseDate);
					break;

				case FunctionType.QUARTER:
					menudates = RelativeDateByQuarter(filterInfo, startDate, endDate, baseDate);
					break;

				case FunctionType.MONTH:
					menudates = RelativeDateByMonth(filterInfo, startDate, endDate, baseDate);
					break;

				case FunctionType.DAY:
					menudates = RelativeDateByDay(filterInfo, startDate, endDate, baseDate);
					break;

				case FunctionType.HOUR:
					menudates = RelativeDateByHour(filterInfo, startDate, endDate, baseDate);
					break;

				case FunctionType.WEEK:
					menudates = RelativeDateByWeek(filterInfo, startDate, endDate, baseDate);
					break;

				// Month-year, minute and second periods yield no range, so the method returns null
				// for them.
				case FunctionType.MONTHYEAR:
					break;

				case FunctionType.MINUTE:
					break;

				case FunctionType.SECOND:
					break;
			}

			return menudates;
		}

		/// <summary>
		/// Gets the name of the expression unique.
		/// </summary>
		/// <returns></returns>
		private string GetExpressionUniqueName()
		{
			var names = Expressions.Select(e => e.Name);
			int i = 1;
			// Counts up from 1 to the first expression name not in use.
			while (names.Contains(string.Format(CultureInfo.InvariantCulture, Resources.DataSource_ExpressionNameFormat, i)) || i == int.MaxValue)
			{
				i++;
			}

			return string.Format(CultureInfo.InvariantCulture, Resources.DataSource_ExpressionNameFormat, i);
		}

		/// <summary>
		/// Relatives the date by year.
		/// </summary>
		/// <param name="filterInfo">The filter information.</param>
		/// <param name="start">The start.</param>
		/// <param name="end">The end.</param>
		/// <param name="baseDate">The base date.</param>
		/// <returns></returns>
		private DateRange RelativeDateByYear(RelativeDateFilterInfo filterInfo, DateTime start, DateTime end, DateTime baseDate)
		{
			int currentYear = baseDate.Year;

			// The connection is looked up by this data source's Id; UpdateEndDate is then called
			// on it without a null check.
			var requiredConnection = this.Dashboard?.Connections?.FirstOrDefault(i => i.Id.Equals(this.Id));

			switch (filterInfo.DateInstance)
			{
				case FunctionType.CURRENT:
					start = new DateTime(currentYear, 1, 1, 0, 0, 0, 0);
					end = requiredConnection.UpdateEndDate(start.AddYears(1).Date);
					break;

				case FunctionType.PREVIOUS:
					currentYear--;
					start = new DateTime(currentYear, 1, 1, 0, 0, 0, 0);
					end = requiredConnection.UpdateEndDate(start.AddYears(1).Date);
					break;

				case FunctionType.SUCCEEDING:
					currentYear++;
					start = new DateTime(currentYear, 1, 1, 0, 0, 0);
					end = requiredConnection.UpdateEndDate(start.AddYears(1).Date);
					break;

				case FunctionType.LAST:
					// LAST with range 2 in 2024 starts 1 Jan 2022 and ends on 1 Jan 2024 before
					// UpdateEndDate adjusts it, covering the two whole years before the current
					// one.
					currentYear -= filterInfo.Range;
					start = new DateTime(currentYear, 1, 1, 0, 0, 0);
					end = requiredConnection.UpdateEndDate(start.AddYears(filterInfo.Range));
					break;

				case FunctionType.NEXT:
					// NEXT starts at the next year and spans Range whole years.
					start = new DateTime(currentYear, 1, 1, 0, 0, 0).AddYears(1);
					end = requiredConnection.UpdateEndDate(start.AddYears(filterInfo.Range));
					break;

				case FunctionType.PAST:
					start = baseDate.AddYears(-filterInfo.Range);
					end = requiredConnection.UpdateEndDate(baseDate);
					break;

				case FunctionType.UPCOMING:
					start = baseDate;
					end = requiredConnection.UpdateEndDate(baseDate.AddYears(filterInfo.Range));
					break;

				case FunctionType.TILLNOW:
					start = new DateTime(currentYear, 1, 1, 0, 0, 0, 0);
					// TILLNOW ends at the start of the day after the base date, so the whole base
					// day is included.
					end = requiredConnection.UpdateEndDate(new DateTime(currentYear, baseDate.Month, baseDate.Day).AddDays(1).Date);
					break;

				case FunctionType.CUSTOM:
					// Custom ranges use the supplied dates as they are, without UpdateEndDate.
					start = Convert.ToDateTime(filterInfo.StartDate);
					end = Convert.ToDateTime(filterInfo.EndDate);
					break;
			}

			return new DateRange()
			{
				StartDate = start.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern),
				EndDate = end.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern),
				EndDateTime = end.ToString("yyyy-MM-dd HH:mm:ss"),
				StartDateTime = start.ToString("yyyy-MM-dd HH:mm:ss")
			};
		}

		/// <summary>
		/// Relatives the date by quarter.
		/// </summary>
		/// <param name="filterInfo">The filter information.</param>
		/// <param name="start">The start.</param>
		/// <param name="end">The end.</param>
		/// <param name="baseDate">The base date.</param>
		/// <returns></returns>
		private DateRange RelativeDateByQuarter(RelativeDateFilterInfo filterInfo, DateTime start, DateTime end, DateTime baseDate)
		{
			// Quarter from month: months 1-3 give 1, 4-6 give 2; for month 5 the quarter starts in
			// month ((2-1)*3)+1 = 4.
			int currentQuarter = ((baseDate.Month - 1) / 3) + 1;

			var requiredConnection = this.Dashboard?.Connections?.FirstOrDefault(i => i.Id.Equals(this.Id));

			switch (filterInfo.DateInstance)
			{
				case FunctionType.CURRENT:
					start = new DateTime(baseDate.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0, 0);
					end = requiredConnection.UpdateEndDate(start.AddMonths(3).Date);
					break;

				case FunctionType.PREVIOUS:
					start = new DateTime(baseDate.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0, 0).AddMonths(-3);
					end = requiredConnection.UpdateEndDate(start.AddMonths(3).Date);
					break;

				case FunctionType.SUCCEEDING:
					start = new DateTime(baseDate.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0, 0).AddMonths(3);
					end = requiredConnection.UpdateEndDate(start.AddMonths(3).Date);
					break;

				case FunctionType.NEXT:
					start = new DateTime(baseDate.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0).AddMonths(3);
					end = requiredConnection.UpdateEndDate(start.AddMonths(3 * filterInfo.Range).Date);
					break;

				case FunctionType.LAST:
					start = new DateTime(baseDate.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0).AddMonths(-(3 * filterInfo.Range));
					end = requiredConnection.UpdateEndDate(start.AddMonths(3 * filterInfo.Range).Date);
					break;

				case FunctionType.PAST:
					start = baseDate.AddMonths(-(3 * filterInfo.Range));
					end = requiredConnection.UpdateEndDate(baseDate);
					break;

				case FunctionType.UPCOMING:
					start = baseDate;
					end = requiredConnection.UpdateEndDate(baseDate.AddMonths(3 * filterInfo.Range));
					break;

				case FunctionType.TILLNOW:
					start = new DateTime(baseDate.Year, ((currentQuarter - 1) * 3) + 1, 1, 0, 0, 0, 0);
					// Quarter TILLNOW ends at 23:59:59 on the base day without going through
					// UpdateEndDate.
					end = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, 23, 59, 59, 99);
					break;
			}

			return new DateRange()
			{
				StartDate = start.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern),
				EndDate = end.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern),
				EndDateTime = end.ToString("yyyy-MM-dd HH:mm:ss"),
				StartDateTime = start.ToString("yyyy-MM-dd HH:mm:ss")
			};
		}

		/// <summary>
		/// Relatives the date by month.
		/// </summary>
		/// <param name="filterInfo">The filter information.</param>
		/// <param name="start">The start.</param>
		/// <param name="end">The end.</param>
		/// <param name="baseDate">The base date.</param>
		/// <returns></returns>
		private DateRange RelativeDateByMonth(RelativeDateFilterInfo filterInfo, DateTime start, DateTime end, DateTime baseDate)
		{
			var requiredConnection = this.Dashboard?.Connections?.FirstOrDefault(i => i.Id.Equals(this.Id));

			switch (filterInfo.DateInstance)
			{
				case FunctionType.CURRENT:
					start = new DateTime(baseDate.Year, baseDate.Month, 1, 0, 0, 0, 0);
					end = requiredConnection.UpdateEndDate(start.AddMonths(1).Date);
					break;

				case FunctionType.PREVIOUS:
					start = new DateTime(baseDate.Year, baseDate.Month, 1, 0, 0, 0, 0).AddMonths(-1);
					end = requiredConnection.UpdateEndDate(start.AddMonths(1).Date);
					break;

				case FunctionType.SUCCEEDING:
					start = new DateTime(baseDate.Year, baseDate.Month, 1, 0, 0, 0, 0).AddMonths(1);
					end = requiredConnection.UpdateEndDate(start.AddMonths(1).Date);
					break;

				case FunctionType.LAST:
					start = new DateTime(baseDate.Year, baseDate.Month, 1, 0, 0, 0, 0).AddMonths(-filterInfo.Range);
					// Month LAST ends at the first day of the base month, so Range whole months
					// before the current one are covered.
					end = requiredConnection.UpdateEndDate(new DateTime(baseDate.Year, baseDate.Month, 1, 0, 0, 0, 0).Date);
					break;

				case FunctionType.NEXT:
					start = new DateTime(baseDate.Year, baseDate.Month, 1, 0, 0, 0, 0).AddMonths(1);
					end = requiredConnection.UpdateEndDate(start.AddMonths(filterInfo.Range).Date);
					break;

				case FunctionType.PAST:
					start = baseDate.AddMonths(-filterInfo.Range);
					end = requiredConnection.UpdateEndDate(baseDate);
					break;

				case FunctionType.UPCOMING:
					start = baseDate;
					end = requiredConnection.UpdateEndDate(baseDate.AddMonths(filterInfo.Range));
					break;

				case FunctionType.TILLNOW:
					start = new DateTime(baseDate.Year, baseDate.Month, 1, 0, 0, 0, 0);
					end = baseDate;
					break;
			}

			return new DateRange()
			{
				StartDate = start.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern),
				EndDate = end.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern),
				EndDateTime = end.ToString("yyyy-MM-dd HH:mm:ss"),
				StartDateTime = start.ToString("yyyy-MM-dd HH:mm:ss")
			};
		}

		/// <summary>
		/// Relatives the date by week.
		/// </summary>
		/// <param name="filterInfo">The filter information.</param>
		/// <param name="start">The start.</param>
		/// <param name="end">The end.</param>
		/// <param name="baseDate">The base date.</param>
		/// <returns></returns>
		private DateRange RelativeDateByWeek(RelativeDateFilterInfo filterInfo, DateTime start, DateTime end, DateTime baseDate)
		{
			var requiredConnection = this.Dashboard?.Connections?.FirstOrDefault(i => i.Id.Equals(this.Id));

			if (DateTimeFormatInfo.CurrentInfo != null)
			{
				// Days back to the culture's first day of the week. Example: first day Sunday (0)
				// and base Wednesday (3) give -3.
				int startOfWeek = -((((int)baseDate.DayOfWeek - (int)DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek) + 7) % 7);

				switch (filterInfo.DateInstance)
				{
					case FunctionType.CURRENT:
						{
							DateTime tempDate = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, 0, 0, 0);
							start = tempDate.AddDays(startOfWeek);
							end = requiredConnection.UpdateEndDate(start.AddDays(7));
							break;
						}

					case FunctionType.PREVIOUS:
						{
							DateTime tempDate = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, 0, 0, 0);
							tempDate = tempDate.AddDays(startOfWeek);
							start = tempDate.AddDays(-7);
							end = requiredConnection.UpdateEndDate(start.AddDays(7));
							break;
						}

					case FunctionType.SUCCEEDING:
						{
							DateTime tempDate = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, 0, 0, 0);
							tempDate = tempDate.AddDays(startOfWeek);
							start = tempDate.AddDays(7);
							end = requiredConnection.UpdateEndDate(start.AddDays(7));
							break;
						}

					case FunctionType.NEXT:
						{
							int days = filterInfo.Range * 7;
							DateTime tempDate = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, 0, 0, 0);
							tempDate = tempDate.AddDays(startOfWeek);
							start = tempDate.AddDays(7);
							end = requiredConnection.UpdateEndDate(start.AddDays(days));
							break;
						}

					case FunctionType.LAST:
						{
							int days = filterInfo.Range * 7;
							DateTime tempDate = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, 0, 0, 0);
							tempDate = tempDate.AddDays(startOfWeek);
							start = tempDate.AddDays(-days);
							end = requiredConnection.UpdateEndDate(start.AddDays(days));
							break;
						}

					case FunctionType.PAST:
						{
							int days = filterInfo.Range * 7;
							start = baseDate.AddDays(-days);
							end = requiredConnection.UpdateEndDate(baseDate);
							break;
						}

					case FunctionType.UPCOMING:
						{
							int days = filterInfo.Range * 7;
							start = baseDate;
							end = requiredConnection.UpdateEndDate(start.AddDays(days));
							break;
						}

					case FunctionType.TILLNOW:
						{
							DateTime tempDate = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, 0, 0, 0);
							start = tempDate.AddDays(startOfWeek);
							// Week TILLNOW adds the days since the week start back to the week
							// start, plus the base time of day.
							end = start.AddDays(-startOfWeek).AddHours(baseDate.Hour).AddMinutes(baseDate.Minute).AddSeconds(baseDate.Second).AddMilliseconds(baseDate.Millisecond);
							break;
						}
				}
			}

			return new DateRange()
			{
				StartDate = start.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern),
				EndDate = end.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern),
				EndDateTime = end.ToString("yyyy-MM-dd HH:mm:ss"),
				StartDateTime = start.ToString("yyyy-MM-dd HH:mm:ss")
			};
		}

		/// <summary>
		/// Relatives the date by day.
		/// </summary>
		/// <param name="filterInfo">The filter information.</param>
		/// <param name="start">The start.</param>
		/// <param name="end">The end.</param>
		/// <param name="baseDate">The base date.</param>
		/// <returns></returns>
		private DateRange RelativeDateByDay(RelativeDateFilterInfo filterInfo, DateTime start, DateTime end, DateTime baseDate)
		{
			var requiredConnection = this.Dashboard?.Connections?.FirstOrDefault(i => i.Id.Equals(this.Id));

			switch (filterInfo.DateInstance)
			{
				case FunctionType.CURRENT:
					start = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, 0, 0, 0, 0);
					end = requiredConnection.UpdateEndDate(start.AddDays(1).Date);
					break;

				case FunctionType.PREVIOUS:
					start = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, 0, 0, 0, 0).AddDays(-1);
					end = requiredConnection.UpdateEndDate(start.AddDays(1).Date);
					break;

				case FunctionType.SUCCEEDING:
					start = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, 0, 0, 0, 0).AddDays(1);
					end = requiredConnection.UpdateEndDate(start.AddDays(1).Date);
					break;

				case FunctionType.LAST:
					start = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, 0, 0, 0).AddDays(-filterInfo.Range);
					end = requiredConnection.UpdateEndDate(start.AddDays(filterInfo.Range).Date);
					break;

				case FunctionType.NEXT:
					start = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, 0, 0, 0).AddDays(1);
					end = requiredConnection.UpdateEndDate(start.AddDays(filterInfo.Range).Date);
					break;

				case FunctionType.PAST:
					start = baseDate.AddDays(-filterInfo.Range);
					end = requiredConnection.UpdateEndDate(baseDate);
					break;

				case FunctionType.UPCOMING:
					start = baseDate;
					end = requiredConnection.UpdateEndDate(baseDate.AddDays(filterInfo.Range));
					break;
			}

			return new DateRange()
			{
				StartDate = start.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern),
				EndDate = end.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern),
				EndDateTime = end.ToString("yyyy-MM-dd HH:mm:ss"),
				StartDateTime = start.ToString("yyyy-MM-dd HH:mm:ss")
			};
		}

		/// <summary>
		/// Relatives the date by hour.
		/// </summary>
		/// <param name="filterInfo">The filter information.</param>
		/// <param name="start">The start.</param>
		/// <param name="end">The end.</param>
		/// <param name="baseDate">The base date.</param>
		/// <returns></returns>
		private DateRange RelativeDateByHour(RelativeDateFilterInfo filterInfo, DateTime start, DateTime end, DateTime baseDate)
		{
			var requiredConnection = this.Dashboard?.Connections?.FirstOrDefault(i => i.Id.Equals(this.Id));

			switch (filterInfo.DateInstance)
			{
				case FunctionType.CURRENT:
					start = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, baseDate.Hour, 0, 0, 0);
					end = requiredConnection.UpdateEndDate(start.AddHours(1));
					break;

				case FunctionType.PREVIOUS:
					start = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, baseDate.Hour, 0, 0, 0).AddHours(-1);
					end = requiredConnection.UpdateEndDate(start.AddHours(1));
					break;

				case FunctionType.SUCCEEDING:
					start = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, baseDate.Hour, 0, 0, 0).AddHours(1);
					end = requiredConnection.UpdateEndDate(start.AddHours(1));
					break;

				case FunctionType.NEXT:
					// Hour NEXT starts one hour after the current hour, like the day, month and
					// year cases.
					start = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, baseDate.Hour, 0, 0).AddHours(1);
					end = requiredConnection.UpdateEndDate(start.AddHours(filterInfo.Range));
					break;

				case FunctionType.LAST:
					start = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, baseDate.Hour, 0, 0).AddHours(-filterInfo.Range);
					end = requiredConnection.UpdateEndDate(start.AddHours(filterInfo.Range));
					break;

				case FunctionType.PAST:
					start = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, baseDate.Hour, baseDate.Minute, baseDate.Second, baseDate.Millisecond).AddHours(-filterInfo.Range);
					end = requiredConnection.UpdateEndDate(baseDate);
					break;

				case FunctionType.UPCOMING:
					start = baseDate;
					end = requiredConnection.UpdateEndDate(new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, baseDate.Hour, baseDate.Minute, baseDate.Second, baseDate.Millisecond).AddHours(filterInfo.Range));
					break;

				case FunctionType.TILLNOW:
					start = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, baseDate.Hour, 0, 0, 0);
					end = baseDate;
					break;
			}

			DateRange dateRange = new DateRange();
			dateRange.StartDate = string.Join(" ", start.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern));
			dateRange.EndDate = string.Join(" ", end.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern));

			// Hour ranges carry the culture's short time pattern in the date-time strings, unlike
			// other periods, which use a fixed yyyy-MM-dd HH:mm:ss form.
			dateRange.StartDateTime = string.Join(" ", start.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern), start.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
			dateRange.EndDateTime = string.Join(" ", end.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern), end.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
			return dateRange;
		}

		/// <summary>
		/// Determines whether [should retain schema] or not.
		/// </summary>
		/// <param name="datasource">The datasource.</param>
		/// <param name="fromCodeView"></param>
		/// <returns></returns>
		private bool ShouldRetainSchema(DataSource datasource, bool fromCodeView)
		{
			// Coming from the code view, IDs are always carried over without the schema check.
			if (fromCodeView)
			{
				return true;
			}

			// The schema is kept only if every field of the old data source still exists here with
			// the same name (ignoring case) and the same desired type.
			foreach (var field in datasource.GetAllSourceFields(false))
			{
				if (!this.GetAllSourceFields(false).Any(i => i.Name.ToLower() == field.Name.ToLower() && i.DesiredType == field.DesiredType))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Retains the schema.
		/// </summary>
		/// <param name="oldDashboardObject">Old dashboard object.</param>
		/// <param name="fromCodeView">if set to <c>true</c> [from code view].</param>
		public void RetainSchema(DashboardContainer oldDashboardObject, bool fromCodeView = false)
		{
			DataSource obj = oldDashboardObject?.DataSources.Get(this.Id);
			if (obj != null && this.ShouldRetainSchema(obj, fromCodeView))
			{
				obj.GetAllSourceFields(true).ForEach(field =>
				{
					this.GetAllSourceFields(true).ForEach(tfield =>
					{
						// Each field here that matches an old field by name (ignoring case) and
						// desired type takes the old ID, so widgets bound to the old IDs still
						// resolve after a reload.
						if (tfield.Name.ToLower() == field.Name.ToLower() && tfield.DesiredType == field.DesiredType)
						{
							tfield.Id = field.Id; //Retrieve old Field ID.
						}
					});
				});
			}
		}
	}
}
