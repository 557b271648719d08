namespace Syncfusion.Dashboard.Core.Connection
{
	#region

	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Globalization;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using Syncfusion.Dashboard.Core.Connection.Schema;
	using Syncfusion.Dashboard.Core.DataSources;
	using Syncfusion.Dashboard.Core.Exceptions;
	using Syncfusion.Dashboard.Core.Properties;
	#endregion

	/// <summary>
	///     The data base connection base.
	/// </summary>
	/// <typeparam name="Tconnection">The type of the connection.</typeparam>
	/// <typeparam name="Tcommand">The type of the command.</typeparam>
	/// <typeparam name="Treader">The type of the reader.</typeparam>
	/// <typeparam name="Tparameter"> The type of the parameter </typeparam>
	public abstract class DataBaseConnectionBase<Tconnection, Tcommand, Treader, Tparameter> : BufferConnectionBase
		where Tconnection : DbConnection, new()
		where Tcommand : DbCommand
		where Treader : DbDataReader
		where Tparameter : DbParameter
	{
		#region Constants

		/// <summary>
		///     The type column.
		/// </summary>
		protected const string TypeColumn = "type";

		/// <summary>
		///     The length column.
		/// </summary>
		protected const string LengthColumn = "length";

		/// <summary>
		///     The numeric presicion column.
		/// </summary>
		protected const string NumericprecisionColumn = "numericprecision";

		/// <summary>
		///     The numeric scale column.
		/// </summary>
		protected const string NumericScaleColumn = "numericscale";

		/// <summary>
		///     The datetime precision column.
		/// </summary>
		protected const string DatetimePrecisionColumn = "datetimeprecision";

		/// <summary>
		///     The column name column.
		/// </summary>
		protected const string ColumnNameColumn = "columnname";

		/// <summary>
		///     The primary key column.
		/// </summary>
		protected const string PrimaryKeyColumn = "primarykeycolumn";

		/// <summary>
		///     The table name column.
		/// </summary>
		protected const string TableNameColumn = "tablename";

		/// <summary>
		///     The table schema column.
		/// </summary>
		protected const string TableSchemaColumn = "tableschema";

		/// <summary>
		///     The schema tables.
		/// </summary>
		protected const string SchemaTables = "Tables";

		/// <summary>
		///     The schemas.
		/// </summary>
		protected const string Schemas = "Schema";

		/// <summary>
		///     The schema views.
		/// </summary>
		protected const string SchemaViews = "Views";

		/// <summary>
		///     The schema columns.
		/// </summary>
		protected const string SchemaColumns = "Columns";

		/// <summary>
		///     The Programmability.
		/// </summary>
		protected const string SchemaProcedures = "Stored Procedures";

		/// <summary>
		///     The database name.
		/// </summary>
		protected const string DatabaseName = "databasename";

		/// <summary>
		///     The column position.
		/// </summary>
		protected const string ColumnPosition = "ORDINAL_POSITION";
		#endregion

		#region Extensibility Methods
		/// <summary>
		///     The does method expect upper case column names.
		/// </summary>
		/// <param name="column">
		/// The column.
		/// </param>
		/// <param name="isReaderSchema">
		/// The is Reader Schema.
		/// </param>
		/// <returns>
		/// The <see cref="string" />.
		/// </returns>
		protected abstract string GetSchemaColumnName(string column, bool isReaderSchema);

		/// <summary>
		///     The get schema collection given relevent parameters.
		/// </summary>
		/// <param name="categoryName">
		///     The category name.
		/// </param>
		/// <param name="schemaDetails">
		/// The schema Details.
		/// </param>
		/// <param name="connection">
		///     The connection.
		/// </param>
		/// <returns>
		///     The <see cref="IEnumerable" />.
		/// </returns>
		protected abstract DataTable GetSchemaCollection(LazySchemaCategory categoryName, SchemaDetails schemaDetails, Tconnection connection);

		/// <summary>
		///     The get schema collection given relevent parameters.
		/// </summary>
		/// <param name="categoryName">
		///     The category name.
		/// </param>
		/// <param name="schemaDetails">
		/// The schema Details.
		/// </param>
		/// <param name="connection">
		///     The connection.
		/// </param>
		/// <returns>
		///     The <see cref="IEnumerable" />.
		/// </returns>
		protected abstract DataTable GetSchemaCollection(string categoryName, SchemaDetails schemaDetails, Tconnection connection);

		/// <summary>
		///     The get restriction values for relevent parameters.
		/// </summary>
		/// <param name="databaseName">
		///     The database name.
		/// </param>
		/// <param name="schemaName">
		///     The schema Name.
		/// </param>
		/// <param name="tableName">
		///     The table Name.
		/// </param>
		/// <returns>
		///     The <see cref="string[]" />.
		/// </returns>
		protected abstract string[] GetRestrictionValues(string databaseName, string schemaName, string tableName);

		/// <summary>
		/// Gets value TotalExpression
		/// </summary>
		/// <param name="queryfield">
		/// The query field
		/// </param>
		/// <param name="tableName">
		/// The table name 
		/// </param>
		/// <returns>
		/// The <see cref="string" />.
		/// </returns>
		public abstract string GetValueforTotalExpression(string queryField, string tableName);

		/// <summary>
		/// Gets the RunningTotal expression value.
		/// </summary>
		/// <param name="columnName">
		/// The column name.
		/// </param>
		/// <param name="tableName">
		/// The table name.
		/// </param>
		/// <param name="aggregation">
		/// The aggregation.
		/// </param>
		/// <param name="StartRowNumber">
		/// The start row number of current page.
		/// </param>
		/// <returns>
		/// The <see cref="object"/>
		/// </returns>
		public abstract object GetRunningFunctionalityOnPaging(string columnName, string tableName, string aggregation, int StartRowNumber);

		/// <summary>
		///     The does type have a max length parameter.
		/// </summary>
		/// <param name="fieldType">
		///     The field type.
		/// </param>
		/// <returns>
		///     The <see cref="bool" />.
		/// </returns>
		protected abstract bool HasMaxLengthParameter(string fieldType);

		/// <summary>
		///     The does type have a scale and presicion parameters.
		/// </summary>
		/// <param name="fieldType">
		///     The field type.
		/// </param>
		/// <returns>
		///     The <see cref="bool" />.
		/// </returns>
		protected abstract bool HasScaleAndPrecisionParameters(string fieldType);

		/// <summary>
		///     The does type have a date precision parameter.
		/// </summary>
		/// <param name="fieldType">
		///     The field type.
		/// </param>
		/// <returns>
		///     The <see cref="bool" />.
		/// </returns>
		protected abstract bool HasDatePrecisionParameter(string fieldType);

		/// <summary>
		///     The does requires parameter.
		/// </summary>
		/// <param name="fieldType">
		///     The field type.
		/// </param>
		/// <returns>
		///     The
		///     <see />
		///     .
		/// </returns>
		protected abstract bool DoesRequiresParameter(string fieldType);

		/// <summary>
		///     The is type supported.
		/// </summary>
		/// <param name="type">
		///     The type.
		/// </param>
		/// <returns>
		///     The <see cref="bool" />.
		/// </returns>
		protected abstract bool IsTypeSupported(DataTypeInfo type);

		/// <summary>
		///     The get connection string.
		/// </summary>
		/// <returns>
		///     The <see cref="string" />.
		/// </returns>
		protected abstract string GetConnectionString();

		/// <summary>
		/// Gets or sets connection used for Programmability
		/// </summary>
		public abstract Tconnection ProgrammabilityConnection { get; set; }

		/// <summary>
		/// The get parameter instance.
		/// </summary>
		/// <param name="name">
		/// The parameter name.
		/// </param>
		/// <param name="value">
		/// The parameter value.
		/// </param>
		/// <returns>
		/// The <see cref="Tparameter"/>.
		/// </returns>
		protected abstract Tparameter GetParameterInstance(string name, object value);

		/// <summary>
		/// Gets a command instance for the connection that the caller is currently using and a provided string and query
		///     type.
		/// </summary>
		/// <param name="commandString">
		///     A <see cref="string"></see> to be supplied by the command.
		/// </param>
		/// <param name="commandType">
		///     A <see cref="CommandType"></see> that describes the query type.
		/// </param>
		/// <param name="connection">
		/// The connection.
		/// </param>
		/// <returns>
		///     The newly created instance of <see cref="Tcommand" />.
		/// </returns>
		protected abstract Tcommand GetCommandInstance(string commandString, CommandType commandType, Tconnection connection);

		/// <summary>
		///     Builds a query string from the query abstraction model and the underlying connection type.
		/// </summary>
		/// <returns>
		///     The <see cref="QueryStringBuilder" />.
		/// </returns>
		protected abstract QueryStringBuilder GetQueryStringBuilder();

		/// <summary>
		/// Creates a command string to remove a given idnetified table from the dataSource
		/// </summary>
		/// <param name="tableId">
		///     The Id of the table to remove
		/// </param>
		/// <returns>
		///     The <see cref="string" />.
		/// </returns>
		protected abstract string BuildRemoveTableString(string tableId);

		/// <summary>
		/// Calls the operation GetSchema on a connection.
		/// </summary>
		/// <param name="connection">
		/// The connection.
		/// </param>
		/// <param name="categoryName">
		/// The category name.
		/// </param>
		/// <param name="categoryRestrictions">
		/// The category restrictions.
		/// </param>
		/// <param name="cancellationToken">
		/// The cancellation Token.
		/// </param>
		/// <returns>
		/// A Task of type <see cref="DataTable"/>
		/// </returns>
		protected abstract Task<DataTable> CallConnectionGetSchemaAsync( Tconnection connection, string categoryName, string[] categoryRestrictions, CancellationToken cancellationToken);

		/// <summary>
		///     Builds a string to create a given ScheamaTable on a the underlying connection type.
		/// </summary>
		/// <param name="table">
		///     The table information used in the building of a query
		/// </param>
		/// <returns>
		///     The <see cref="string" />.
		/// </returns>
		protected abstract string BuildCreateTableCommand( SchemaTable table);

		/// <summary>
		/// Builds an insert string from the results of a query define in a QueryResultTable.
		/// </summary>
		/// <param name="data">
		///     The data of the query
		/// </param>
		/// <returns>
		///     The <see cref="string" />.
		/// </returns>
		protected abstract string BuildInsertCommandfromDataTable( QueryResultTable data);

		/// <summary>
		/// Builds the string which identifies a parameter at command string time.
		/// </summary>
		/// <param name="columnName">
		/// The column name.
		/// </param>
		/// <returns>
		/// The <see cref="string"/>.
		/// </returns>
		protected abstract string BuildParamName(string columnName);
		#endregion

		#region Constructors and Destructors

		/// <summary>
		///     Initializes a new instance of the <see cref="DataBaseConnectionBase{Tconnection,Tcommand,Treader,Tparameter}" /> class.
		/// </summary>
		/// <param name="dashboard">
		/// The dashboard.
		/// </param>
		/// <param name="typeUID">
		/// The type uid.
		/// </param>
		/// <param name="id">
		/// The id.
		/// </param>
		/// <param name="name">
		/// The name.
		/// </param>
		protected DataBaseConnectionBase(DashboardContainer dashboard, Guid typeUID, string id, string name)
			: base(dashboard, typeUID, id, name)
		{
		}
		#endregion

		#region Implementation of IDataConnection

		/// <summary>
		///     get string that wrapes a given field for query
		/// </summary>
		/// <param name="field">The field.</param>
		/// <returns>
		///     the field that wrapes a given field for query
		/// </returns>
		public sealed override string GetQueryFieldResultName(QueryField field)
		{
			return this.GetQueryStringBuilder().GetQueryFieldResultName(field);
		}

		/// <summary>
		/// get string that represents as SQL expression
		/// </summary>
		/// <param name="expression">The Expression.</param>
		/// <param name="expectedType">The expectedType.</param>
		/// <returns>
		///     as SQL expression
		/// </returns>
		public sealed override string GetExpressionString(ExpressionField expression, SimplifiedDataType expectedType)
		{
			// FunctionType.NOW and an empty string are fixed arguments to the builder for every
			// expression built here.
			return this.GetQueryStringBuilder().BuildExpressionFieldString(expression, expectedType, string.Empty, FunctionType.NOW);
		}

		/// <summary>
		/// get string which consists of tablename and field name
		/// </summary>
		/// <param name="f">
		/// The Query field
		/// </param>
		/// <returns>
		/// get string which consists of tablename and field name
		/// </returns>
		public override string GetFieldFullName(QueryField f)
		{
			return this.GetQueryStringBuilder().BuildFields(f);
		}

		/// <summary>
		/// Gets the alias function name.
		/// </summary>
		/// <param name="function">The function.</param>
		/// <param name="fieldName">Name of the field.</param>
		/// <returns>
		/// The alias function name.
		/// </returns>
		public override string GetAliasFunctionName(FunctionType function, string fieldName)
		{
			return this.GetQueryStringBuilder().BuildAliasFunctionName(function, fieldName);
		}

		/// <summary>
		/// Determines whether [is expression contains field name] [the specified display text].
		/// </summary>
		/// <param name="displayText">The display text.</param>
		/// <param name="dataSet">The data set.</param>
		/// <returns>
		///   <c>true</c> if [is expression contains field name] [the specified display text]; otherwise, <c>false</c>.
		/// </returns>
		public override bool IsExpressionContainsFieldName(string displayText, DataSource dataSet)
		{
			// This is a substring test against the full names and the [expression] identifiers, so
			// a name that appears inside a longer one also matches.
			return this.GetFieldFullNameList(dataSet).Any(i => displayText.Contains(i.Key));
		}

		/// <summary>
		/// Gets the relative date bounds via asynchronous operation.
		/// </summary>
		/// <param name="range">The date range.</param>
		/// <param name="period">The date period.</param>
		/// <param name="periodNumber">The period number.</param>
		/// <param name="referenceDate">The reference date.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>
		/// The relative date bounds.
		/// </returns>
		public override async Task<OperationResult<IEnumerable<DateTime>>> GetRelativeDateBoundStringAsync(
			RelativeDateRange range,
			RelativeDatePeriod period,
			int periodNumber,
			string referenceDate,
			CancellationToken cancellationToken)
		{
			var result = new OperationResult<IEnumerable<DateTime>>();

			if (cancellationToken.IsCancellationRequested)
			{
				result.WasCancelled = true;
				return result;
			}

			result.Result = new[] { DateTime.Now, DateTime.Now };

			// This blocks on the async validity check. If the connection is invalid or the query
			// returns anything other than one row with two columns, the result stays [Now, Now].
			if (this.IsConnectionValid().Result)
			{
				var query = this.GetQueryStringBuilder().BuildGetRelativeBoundsString(range, period, periodNumber, referenceDate);

				try
				{
					var queryResult = await this.GetQueryResultAsync(query, new QueryObject(), cancellationToken);

					if (queryResult.RowCount == 1)
					{
						if (queryResult.Data?.Columns.Count == 2)
						{
							// The two columns are read as the lower and upper bounds and parsed
							// with the current culture.
							result.Result = queryResult.Data.Rows[0].ItemArray().Select(_ => Convert.ToDateTime(_, CultureInfo.CurrentCulture)).ToArray();
						}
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
					result.Exception = new DashboardException(
						DashboardErrorCode.IQ_BadQuery,
						string.Format(CultureInfo.InvariantCulture, Resources.Err_FailedToRetrieveDateBoundsFormat, e.Message));
				}
			}

			return result;
		}

		/// <summary>
		/// Gets the expression identifer.
		/// </summary>
		/// <param name="fieldName">Fieldname which has to be updated in expression</param>
		/// <returns>
		/// Formatted expression identifier
		/// </returns>
		public string GetExpressionIdentifer(string fieldName)
		{
			// Expression identifiers are wrapped in square brackets, so "Sales" becomes "[Sales]";
			// the name is not escaped.
			return "[" + fieldName + "]";
		}

		/// <summary>
		/// Gets string that wrapping a dataset in current expression.
		/// </summary>
		/// <param name="displayText">Expression which has to be wrapped</param>
		/// <param name="dataSet">Dataset which has to wrap current expression</param>
		/// <returns>
		/// If Dataset is null, actual expression is returned.
		/// </returns>
		public string GetModifiedDisplayText(string displayText, DataSource dataSet)
		{
			// GetQueryField receives null when dataSet is null, and this method returns the text
			// unchanged when it gets null back.
			var queryFields = QueryFieldFactory.GetQueryField(
				dataSet?.Tables.SelectMany(table => table?.Fields).Where(field => displayText.Contains(this.GetExpressionIdentifer(field.Name)))?.ToList());

			if (queryFields == null)
			{
				return displayText;
			}

			queryFields.ToList().ForEach(
				field =>
					{
						// Matching is done on the field Name, but the replacement key is Alias or
						// Id, so only identifiers written as [Alias] or [Id] are rewritten.
						displayText = displayText.Replace(
							GetExpressionIdentifer(field.Alias ?? field.Id),
							!field.HasConversion
								? this.GetQueryStringBuilder()?.BuildFields(field)
								: this.GetQueryStringBuilder()
									?.BuildCastString(this.GetQueryStringBuilder().BuildFields(field), field.DesiredType, field.Type.Type));
					});

			return displayText;
		}

		/// <summary>
		/// Gets the field full name list.
		/// </summary>
		/// <param name="dataSet">The data set.</param>
		/// <returns>
		/// The list of field full names.
		/// </returns>
		public Dictionary<string, FieldDetails> GetFieldFullNameList(DataSource dataSet)
		{
			var fieldFullNameList = new Dictionary<string, FieldDetails>();

			// Add throws on a duplicate key, so two fields that build the same full name, or an
			// expression whose [Name] collides, fail the whole call.
			dataSet?.Tables.ForEach(
				i => QueryFieldFactory.GetQueryField(i?.Fields)
					.ToList()
					.ForEach(
						j =>
						fieldFullNameList.Add(
							this.GetQueryStringBuilder()?.BuildFields(j),
							new FieldDetails { DataType = j.Type.Type, IsExpressionColumn = false, ConnectionTypeString = j.Type.ConnectionTypeString })));
			dataSet?.Expressions.ForEach(
				i => fieldFullNameList.Add(
					GetExpressionIdentifer(i.Name),
					new FieldDetails { DataType = i.Type.Type, IsExpressionColumn = true, ConnectionTypeString = i.Type.ConnectionTypeString }));
			return fieldFullNameList;
		}

		/// <summary>
		/// Replaces the with formatted expression.
		/// </summary>
		/// <param name="expressionText">The expression text.</param>
		/// <param name="dataSet">The data set.</param>
		/// <returns>The expression text</returns>
		public string ReplaceWithFormattedExpression(string expressionText, DataSource dataSet)
		{
			if (dataSet != null)
			{
				// The Contains pre-filter checks the bare name while Replace targets [Name]; when
				// the formatted expression is null, Replace removes the identifier.
				dataSet.Expressions.Where(i => expressionText.Contains(i?.Name)).ToList()
					.ForEach(j => expressionText = expressionText.Replace(this.GetExpressionIdentifer(j.Name), j.SourceQueryField?.CustomExpression?.FormattedExpression));
			}

			return expressionText;
		}

		/// <summary>
		/// Replaces the with expression.
		/// </summary>
		/// <param name="expressionText">The expression text.</param>
		/// <param name="dataSet">The data set.</param>
		/// <returns>The expression text</returns>
		public string ReplaceWithExpression(string expressionText, DataSource dataSet)
		{
			if (dataSet != null)
			{
				// When the expression is null, Replace removes the [Name] identifier, the same as
				// in the formatted version.
				dataSet.Expressions.Where(i => expressionText.Contains(i?.Name)).ToList()
					.ForEach(j => expressionText = expressionText.Replace(this.GetExpressionIdentifer(j.Name), j.SourceQueryField?.CustomExpression?.Expression));
			}

			return expressionText;
		}

		#endregion

		#region Implemented members of PersistenceConnectionBase

		/// <summary>
		/// The does connection succeed async.
		/// </summary>
		/// <returns>
		/// The <see cref="bool"/>.
		/// </returns>
		protected internal override bool DoesConnectionSucceedAsync()
		{
			var state = false;
			// The connection is opened explicitly so that a failure to open throws to the caller
			// rather than returning false.
			using (var connection = this.GetConnectionAsync(false))
			{
				connection.Open();
				state = connection.State == ConnectionState.Open;
			}

			return state;
		}

		/// <summary>
		///     The execute non query to datatable async.
		/// </summary>
		/// <param name="query">
		///     The query.
		/// </param>
		/// <param name="connection">
		///     The connection.
		/// </param>
		/// <returns>
		///     The <see cref="DataTable" />.
		/// </returns>
		protected virtual DataTable ExecuteNonQueryToDatatableAsync(string query, Tconnection connection)
		{
			var table = new DataTable();
			using (var command = this.GetCommandInstance(query, CommandType.Text, connection))
			{
				using (var reader = command.ExecuteReader())
				{
					// Load consumes every row from the reader before it is disposed.
					table.Load(reader);
				}
			}

			return table;
		}
		#endregion

		#region Protected members of DataBaseConnectionBase
		/// <summary>
		///     The get connection async.
		/// </summary>
		/// <param name="open">
		///     The open.0
		/// </param>
		/// <returns>
		/// The connetion provided by the data provider
		/// </returns>
		protected Tconnection GetConnectionAsync(bool open = true)
		{
			// Each call creates a new connection that the caller owns and must dispose.
			var connection = new Tconnection { ConnectionString = this.GetConnectionString() };
			if (open)
			{
				connection.Open();
			}

			return connection;
		}

		/// <summary>
		/// Gets the programmability connection async.
		/// </summary>
		/// <param name="open">
		/// if true open programmabikity connection.
		/// </param>
		/// <param name="connectionExists">
		/// if true programmability connection exists.
		/// </param>
		/// <returns>
		/// The database connection for programmability.
		/// </returns>
		protected Tconnection GetProgrammabilityConnection(bool open = true, bool connectionExists = false)
		{
			// With connectionExists the stored connection is returned as it is, whether it is open
			// or not. Otherwise a new connection replaces the stored one without closing it.
			if (connectionExists)
			{
				return this.ProgrammabilityConnection;
			}

			this.ProgrammabilityConnection = new Tconnection { ConnectionString = this.GetConnectionString() };
			if (open)
			{
				this.ProgrammabilityConnection.Open();
			}

			return this.ProgrammabilityConnection;
		}

		/// <summary>
		/// The build schema category async.
		/// </summary>
		/// <param name="sc">
		/// The sc.
		/// </param>
		/// <param name="categoryName">
		/// The category name.
		/// </param>
		/// <param name="schemaDetails">
		/// The schema details.
		/// </param>
		protected virtual void BuildSchemaCategoryAsync(SchemaCategory sc, string categoryName, SchemaDetails schemaDetails = null)
		{
			if (sc == null)
			{
				throw new DashboardParameterNullException("sc");
			}

			using (var connection = this.GetConnectionAsync())
			{
				var schemaTable = this.GetSchemaCollection(categoryName, schemaDetails, connection);
				// The rows are sorted by table name so the tables are added in alphabetical order.
				schemaTable.DefaultView.Sort = this.GetSchemaColumnName(TableNameColumn, false);
				foreach (DataRow row in schemaTable.DefaultView.ToTable().Rows)
				{
					var tableName = row[this.GetSchemaColumnName(TableNameColumn, false)].ToString();
					// Some providers return no schema column for the table schema; in that case
					// the schema name from the caller's details is used, which can be null.
					var tableSchema = schemaTable.Columns.Contains(this.GetSchemaColumnName(TableSchemaColumn, false))
										  ? row[this.GetSchemaColumnName(TableSchemaColumn, false)].ToString()
										  : schemaDetails?.schemaName;

					var schemaTableObj = new SchemaTable(sc) { Id = tableName, Schema = tableSchema };
					if (schemaDetails != null)
					{
						// Fields are loaded only when schema details are given. An empty table
						// name is allowed only in extract mode.
						if (!string.IsNullOrEmpty(tableName) || schemaDetails.isExtractMode)
						{
							this.BuilSchemaFields(
								this.GetSchemaCollection(
									SchemaColumns, new SchemaDetails { schemaName = tableSchema, tableName = tableName }, connection), schemaTableObj, false);
						}
					}
				}

				// A category with no tables left is removed from the schema, so callers never see
				// an empty category.
				if (!sc.Tables.Any())
				{
					sc.Schema.Categories.Remove(sc);
				}
			}
		}

		/// <summary>
		/// The get data table async.
		/// </summary>
		/// <param name="query">
		/// The query.
		/// </param>
		/// <param name="cancellationToken">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The <see cref="QueryResult"/>.
		/// </returns>
		protected override async Task<QueryResult> GetDataTableInternalAsync(QueryObject query, CancellationToken cancellationToken)
		{
			cancellationToken.ThrowIfCancellationRequested();
			var queryString = this.GetQueryStringBuilder().BuildQuery(query);
			queryString = queryString.Replace('\u007f', '.');

			return await this.GetQueryResultAsync(queryString, query, cancellationToken);
		}

		/// <summary>
		/// Gets data from a summarised table
		/// </summary>
		/// <param name="query">a <see cref="QueryObject"/> query object</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>returns queryResult</returns>
		protected override async Task<QueryResult> GetAggregatedDataFromSummarizedTableInternalAsync(QueryObject query, CancellationToken cancellationToken)
		{
			cancellationToken.ThrowIfCancellationRequested();
			var queryString = this.GetQueryStringBuilder().BuildAggregatedQueryFromSummarizedTable(query);

			return await this.GetQueryResultAsync(queryString, query, cancellationToken);
		}
		/// <summary>
		/// The get schema table async.
		/// </summary>
		/// <param name="table">
		/// The table.
		/// </param>
		/// <param name="cancellationToken">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The <see cref="SchemaTable"/>.
		/// </returns>
		protected override async Task<SchemaTable> GetSchemaTableInternalAsync(QueryTable table, CancellationToken cancellationToken)
		{
			cancellationToken.ThrowIfCancellationRequested();

			// Stored procedure tables are looked up in the procedures schema, and every other
			// table in the default schema. The first category that holds a matching Id wins.
			var schemaTask = table is QueryProgrammabilityTable
								 ? this.GetSchemaAsync(SchemaProcedures)
								 : this.GetSchemaAsync();

			if (schemaTask.HasError)
			{
				throw schemaTask.Exception;
			}

			foreach (var category in schemaTask.Result.Categories)
			{
				var schemaTable = category.Tables.FirstOrDefault(ta => ta.Id == table.Id);
				if (schemaTable != null)
				{
					return schemaTable;
				}
			}

			// Reached when no category contains the table.
			throw new DashboardException(DashboardErrorCode.IC_UnableToRetrieveSchema, Resources.Err_UnableToRetrieveSchema);
		}

		/// <summary>
		/// The bul schema fields.
		/// </summary>
		/// <param name="c">
		/// The c.
		/// </param>
		/// <param name="t">
		/// The t.
		/// </param>
		/// <param name="isReaderSchema">
		/// The is Reader Schema.
		/// </param>
		/// <exception cref="DashboardParameterNullException">
		/// </exception>
		protected virtual void BuilSchemaFields(DataTable c, SchemaTable t, bool isReaderSchema)
		{
			if (c == null)
			{
				throw new DashboardParameterNullException("c");
			}

			if (t == null)
			{
				throw new DashboardParameterNullException("t");
			}

			foreach (DataRow r in c.Rows)
			{
				var name = r[this.GetSchemaColumnName(ColumnNameColumn, isReaderSchema)].ToString();
				var type = this.GetDataTypeInfoFromInfoSchema(r, isReaderSchema);
				// Unsupported types and duplicate column names are skipped; the first occurrence
				// of a name wins.
				if (!this.IsTypeSupported(type) || t.Fields.Any(i => i.Id.Equals(name)))
				{
					continue;
				}

				// The SchemaField constructor attaches the field to t, so the instance is not used
				// further here.
				var field = new SchemaField(t) { Id = name, Type = type };
			}

			// A table with no supported fields removes itself from its category.
			if (!t.Fields.Any())
			{
				t.Category.Tables.Remove(t);
			}
		}

		/// <summary>
		/// The get data type info from info schema.
		/// </summary>
		/// <param name="r">
		/// The r.
		/// </param>
		/// <param name="isReaderSchema">
		/// The is Reader Schema.
		/// </param>
		/// <returns>
		/// The <see cref="DataTypeInfo"/>.
		/// </returns>
		/// <exception cref="DashboardParameterNullException">
		/// </exception>
		protected virtual DataTypeInfo GetDataTypeInfoFromInfoSchema(DataRow r, bool isReaderSchema)
		{
			if (r == null)
			{
				throw new DashboardParameterNullException("r");
			}

			var rootType = r[this.GetSchemaColumnName(TypeColumn, isReaderSchema)].ToString();
			var type = this.ToSimplified(rootType);
			DataTypeInfo returnValue;

			// Only the first matching parameter kind is used, checked in this order: length, then
			// precision and scale, then date precision.
			if (this.DoesRequiresParameter(rootType))
			{
				if (this.HasMaxLengthParameter(rootType))
				{
					var length = this.ConvertMaxLength(r[this.GetSchemaColumnName(LengthColumn, isReaderSchema)].ToString());
					returnValue = new DataTypeInfo(type, this.GetTypeString(rootType, length));
				}
				else if (this.HasScaleAndPrecisionParameters(rootType))
				{
					var precision = r[this.GetSchemaColumnName(NumericprecisionColumn, isReaderSchema)].ToString();
					var scale = r[this.GetSchemaColumnName(NumericScaleColumn, isReaderSchema)].ToString();
					returnValue = new DataTypeInfo(type, this.GetTypeString(rootType, precision, scale));
				}
				else if (this.HasDatePrecisionParameter(rootType))
				{
					var datePrecision = r[this.GetSchemaColumnName(DatetimePrecisionColumn, isReaderSchema)].ToString();
					returnValue = new DataTypeInfo(type, this.GetTypeString(rootType, datePrecision));
				}
				else
				{
					returnValue = new DataTypeInfo(type, this.GetTypeString(rootType));
				}
			}
			else
			{
				returnValue = new DataTypeInfo(type, this.GetTypeString(rootType));
			}

			return returnValue;
		}

		/// <summary>
		/// get the type string
		/// </summary>
		/// <param name="rootType">
		/// Type of the database field
		/// </param>
		/// <param name="parameters">
		/// The parameters for the database field
		/// </param>
		/// <returns>
		/// Returns the database field type name
		/// </returns>
		protected virtual string GetTypeString(string rootType, params string[] parameters)
		{
			// With no parameters the bare type name is returned. Otherwise they are joined with
			// commas into the resource format, so precision 10 and scale 2 become "10,2".
			return parameters != null && parameters.Any()
					   ? string.Format(CultureInfo.CurrentCulture, Resources.DataBaseConnectionBase_TypeStringFormat, rootType, string.Join(",", parameters))
					   : rootType;
		}

		/// <summary>
		/// The remove table internal .
		/// </summary>
		/// <param name="tableId">
		/// The table id.
		/// </param>
		/// <returns>
		/// The <see cref="bool"/>.
		/// </returns>
		protected override bool RemoveTableInternalAsync(string tableId)
		{
			using (var connection = this.GetConnectionAsync())
			{
				// The table id is placed into the command text that BuildRemoveTableString builds;
				// it is not passed as a parameter.
				using (var command = this.GetCommandInstance(this.BuildRemoveTableString(tableId), CommandType.Text, connection))
				{
					command.ExecuteNonQuery();
					return true;
				}
			}
		}

		/// <summary>
		/// The create table internal async.
		/// </summary>
		/// <param name="table">
		/// The table.
		/// </param>
		/// <returns>
		/// The <see cref="bool"/>.
		/// </returns>
		protected override bool CreateTableInternalAsync(SchemaTable table)
		{
			using (var connection = this.GetConnectionAsync())
			{
				using (var command = this.GetCommandInstance(this.BuildCreateTableCommand(table), CommandType.Text, connection))
				{
					command.ExecuteNonQuery();
					return true;
				}
			}
		}

		/// <summary>
		/// The update table internal async.
		/// </summary>
		/// <param name="data">
		/// The data.
		/// </param>
		/// <param name="cancellationToken">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The <see cref="Task"/>.
		/// </returns>
		protected override async Task<bool> UpdateTableInternalAsync(QueryResultTable data, CancellationToken cancellationToken)
		{
			cancellationToken.ThrowIfCancellationRequested();

			if (data == null)
			{
				throw new DashboardParameterNullException("data");
			}

			using (var connection = this.GetConnectionAsync())
			{
				// All rows are inserted in one transaction through a single prepared insert
				// command. Any failure rolls back every row already inserted and then rethrows.
				var transaction = connection.BeginTransaction();

				var command = this.GetCommandInstance(this.BuildInsertCommandfromDataTable(data), CommandType.Text, connection);

				command.Transaction = transaction;

				try
				{
					foreach (var row in data.Rows)
					{
						// The parameters are rebuilt for every row; this relies on BuildParamName
						// producing the same names that BuildInsertCommandfromDataTable put into
						// the command text.
						command.Parameters.Clear();

						foreach (var column in data.Columns)
						{
							var name = this.BuildParamName(column.ColumnName);
							command.Parameters.Add(this.GetParameterInstance(name, row[column]));
						}

						command.ExecuteNonQuery();
					}

					transaction.Commit();
				}
				catch
				{
					transaction.Rollback();
					throw;
				}

				// An empty Rows collection still commits and returns true.
				return true;
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Gets the query result asynchronous.
		/// </summary>
		/// <param name="queryString">The query string.</param>
		/// <param name="query">The query.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>
		/// The Query result.
		/// </returns>
		/// <exception cref="DashboardException"></exception>
		private async Task<QueryResult> GetQueryResultAsync(string queryString, QueryObject query, CancellationToken cancellationToken)
		{
			cancellationToken.ThrowIfCancellationRequested();

			var returnValue = new QueryResult { Limit = query.MaximumRows, StartIndex = query.StartIndex };

			try
			{
				// Stored procedure tables run on their programmability connection. With several
				// such tables each one overwrites Data, so only the last result is kept.
				if (query.Tables.OfType<QueryProgrammabilityTable>().Any(ta => ta.Type == ProgrammabilityType.StoredProcedure))
				{
					foreach (var table in query.Tables.OfType<QueryProgrammabilityTable>().Where(ta => ta.Type == ProgrammabilityType.StoredProcedure))
					{
						using (var resultTable = this.ExecuteTempTableQueryToDataTable(queryString, table.ConnectionId))
						{
							returnValue.Data = resultTable.ToResultTable();
						}
					}
				}
				else
				{
					using (var connection = this.GetConnectionAsync())
					using (var result = this.ExecuteNonQueryToDatatableAsync(queryString, connection))
					{
						returnValue.Data = result.ToResultTable();
					}
				}

				returnValue.queryString = queryString;
				var queryFields = query.Fields.Where(f => f.IsInResult).ToArray();

				for (var i = 0; i < queryFields.Length; i++)
				{
					// The guard covers queries that return fewer columns than there are result
					// fields; the extra fields simply get no column id.
					if (i < returnValue.Data.Columns.Count)
					{
						returnValue.Data.Columns[i].FieldId = queryFields[i].UniqueColumnName ?? queryFields[i].DataSourceFieldId;
					}
				}

				// Column ids are assigned from the IsInResult fields in order, which ties result
				// column i to field i. Formatting, though, uses the aggregate fields whenever any
				// are present.
				queryFields = query.AggregateFields.Count == 0 ? queryFields : query.AggregateFields.Where(f => f.IsInResult).ToArray();
				this.PostFormatValues(returnValue.Data, queryFields);

				return returnValue;
			}
			catch (Exception e) when (!(e is OperationCanceledException || e is TaskCanceledException))
			{
				throw new DashboardException(
					DashboardErrorCode.IQ_BadQuery,
					string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, string.Format(CultureInfo.CurrentCulture, Resources.Err_ExecutingQueryFormat, queryString), e.Message));
			}
		}

		/// <summary>
		/// Executes the temporary table query to data table.
		/// </summary>
		/// <param name="queryString">The query string.</param>
		/// <param name="uniqueId">The unique identifier.</param>
		/// <returns>
		/// Data table
		/// </returns>
		private DataTable ExecuteTempTableQueryToDataTable(string queryString, string uniqueId)
		{
			var table = new DataTable();
			// The reader and the command are not disposed here, and the connection comes from the
			// programmability connection lookup with the given id, not from GetConnectionAsync.
			var reader = this.GetCommandInstance(queryString, CommandType.Text, this.GetProgrammabilityConnection(uniqueId) as Tconnection).ExecuteReader();

			table.Load(reader);

			return table;
		}

		/// <summary>
		/// Post-format values, converting database to dashboard defined date formates.
		/// </summary>
		/// <param name="table">The table.</param>
		/// <param name="fieldSet">The query field values which has to converted to dashboard defined formats.</param>
		private void PostFormatValues(QueryResultTable table, IEnumerable<QueryField> fieldSet)
		{
			var specificFormatFields = fieldSet.Where(f => FormatValueHelper.IsSpecificFormattedField(f)).ToArray();
			// Only date-output fields whose result column came back as a string are re-parsed
			// here; TIME-formatted fields are left alone, and so are columns that are already
			// typed as dates.
			var dateFormatFields = fieldSet.Where(f => (f.GetOutputType(this.Dashboard) == SimplifiedDataType.Date) && FormatValueHelper.GetDateFormatFunction(f) != FunctionType.TIME && table.GetColumnFromDataSourceFieldId(f.DataSourceFieldId)?.DataType == SimplifiedDataType.String).ToArray();

			var conversionsStatus = new Dictionary<QueryField, bool>();

			foreach (var field in dateFormatFields)
			{
				// Each date field starts out assumed convertible. The first value that fails to
				// parse turns that field off, so its column keeps the string type from then on.
				conversionsStatus[field] = true;
			}

			if (specificFormatFields.Any() || dateFormatFields.Any())
			{
				foreach (var row in table.Rows)
				{
					foreach (var df in dateFormatFields)
					{
						var index = table.GetColumnIndexFromDataSourceFieldId(df.UniqueColumnName ?? df.DataSourceFieldId);
						var value = row[index];

						// Once a field has failed, its later rows are skipped. Rows parsed before
						// the failure keep their DateTime values, so such a column can hold a mix
						// of DateTime and string values.
						if (conversionsStatus[df] && (value != null && value != DBNull.Value))
						{
							DateTime dt;
							if (DateTime.TryParse(value.ToString(), out dt))
							{
								row[index] = dt;
							}
							else
							{
								conversionsStatus[df] = false;
							}
						}
					}

					foreach (var sf in specificFormatFields)
					{
						var index = table.GetColumnIndexFromDataSourceFieldId(sf.UniqueColumnName ?? sf.DataSourceFieldId);
						// GetDateFormatFunction(sf).Value throws if no function is returned, so
						// IsSpecificFormattedField must only accept fields that have a date format
						// function.
						row[index] = FormatValueHelper.GetFormatedValue(row[index], FormatValueHelper.GetDateFormatFunction(sf).Value);
					}
				}
			}

			// A column's type is switched to Date only when every non-null value in it parsed as a
			// date.
			foreach (var field in dateFormatFields.Where(df => conversionsStatus[df]))
			{
				table.GetColumnFromDataSourceFieldId(field.UniqueColumnName ?? field.DataSourceFieldId).DataType = SimplifiedDataType.Date;
			}

			// Specifically formatted fields now hold formatted values, so their columns are marked
			// as strings. This runs after the date pass, so if a field is in both sets, String is
			// the type it ends up with.
			foreach (var field in specificFormatFields)
			{
				table.GetColumnFromDataSourceFieldId(field.UniqueColumnName ?? field.DataSourceFieldId).DataType = SimplifiedDataType.String;
			}
		}

		/// <summary>
		/// The convert max length.
		/// </summary>
		/// <param name="maxLength">
		/// The max length.
		/// </param>
		/// <returns>
		/// The <see cref="string"/>.
		/// </returns>
		private string ConvertMaxLength(string maxLength)
		{
			// "-1" and any length of int.MaxValue or more become "max"; an empty or null length
			// passes through unchanged. A non-numeric or negative length other than "-1" makes
			// uint.Parse throw. For example "50" stays "50", while "-1" and "4294967295" both give
			// "max".
			return maxLength != "-1" && (string.IsNullOrEmpty(maxLength) || uint.Parse(maxLength) < int.MaxValue) ? maxLength : "max";
		}
		#endregion
	}

	/// <summary>
	/// The field details
	/// </summary>
	public class FieldDetails
	{
		/// <summary>
		///     Gets or sets the type of the data.
		/// </summary>
		/// <value>
		///     The type of the data.
		/// </value>
		public SimplifiedDataType DataType { get; set; }

		/// <summary>
		///     Gets or sets a value indicating whether this instance is expression column.
		/// </summary>
		/// <value>
		///     <c>true</c> if this instance is expression column; otherwise, <c>false</c>.
		/// </value>
		public bool IsExpressionColumn { get; set; }

		/// <summary>
		///     Gets or sets the type of the connection string.
		/// </summary>
		/// <value>
		///     The type of the connection string.
		/// </value>
		public string ConnectionTypeString { get; set; }
	}
}
