using System.Text.RegularExpressions;

namespace Syncfusion.Dashboard.Core.Connection
{
    using Syncfusion.Dashboard.Core;
    using Syncfusion.Dashboard.Core.DataSources;
    using Syncfusion.Dashboard.Core.DataSources.Expression;
    using Syncfusion.Dashboard.Core.Exceptions;
    using Syncfusion.Dashboard.Core.Properties;
    using Syncfusion.Dashboard.Core.Variable;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// QueryStringBuilder is an abstract class which converts a query object to a simple query. It has virtual methods to convert the simple query to its specific connection type query.
    /// Need to create new driver for each connection type
    /// </summary>
    public abstract class QueryStringBuilder
    {

        private Dictionary<string, string> variableValues = new Dictionary<string, string>();
        /// <summary>
        /// Constructor to get the Dashboard
        /// </summary>
        /// <param name="dashboard">Dashboard container</param>
        protected QueryStringBuilder(DashboardContainer dashboard)
        {
            // Every field and table lookup needs the dashboard, so it is required when the builder
            // is created.
            this.Dashboard = dashboard ?? throw new ArgumentNullException("dashboard");
        }

        /// <summary>
        /// Gets the dashboard object for this builder
        /// </summary>
        protected DashboardContainer Dashboard { get; }

        /// <summary>
        /// member variable for query object
        /// </summary>
        protected virtual QueryObject Query { get; set; }


        /// <summary>
        /// Build Query from QueryObject
        /// </summary>
        /// <param name="query">Query object</param>
        /// <returns>Built query</returns>
        public string BuildQuery(QueryObject query)
        {
            PreProcess(query);

            if (query == null)
            {
                throw new DashboardException(DashboardErrorCode.IQ_QueryNull, Resources.Err_QueryNull, true);
            }

            // PostProcess runs on success and on failure alike. It undoes whatever PreProcess set
            // up before the query is returned or the error is thrown.
            var validationReturns = query.Validate(this.Dashboard);
            if (validationReturns.Result)
            {
                StringBuilder sb = new StringBuilder();
                // The limit is decided on the original query and applied after the full text is
                // built, wrapping it.
                var shouldLimitRow = HasLimitedRow(query);
                var queryString = BuildQueryString(query, this.DoesRequireToSkipOrderBy(query));

                if (shouldLimitRow)
                {
                    queryString = this.BuildLimitedQueryString(queryString, query);
                }

                sb.Append(queryString);
                this.PostProcess(query);
                return sb.ToString();
            }
            else
            {
                this.PostProcess(query);

                if (validationReturns.HasError)
                {
                    // The validation error is rethrown when there is one. Otherwise a generic
                    // bad-query error is raised.
                    throw validationReturns.Exception;
                }
                else
                {
                    throw new DashboardException(DashboardErrorCode.IQ_BadQuery, Resources.Err_InvalidQuery, true);
                }
            }
        }

        /// <summary>
        /// The method which is responsible for building a query for the relationship found across data sources
        /// </summary>
        /// <param name="dataSource">Data source</param>
        /// <returns>Query for relation between the tables </returns>
        public string GetTableRelationQuery(DataSource dataSource)
        {
            // The relation query covers every field of every table, so that all joins are present.
            var fields = dataSource.Tables.SelectMany(i => i.Fields).ToList();
            QueryObject queryObject = QueryObjectFactory.Build(dataSource, fields);
            // Query is set because the join builder reads table and schema names through it.
            this.Query = queryObject;
            return this.BuildJoinString(queryObject);
        }


        /// <summary>
        /// The method which is responsible for building query for the custom query
        /// </summary>
        /// <param name="queryString">custom query string</param>
        /// <returns>formatted custom query string</returns>
        public string BuildCustomQueryString(string queryString)
        {
            return this.GetCustomQueryString(queryString);
        }
        #region private variable

        private List<string> fieldSetIds = new List<string>();

        #endregion

        #region constants

        /// <summary>
        /// A sql field which counts the total number of rows in a non paging query.
        /// </summary>
        public const string TotalRowCountColumnName = "¤TotalRowCount";

        /// <summary>
        /// The marker for a selected null value in filter value lists. It is removed before quoting
        /// and turned into an IS NULL test.
        /// </summary>
        public const string Null = "(Null)";

        /// <summary>
        /// The marker for a selected blank value. It is replaced by an empty string before quoting.
        /// </summary>
        public const string Blanks = "(Blanks)";

        #endregion

        #region public virtual methods

        /// <summary>
        /// Gets the string representation of a <see cref="DataTypeInfo"/>.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>String representation of the type.</returns>
        public virtual string GetStringType(DataTypeInfo type)
        {
            if (type == null)
            {
                throw new DashboardParameterNullException("type");
            }

            // The connection's own type name is used when the dialect can read it back. Otherwise
            // it falls back to the simplified type.
            if (this.CanConvertFromConnectionType(type.ConnectionTypeString))
            {
                return type.ConnectionTypeString;
            }
            else
            {
                return this.GetStringType(type.Type);
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Returns any change in the query field name due to connection specific reasons
        /// Eg., Postgre which caches the result returned by functions
        /// </summary>
        /// <param name="f">query field</param>
        /// <returns>result field name</returns>
        public string GetQueryFieldResultName(QueryField f)
        {
            if (f == null)
            {
                return null;
            }

            // Build the field string on a copy, so that the alias is computed
            // without changing the incoming query field
            QueryField f1 = f.Clone();

            // The alias is computed on a clone, because building the field string assigns f.Alias.
            // Note that this still reserves the alias in fieldSetIds.
            this.BuildQueryFieldString(f1);

            // Fall back to the id when no alias has been set
            return f1.Alias ?? f1.Id;
        }


        /// <summary>
        /// Build expression string
        /// </summary>        
        /// <param name="ef">expression field</param>
        /// <param name="expectedType">permitted type</param>
        /// <param name="ConnectionTypeString">connection type string</param>
        /// <param name="parentFunctionType">parent function type</param>
        /// <returns>string value</returns>
        public string BuildExpressionFieldString(ExpressionField ef, SimplifiedDataType expectedType, string ConnectionTypeString, FunctionType parentFunctionType = FunctionType.NOW)
        {
            if (ef == null)
            {
                throw new DashboardParameterNullException("ef");
            }

            if (ef.Type != null)
            {
                switch (ef.Type)
                {
                    case ExpressionType.Value:
                        return BuildValueString(ef.Expression as ValueInfo, this.GetStringType(expectedType), parentFunctionType);

                    case ExpressionType.Field:
                        return this.GetFieldReferenceString(ef.Expression as FieldReferenceInfo);

                    case ExpressionType.Function:
                        return this.BuildFunctionString(ef.Expression as FunctionInfo, expectedType, ConnectionTypeString);
                }
            }

            return null;
        }


        /// <summary>
        /// Build value string
        /// </summary>        
        /// <param name="value">value information</param>
        /// <param name="type">type</param>
        /// <param name="contextFunction">function type</param>
        /// <param name="IsParameter">true, if the value is a stored parameter</param>
        /// <returns>string value</returns>
        public virtual string BuildValueString(IValue value, string type, FunctionType contextFunction = FunctionType.NOW, bool IsParameter = false)
        {
            bool isParameter;

            if (value == null)
            {
                throw new DashboardParameterNullException("value");
            }

            if (IsVariable(value))
            {
                string variableValue = this.GetVariableValue(value, contextFunction, type);


                // A variable with no known value is written as the dialect's NULL text.
                return variableValue ?? this.GetNULLString();
            }

            // Both a null value and a literal that matches the dialect's NULL text (ignoring case)
            // count as null.
            if (value.Value == null || string.Equals(value.Value.ToUpperInvariant(), this.GetNULLString()?.ToUpperInvariant()))
            {
                // Only stored parameters of Integer, Real, Boolean or Date type return null here.
                // Every other null becomes an empty quoted string.
                isParameter = IsValidDataTypeForNullValue(type, IsParameter);
                if (isParameter)
                    return null;
                else
                    return "''";
            }
            if (value.Value == "")
            {
                // An empty value inside CONTAINS / NOTCONTAINS becomes one space, so the pattern
                // is not empty. In other contexts an empty value falls through to normal quoting.
                if (contextFunction == FunctionType.CONTAINS || contextFunction == FunctionType.NOTCONTAINS)
                {
                    return "' '";
                }
            }

            // Single-value operators quote the whole value as one item, commas included.
            if (!FilterInfo.CanHaveMultipleValues(contextFunction))
            {
                return this.GetValueString(value.Value, type, IsParameter);
            }


            // Those function can be multiple values
            // VALUES '1,2,3' -> '1', '2','3'
            return string.Join(", ", (value.Value.Split(",".ToCharArray()).Select((v) => this.GetValueString(v, type))));
        }

        #endregion

        #region protected virtual methods
        /// <summary>
        /// Method which is responsible for deciding whether a query should be a group by
        /// Some connections require that the group by decision be taken at a global level.
        /// oData is one such example
        /// </summary>
        /// <param name="query">query object</param>
        /// <returns>true, if the query should be a group by</returns>
        protected bool HasGroupByFields(QueryObject query)
        {
            if (query != null)
            {
                // GROUP BY is needed only when both hold: some field aggregates, filters or has an
                // expression, and some field still refers to an ungrouped column.
                return query.Fields.Any(f => f.IsAggregate() || f.Filter != null || f.Expression != null || (f.CustomExpression?.IsAggregation ?? false)) && query.Fields.Any(f => f.HasUnGroupedFieldReference());
            }

            return false;
        }


        /// <summary>
        /// Method which is responsible for retrieving the group by fields of
        /// a query
        /// </summary>
        /// <param name="query">query object</param>
        /// <returns>group by fields</returns>
        protected static IEnumerable<QueryField> GetGroupByFields(QueryObject query)
        {
            // Returns an empty sequence for a null query, so callers can enumerate without a
            // check.
            return (query?.Fields.Where(f => f.HasUnGroupedFieldReference())) ?? Enumerable.Empty<QueryField>();
        }

        /// <summary>
        /// Method which is responsible for generating custom query filter values
        /// </summary>
        /// <param name="queryString">The Query String</param>
        /// <returns>Returns custom query with filed variable values</returns>
        protected virtual string GetCustomQueryString(string queryString)
        {
            string queryStringValue = queryString;
            Dictionary<string, VariableParameter> variables = new Dictionary<string, VariableParameter>();

            foreach (Match match in CustomQueryTable.VariableFindRegex.Matches(queryString))
            {
                var paramName = match.Groups["var"].Value;
                var variable = this.Dashboard.GetParameterByName(paramName);
                if (variable != null)
                {
                    variables[variable.Id] = variable;
                }
            }

            foreach (var variable in variables)
            {
                queryStringValue = CustomQueryTable.GetVariableReplaceRegex(variable.Value.Name).Replace(queryStringValue, this.GetVariableValue(new ValueInfo() { IsVariable = true, Value = variable.Key }, FunctionType.IN, null));
            }

            return queryStringValue;
        }

        /// <summary>
        /// Method which is responsible for building the group by field 
        /// string of a query field
        /// </summary>
        /// <param name="field">query field</param>
        /// <returns>group by field string</returns>
        protected virtual string BuildGroupByFieldString(QueryField field)
        {
            if (field == null)
            {
                throw new DashboardParameterNullException("field");
            }

            var firstNonFieldFn = field.Expression?.GetAllFunctions()?.FirstOrDefault();
            // The group-by suffix is the expression part. For a custom expression with a function,
            // it is that function applied to the formatted text. For a plain expression, it is the
            // expression itself. For a custom expression alone, it is its text. Otherwise there is
            // none.
            string groupByFieldSuffix = field.HasExpression ? field.IsExpressionField ? BuildFunctionString((field.Expression?.Expression as OneArgFunctionInfo).Type, field.Type.Type, field.Type.ConnectionTypeString, new string[] { field.CustomExpression.FormattedExpression }) : BuildGroupByExpressionField(field.Expression, field.OutpuType, field.Type.ConnectionTypeString) : field.IsExpressionField ? field.CustomExpression.FormattedExpression : null;


            string fieldString = null;

            // The column is grouped on its own when there is no expression, or when the field's
            // type differs from the desired type.
            if (!((field.HasExpression || field.IsExpressionField) && field?.Type?.Type == field.DesiredType))
            {
                // With a type change, the expression suffix is dropped and only the converted
                // column is grouped.
                if (field?.Type?.Type != field.DesiredType)
                {
                    groupByFieldSuffix = null;
                }

                fieldString = this.BuildFieldFullName(field, field.GetSchemaName(this.Query), field.GetTableName(this.Query));
                fieldString = this.BuildConversionString(fieldString, field);
            }

            bool fieldhasvalue = !string.IsNullOrEmpty(fieldString);
            bool suffixHasValue = !string.IsNullOrEmpty(groupByFieldSuffix);

            if (fieldhasvalue)
            {
                if (!suffixHasValue)
                {
                    return fieldString;
                }

                // Both parts are grouped. For example, "t.Date" with suffix "YEAR(t.Date)" gives
                // "t.Date, YEAR(t.Date)".
                return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", fieldString, groupByFieldSuffix);
            }
            else
            {
                return groupByFieldSuffix;
            }

        }

        /// <summary>
        /// Method which is responsible for deciding whether a query has a start number.
        /// Some connections do not require a start number for paginating the results
        /// </summary>
        /// <param name="query">query object</param>
        /// <returns>true, if query has required start number</returns>
        protected virtual bool HasRequiredStartNumber(QueryObject query)
        {
            // Fetch-first paging needs no start offset.
            return this.HasRequiredPagination(query) && !query.HasFetchFirstPagingRecords;
        }


        /// <summary>
        /// Method which is responsible for deciding whether a query requires paging
        /// </summary>
        /// <param name="query">query object</param>
        /// <returns>true, if query has required pagination</returns>
        protected bool HasRequiredPagination(QueryObject query)
        {
            // We need to do pagination only if we have asked for rows
            // AND we have some non aggregate fields in the output
            return query.MaximumRows > 0 && query.Fields.Any(f => !f.IsAggregate());
        }


        /// <summary>
        /// Method which is responsible for deciding whether a query can skip its ordering
        /// </summary>
        /// <param name="query">query object</param>
        /// <returns>true, if should be skipped</returns>
        protected abstract bool DoesRequireToSkipOrderBy(QueryObject query);

        /// <summary>
        /// Method which is responsible for building a function string based
        /// on the metadata
        /// </summary>
        /// <param name="type">function type</param>
        /// <param name="expectedType">permitted type</param>
        /// <param name="connectionTypeString">connection type string</param>
        /// <param name="args">arguments</param>
        /// <returns>built function string</returns>
        public abstract string BuildFunctionString(FunctionType type, SimplifiedDataType expectedType, string connectionTypeString, params string[] args);

        /// <summary>
        /// Gets the connection specific string of a value
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="connectionFieldType">connection field type</param>
        /// <param name="isStoredParameter">true, if the value is a stored parameter</param>
        /// <returns>value string</returns>
        protected abstract string GetValueString(string value, string connectionFieldType, bool isStoredParameter = false);

        /// <summary>
        /// Build field reference full name, with combination of schema, table and field name with formatting
        /// </summary>
        /// <param name="f">query field</param>
        /// <param name="schema">schema name</param>
        /// <param name="table">table name</param>
        /// <returns>field name</returns>
        protected abstract string BuildFieldFullName(QueryField f, string schema, string table);

        /// <summary>
        /// Build query field string corresponds to a query field
        /// </summary>        
        /// <param name="field">query field</param>
        /// <returns>string value</returns>
        protected virtual string BuildAggregatedQueryFieldString(QueryField field)
        {
            return this.BuildAliasString(
                this.BuildConversionString(
                    field.HasExpression || field.IsExpressionField
                    ? this.BuildExpressionFieldString(field.Expression, field.DesiredType, field.Type.ConnectionTypeString)
                    : this.BuildFieldFullName(field, field.GetSchemaName(this.Query), field.GetTableName(this.Query)),
                    field),
                field);
        }


        /// <summary>
        /// Build query field string, it may contain aliasing or not.
        /// Based on context.
        /// </summary>
        /// <param name="f">query field</param>
        /// <param name="isFieldSetContext">true, if context is query field</param>
        /// <returns>built query field string</returns>
        protected virtual string BuildQueryFieldString(QueryField f, bool isFieldSetContext = true)
        {
            if (f == null)
            {
                throw new DashboardParameterNullException("f");
            }

            if (!f.HasExpression && !f.IsExpressionField)
            {
                string fieldString = this.BuildFieldFullName(f, f.GetSchemaName(this.Query), f.GetTableName(this.Query));
                fieldString = this.BuildConversionString(fieldString, f);

                if (isFieldSetContext)
                {
                    fieldString = this.BuildAliasString(fieldString, f);
                }

                return fieldString;
            }

            return this.BuildExpressionString(f, isFieldSetContext);
        }


        /// <summary>
        /// Build the expression string based on context
        /// </summary>        
        /// <param name="field">query field</param>
        /// <param name="isFieldSetContext">true, if field is set context</param>
        /// <returns>expression string</returns>
        protected virtual string BuildExpressionString(QueryField field, bool isFieldSetContext = true)
        {
            string fieldString = string.Empty;
            if (field == null)
            {
                throw new DashboardParameterNullException("field");
            }

            var firstNonFieldFn = field?.Expression?.GetAllFunctions()?.FirstOrDefault();

            if (!field.IsExpressionField)
            {
                if (firstNonFieldFn != null && isFieldSetContext)
                {
                    // In the select list, an expression field is renamed after its first function.
                    // For example, the alias is derived from both the function type and the
                    // current alias or id. This changes the field itself.
                    field.Alias = this.BuildAliasFunctionName(firstNonFieldFn.Type, field.Alias ?? field.Id);
                }

                fieldString = this.BuildExpressionFieldString(field.Expression, field.DesiredType, field.Type.ConnectionTypeString);
            }
            else
            {
                // A custom expression with a one-argument function wraps its formatted text in
                // that function. Otherwise the formatted text is used as is.
                fieldString = field != null ? (field.Expression?.Expression != null && firstNonFieldFn != null) ?
                 BuildFunctionString((field.Expression?.Expression as OneArgFunctionInfo).Type, field.Type.Type, field.Type.ConnectionTypeString,
                 field.FiscalYearStart, new string[] { field.CustomExpression.FormattedExpression }) : field.CustomExpression.FormattedExpression : null;

            }

            fieldString = this.BuildConversionString(fieldString, field);

            if (isFieldSetContext)
            {
                fieldString = this.BuildAliasString(fieldString, field);
            }

            return fieldString;
        }

        /// <summary>
        /// Build function string, BuildFunctionString simply forwards the request
        /// based on the type of the input function, to a generic method which handles
        /// this information.
        /// </summary>
        /// <param name="function">function information</param>
        /// <param name="expectedType">permitted type</param>
        /// <param name="ConnectionTypeString">connection type string</param>
        /// <returns>built function string</returns>
        protected virtual string BuildFunctionString(FunctionInfo function, SimplifiedDataType expectedType, string ConnectionTypeString)
        {
            if (function == null)
            {
                throw new DashboardParameterNullException("function");
            }

            if (function is ThreeArgsFunctionInfo a3)
            {
                return this.BuildThreeArgsFunctionString(a3, expectedType, ConnectionTypeString);
            }

            if (function is TwoArgsFunctionInfo a2)
            {
                return this.BuildTwoArgsFunctionString(a2, expectedType, ConnectionTypeString);
            }

            if (function is OneArgFunctionInfo a1)
            {
                return this.BuildOneArgFunctionString(a1, expectedType, ConnectionTypeString);
            }

            // A function with no arguments is built with an empty argument list.
            return this.BuildFunctionString(function.Type, expectedType, ConnectionTypeString, new ExpressionField[0]);
        }


        /// <summary>
        /// Build function string with single argument
        /// </summary>        
        /// <param name="function">function information</param>
        /// <param name="expectedType">permitted type</param>
        /// <param name="ConnectionTypeString">connection type string</param>
        /// <returns>built function string</returns>
        protected virtual string BuildOneArgFunctionString(OneArgFunctionInfo function, SimplifiedDataType expectedType, string ConnectionTypeString)
        {
            if (function == null)
            {
                throw new DashboardParameterNullException("function");
            }

            return this.BuildFunctionString(function.Type, expectedType, ConnectionTypeString, function.Arg1);
        }


        /// <summary>
        /// Build function string with two arguments
        /// </summary>
        /// <param name="function">function information</param>
        /// <param name="expectedType">permitted type</param>
        /// <param name="ConnectionTypeString">connection type string</param>
        /// <returns>built function string</returns>
        protected virtual string BuildTwoArgsFunctionString(TwoArgsFunctionInfo function, SimplifiedDataType expectedType, string ConnectionTypeString)
        {
            if (function == null)
            {
                throw new DashboardParameterNullException("function");
            }

            return this.BuildFunctionString(function.Type, expectedType, ConnectionTypeString, function.Arg1, function.Arg2);
        }


        /// <summary>
        /// Build function string with three arguments
        /// </summary>
        /// <param name="function">function information</param>
        /// <param name="expectedType">permitted type</param>
        /// <param name="ConnectionTypeString">connection type string</param>
        /// <returns>built function string</returns>
        protected virtual string BuildThreeArgsFunctionString(ThreeArgsFunctionInfo function, SimplifiedDataType expectedType, string ConnectionTypeString)
        {
            if (function == null)
            {
                throw new DashboardParameterNullException("function");
            }

            return this.BuildFunctionString(function.Type, expectedType, ConnectionTypeString, function.Arg1, function.Arg2, function.Arg3);
        }


        /// <summary>
        /// Build function string with given set of arguments
        /// </summary>
        /// <param name="type">function type</param>
        /// <param name="expectedType">permitted type</param>
        /// <param name="ConnectionTypeString">connection type string</param>
        /// <param name="args">arguments</param>
        /// <returns>built function string</returns>
        protected string BuildFunctionString(FunctionType type, SimplifiedDataType expectedType, string ConnectionTypeString, params ExpressionField[] args)
        {

            int i = 1;
            // The index counts up once per argument (1, 2, 3…) while ToArray runs. That index
            // picks the implicit type for that position; otherwise the argument's own type is
            // used. The fiscal year start comes from the first argument when it is a field
            // reference.
            return this.BuildFunctionString(type, expectedType, ConnectionTypeString, args.Length > 0 && args[0]?.Expression is FieldReferenceInfo firstField ? firstField.FiscalYearStart : default(FiscalYearFormat), args.Select(a => this.BuildExpressionFieldString(a, FunctionExtensions.ImplicitArgumentType(type, i++) ?? a.GetExpressionType(expectedType), ConnectionTypeString, type)).ToArray());
        }


        /// <summary>
        /// Build filter string with given query field and filter information
        /// </summary>        
        /// <param name="f">query field</param>
        /// <param name="filter">filter information</param>
        /// <returns>built filter string</returns>
        protected virtual string BuildFilterString(QueryField f, FilterInfo filter)
        {
            List<string> args = new List<string>();

            if (filter == null)
            {
                throw new DashboardParameterNullException("filter");
            }            
            if (f == null)
            {
                throw new DashboardParameterNullException("f");
            }

            var function = FunctionInfo.Build(filter.Operator);
            if (function is OneArgFunctionInfo)
            {
                // The field text depends on the field kind. A custom expression without a
                // function, or of Date type, uses its formatted text. An aggregate field uses its
                // expression unless this is a date-category filter. Any other field is rebuilt as
                // a plain field reference that carries the filter's format and conversion.
                var fieldString = f.IsExpressionField && (f.Expression == null || f.Type.Type == SimplifiedDataType.Date) ?
                    f.CustomExpression.FormattedExpression : f.IsAggregate() && filter.FilterCatagory != FunctionType.DATE ?
                    this.BuildExpressionString(f, false) :
                    this.BuildExpressionFieldString(
                        new FieldReferenceInfo()
                        {
                            Id = f.DataSourceFieldId,
                            FieldId = f.Id,
                            TableId = f.TableId,
                            Format = filter.Format,
                            Conversion = filter.Conversion,
                        }.ToExpressionField(),
                        SimplifiedDataType.Boolean, f.Type.ConnectionTypeString, filter.Operator);
                    
                string queryFieldString = this.BuildQueryFieldString(f, false);
                // This applies to date filters on Date fields that use the DATE format, when the
                // field's expression is DATE, MIN or MAX. The field text is then rebuilt on a
                // clone, so the field itself is not changed.
                if (filter.Operator.IsDateFilter() && f.DesiredType == SimplifiedDataType.Date && filter.Format == FunctionType.DATE && f != null)
                {

                    if (f.Expression?.Expression != null)
                    {
                        if ((f.Expression.Expression as OneArgFunctionInfo)?.Type == FunctionType.DATE || (f.Expression.Expression as OneArgFunctionInfo).Type == FunctionType.MIN || (f.Expression.Expression as OneArgFunctionInfo).Type == FunctionType.MAX)
                        {
                            QueryField clonedField = f?.Clone();

                            // MIN/MAX with a conversion and a range operator drops the expression.
                            // The comparison is then made on the converted column, not on the
                            // aggregate.
                            if (f.HasConversion
                                && (filter.Operator == FunctionType.BETWEEN || filter.Operator == FunctionType.GREATEROREQUALS || filter.Operator == FunctionType.LESSOREQUALS)
                                && ((f.Expression.Expression as OneArgFunctionInfo).Type == FunctionType.MIN || (f.Expression.Expression as OneArgFunctionInfo).Type == FunctionType.MAX))
                            {
                                clonedField.Expression = null;
                                queryFieldString = BuildQueryFieldString(clonedField, false);
                            }
                            else
                            {
                                (clonedField.Expression.Expression as OneArgFunctionInfo).Type = FunctionType.DATETIME;
                                queryFieldString = (f.Expression.Expression as OneArgFunctionInfo).Type == FunctionType.MIN || (f.Expression.Expression as OneArgFunctionInfo).Type == FunctionType.MAX ? fieldString : this.BuildQueryFieldString(clonedField, false);
                            }
                        }
                    }
                }
                args.Add(queryFieldString);
            }

            if (filter.HasEmpty)
            {
                // "(Blanks)" entries are replaced by an empty string while the commas stay in
                // place. For example, "A,(Blanks)" becomes "A,", so the empty value is compared as
                // an empty string. This rewrites the filter's own value.
                filter.Value.Value = string.Join(",", filter.Value.Value.Split(",".ToCharArray()).Select(v => v.Replace(QueryStringBuilder.Blanks, "")));
            }

            string nullFilterValues = string.Empty;
            int nullIndex = 0;
            if (filter.HasNull)
            {
                // The count is taken before "(Null)" is removed, so it includes the null entry.
                // For example, "A,(Null)" gives 2 and leaves "A". A lone "(Null)" gives 1, and
                // then only the null test is emitted below.
                nullIndex = filter.Value.Value.Split(',').Count();
                // The "(Null)" entries are removed from the filter's own value. It is stored back,
                // not copied, so it no longer holds "(Null)" after this call.
                filter.Value.Value = string.Join(",", filter.Value.Value.Split(",".ToCharArray()).Where(v => !v.Equals(QueryStringBuilder.Null)));
                // This uses args[0], the field text added above. For NOTIN the null test is
                // negated, so it can be joined with AND further down.
                nullFilterValues = function.Type == FunctionType.NOTIN ? "NOT(" + args[0] + " IS NULL)" : args[0] + " IS NULL";
            }

            // The value is quoted using the field's output type, and the filter operator is passed
            // on. Multi-value operators then produce a comma list.
            string argsForStringValue = this.BuildValueString(filter.Value, this.GetStringType(f.OutpuType), filter.Operator);
            if (function is TwoArgsFunctionInfo)
            {
                args.Add(argsForStringValue);
            }

            if (function is ThreeArgsFunctionInfo)
            {
                // Split at the first comma only. For example, "10,20" gives "10" and "20", and
                // "a,b,c" gives "a" and "b,c". A single value "10" is used for both bounds.
                var temp = (argsForStringValue?.Split(",".ToCharArray(), 2) ?? new string[] { string.Empty });
                var arg1 = temp[0];
                var arg2 = temp.Length == 2 ? temp[1] : temp[0];
                // The value text added in slot 1 is replaced by the lower bound, and the upper
                // bound is appended as slot 2.
                args[1] = arg1;
                args.Add(arg2);
            }

            if (function.Type == FunctionType.RELATIVEDATE)
            {
                // Relative-date values are appended as at most four comma-separated parts taken
                // from the raw value. The quoted value string is not used here.
                string[] value = (filter.Value.Value?.Split(",".ToCharArray(), 4) ?? new string[] { string.Empty });
                args.AddRange(value);
            }

            string filterFieldString = this.BuildFunctionString(function.Type, SimplifiedDataType.Boolean, f.Type.ConnectionTypeString, f.FiscalYearStart, args.ToArray());
            // When real values remain beside "(Null)", the value test and the null test are
            // combined. For example, IN over "A,(Null)" becomes "<in A> OR x IS NULL", and NOTIN
            // becomes "<not in> AND NOT(x IS NULL)".
            if (nullIndex > 1 && filter.HasNull)
            {
                filterFieldString = function.Type == FunctionType.NOTIN ? filterFieldString + " AND " + nullFilterValues : filterFieldString + " OR " + nullFilterValues;
            }
            else if (nullIndex == 1 && filter.HasNull)
            {
                // When "(Null)" was the only value, the value test built above is discarded and
                // only the null test is kept.
                filterFieldString = nullFilterValues;
            }
            else if (!filter.HasNull && function.Type == FunctionType.NOTIN)
            {
                // With no "(Null)" selected, NOTIN still lets null rows through. A NOT IN test
                // alone never matches a null column value.
                filterFieldString = filterFieldString + " OR (" + args[0] + ") IS NULL";

            }

            return filterFieldString;
        }

        /// <summary>
        /// Determines whether [has limited row] [the specified query].
        /// </summary>
        /// <param name="query">query object</param>
        /// <returns>true, if query has limited row, otherwise false</returns>
        protected bool HasLimitedRow(QueryObject query)
        {
            if (query == null)
            {
                throw new DashboardParameterNullException("query");
            }

            // A limit of zero still counts as limited. Negative values and int.MaxValue mean no
            // limit. A query with no tables is never limited.
            if (query.MaximumRows >= 0 && query.MaximumRows != int.MaxValue)
            {
                return query.Tables?.Any() ?? false;
            }
            return false;
        }


        /// <summary>
        /// Build raw data aggreagte function string
        /// </summary>
        /// <param name="expression">expression</param>
        /// <param name="functionName">function name</param>
        /// <returns>raw data expression string</returns>
        protected string BuildRawDataAggregateExpression(string expression, string functionName)
        {
            TokenizeExpressionFunctions expObject = new TokenizeExpressionFunctions(expression);

            var list = expObject.FindInnerFunctions(expression, functionName);

            for (int i = 0; i < list.Count; i++)
            {
                // Each inner aggregate call is rewritten in place. Identical calls are all
                // replaced on the first pass.
                expression = expression.Replace(list[i], this.ConvertAggregateExpressionToSupportedFormat(list[i], functionName));
            }

            return expression;
        }


        /// <summary>
        /// Build group by expression field with given expression value
        /// </summary>
        /// <param name="expression">expression</param>
        /// <param name="expectedType">permitted type</param>
        /// <param name="connectionTypeString">connection type string</param>
        /// <returns>group by expression field string</returns>
        protected virtual string BuildGroupByExpressionField(ExpressionField expression, SimplifiedDataType expectedType, string connectionTypeString)
        {
            if (expression == null)
            {
                throw new DashboardParameterNullException("expression");
            }

            return this.BuildExpressionFieldString(expression, expectedType, connectionTypeString);
        }


        /// <summary>
        /// Get field reference string for a field reference info
        /// </summary>
        /// <param name="fieldInfo">field reference json string</param>
        /// <returns>field reference string</returns>
        protected string GetFieldReferenceString(FieldReferenceInfo fieldInfo)
        {
            if (fieldInfo == null)
            {
                throw new DashboardParameterNullException("fieldInfo");
            }

            QueryField f = fieldInfo.ToQueryField(this.Dashboard);

            if (f.IsExpressionField)
            {
                // Custom expression fields referred to inside an expression are inlined without an
                // alias.
                return BuildExpressionString(f, false);
            }

            string fieldString = this.BuildFieldFullName(f, f.GetSchemaName(this.Query), f.GetTableName(this.Query));
            fieldString = this.BuildConversionString(fieldString, f);
            return fieldString;
        }

        /// <summary>
        /// Gets the value of a variable
        /// </summary>
        /// <param name="value">value information</param>
        /// <param name="contextFunction">function type</param>
        /// <param name="fieldType">field type</param>
        /// <returns>variable value</returns>
        protected virtual string GetVariableValue(IValue value, FunctionType contextFunction, string fieldType = null)
        {
            if (value == null)
            {
                throw new DashboardParameterNullException("value");
            }

            string reference = value.Value.ToUpperInvariant();

            // Keys are looked up upper-cased, so variable names match without regard to case.
            if (this.variableValues.ContainsKey(reference))
            {
                return this.variableValues[reference];
            }

            // NULL IS USED HERE
            return this.GetNULLString();
        }


        /// <summary>
        /// Determines whether [is variable] [the specified value].
        /// </summary>
        /// <param name="value">value information</param>
        /// <returns>true, if value is variable, otherwise false</returns>
        protected virtual bool IsVariable(IValue value)
        {
            if (value == null)
            {
                throw new DashboardParameterNullException("value");
            }

            // The base class never treats a value as a variable. Dialects that support variables
            // override this.
            return false;
        }

        #endregion


        /// <summary>
        /// Build field reference full name of a query field, without schema and table name
        /// </summary>        
        /// <param name="f">query field information</param>
        /// <returns>field name</returns>
        public string BuildFields(QueryField f)
        {
            return this.BuildFieldFullName(f, null, null);
        }
        #region protected helpers methods


        /// <summary>
        /// Build conversion string with given query field string and conversion information
        /// </summary>
        /// <param name="fieldString">query field string</param>
        /// <param name="f">query field information</param>
        /// <returns>conversion applied query field string</returns>
        protected string BuildConversionString(string fieldString, QueryField f)
        {
            if (f == null)
            {
                throw new DashboardParameterNullException("f");
            }

            string fieldQueryString = fieldString;
            bool isTypeConversion = this.DoesTypeRequiresConversion(f.Type);

            if (f.HasConversion || isTypeConversion)
            {
                // The cast is built from the bare column name, not from the incoming text. Any
                // expression is then reapplied around the cast, so the function sees the converted
                // value.
                if (isTypeConversion || f.Type == null || f.HasConversion)
                {
                    // The explicit conversion's type wins; otherwise the declared type is used, as
                    // the expression is applied to the cast value.
                    var outputType = f.DesiredType;
                    fieldQueryString = this.BuildCastString(
                        this.BuildFieldFullName(
                            f, f.GetSchemaName(this.Query), f.GetTableName(this.Query)),
                            outputType, f.Type.Type);
                    if (f.Expression != null)
                    {
                        fieldQueryString = BuildFunctionString((f.Expression?.Expression as OneArgFunctionInfo).Type, f.Type.Type, f.Type.ConnectionTypeString, fieldQueryString);
                    }

                    // Converted non-aggregate fields with no alias are aliased by their id, so the
                    // cast column still has a stable name.
                    if (string.IsNullOrEmpty(f.Alias) && !f.IsAggregate())
                    {
                        f.Alias = f.Id;
                    }
                }
            }

            return fieldQueryString;
        }


        /// <summary>
        /// Determines whether [can be ordered] [the specified f].
        /// </summary>
        /// <param name="f">queyr field</param>
        /// <returns>true, if query field can be order, otherwise false</returns>
        protected bool CanBeOrdered(QueryField f)
        {
            bool canBeOrdered = false;
            canBeOrdered = f.IsTop;

            if (!canBeOrdered)
            {
                // A top-N field is always ordered. Any other field must be non-constant, marked
                // ordered, have a sorting, and pass the dialect's own check.
                canBeOrdered = f != null && !f.IsConstant && f.IsOrdered && f.Sorting != null && this.CanBeOrderedInternal(f);
            }

            return canBeOrdered;
        }

        /// <summary>
        /// Method which checks if query has with clause custom query
        /// </summary>
        /// <param name="query">query object</param>
        /// <returns>boolean value for condition</returns>
        protected bool HasWithClauseCustomQuery(QueryObject query)
        {
            // The custom query is upper-cased before the prefix test, so the dialect's WITH text
            // must be upper case to match.
            return query.Tables.OfType<CustomQueryTable>().Any(i => i.CustomQuery.ToUpperInvariant().StartsWith(this.GetWithClauseString()));
        }


        /// <summary>
        /// Build filter string for given query fields
        /// </summary>        
        /// <param name="Fields">query fields</param>
        /// <param name="Wcount">filter fields count</param>
        /// <param name="IsCommon">isCommon query field or not</param>
        /// <returns>built filter string</returns>
        protected string BuildWhereString(List<QueryField> Fields, ref int Wcount, bool IsCommon)
        {
            int count = Wcount;
            StringBuilder whereFilter = new StringBuilder();
            Fields.ForEach(f =>
            {
            // Common fields skip top-N and condition fields. Those are written by BuildTopNString
            // instead.
            if ((!IsCommon && f.HasFilter) || (IsCommon && f.HasFilter && !f.IsTop && !f.IsCondition))
                {
                    if (f.Filter != null)
                    {
                        // Only selected ALLOW elements go to WHERE. MEASURE and CONDITION elements
                        // are left for HAVING.
                        foreach (var filter in f.Filter.Elements.Where(i => (i.Element.FilterType == FunctionType.ALLOW && i.Element.IsSelected)))
                        {
                            // Only the first element in the clause has no and/or keyword. Each
                            // later one is prefixed with its own operator.
                            if (count > 0)
                            {
                                whereFilter.AppendFormat(CultureInfo.InvariantCulture, " {0} ({1})", this.GetAndOrString(filter.Operator), this.BuildFilterString(f));
                            }
                            else
                            {
                                whereFilter.AppendFormat(CultureInfo.InvariantCulture, " ({0})", this.BuildFilterString(f));
                            }
                            count++;
                        }
                    }
                    else
                    {
                        if (count > 0)
                        {
                            // A field with HasFilter but no filter object is always joined with
                            // AND.
                            whereFilter.AppendFormat(CultureInfo.InvariantCulture, " {0} ({1})", FunctionType.AND, this.BuildFilterString(f));
                        }
                        else
                        {
                            whereFilter.AppendFormat(CultureInfo.InvariantCulture, " {0}", this.BuildFilterString(f));
                        }

                        count++;
                    }
                }
            });

            // The outer parentheses are added only when this call starts the clause (the incoming
            // count is zero). The later call for query.Fields then joins to the open group instead
            // of opening another.
            if (whereFilter.Length > 0 && Wcount == 0)
            {
                whereFilter.Insert(0, "(");
                whereFilter.Append(")");
            }

            // The running count is handed back. The caller relies on it to know whether a WHERE
            // clause is needed and whether the next element needs an and/or prefix.
            Wcount = count;

            return whereFilter.ToString();
        }
        /// <summary>
        /// Builds the having string.
        /// </summary>
        /// <param name="Fields">The fields.</param>
        /// <param name="HCount">Having Filter Count</param>
        /// <param name="IsCommon">isCommon query field or not</param>
        /// <returns>built having string</returns>
        protected string BuildHavingString(List<QueryField> Fields, ref int HCount, bool IsCommon)
        {
            int count = HCount;
            StringBuilder havingFilters = new StringBuilder();
            Fields.ForEach(f =>
            {
                if (f.Filter != null)
                {
                    if ((!IsCommon && f.HasFilter) || (IsCommon && f.HasFilter && !f.IsTop && !f.IsCondition))
                    {
                        // MEASURE and CONDITION elements are aggregate tests, so they go to HAVING
                        // rather than WHERE.
                        foreach (var filter in f.Filter?.Elements.Where(i => (i.Element.FilterType == FunctionType.MEASURE) || i.Element.FilterType == FunctionType.CONDITION))
                        {
                            // For non-common fields, a CONDITION element filters on the column it
                            // refers to, not on the field that holds it.
                            var queryField = IsCommon ? f : filter.Element.FilterType == FunctionType.CONDITION ?
                                filter.Element.ColumnInfo?.SourceQueryField : f;
                            if (count > 0)
                            {
                                havingFilters.AppendFormat(CultureInfo.InvariantCulture, " {0} ({1})",
                                    this.GetAndOrString(filter.Operator), this.BuildFilterString(queryField));
                            }
                            else
                            {
                                havingFilters.AppendFormat(CultureInfo.InvariantCulture, " ({0})",
                                    this.BuildFilterString(queryField));
                            }
                            count++;
                        }
                    }
                }
            });

            // As with WHERE, only the call that starts the clause adds the outer parentheses.
            if (havingFilters.Length > 0 && HCount == 0)
            {
                havingFilters.Insert(0, "(");
                havingFilters.Append(")");
            }

            HCount = count;

            return havingFilters.ToString();
        }


        #endregion

        /// <summary>
        /// Convert aggregate expression value to connection specific query support
        /// </summary>
        /// <param name="expression">expression to be converted</param>
        /// <param name="functionName">function name to be convert</param>
        /// <returns>converted expression in connection specific query supported format</returns>
        protected abstract string ConvertAggregateExpressionToSupportedFormat(string expression, string functionName);

        /// <summary>
        /// The method which is responsible for building with group by clause for performing aggregate expression when connection data having inventory fields
        /// </summary>        
        /// <param name="expression">aggregate expression</param>
        /// <returns>aggregate field expression having with clause</returns>
        protected abstract string BuildRawDataExpressionForAggregateFunction(string expression);

        /// <summary>
        /// Build group by field string
        /// </summary>
        /// <param name="groupByFieldString">group by field string</param>
        /// <returns>built group by field string</returns>
        private static string BuildGroupByFieldSet(IEnumerable<string> groupByFieldString)
        {
            // Duplicate group-by parts are dropped by their trimmed text, and each survivor is
            // written trimmed in order of first appearance. For example, "a", " a" and "b" give
            // "a, b". Without this, a column reached through two query fields would be grouped
            // twice.
            return string.Join(", ", (groupByFieldString.GroupBy(s => s.Trim()).Select(g => g.Key)));
        }
        #region private methods

        /// <summary>
        /// Build query string with given query object
        /// </summary>        
        /// <param name="query">query object</param>
        /// <param name="skipOrderByClause">skip order by clause</param>
        /// <returns>built query string</returns>
        private string BuildQueryString(QueryObject query, bool skipOrderByClause)
        {
            this.Query = query;
            var hasWithClauseCustomQuery = this.HasWithClauseCustomQuery(query);
            string withClauseQuery = string.Empty;
            StringBuilder queryStringBuilder = new StringBuilder();

            // Reserved aliases are cleared once per query. Otherwise names from an earlier query
            // built by this same instance would force needless suffixes here.
            this.fieldSetIds.Clear();
            // Union keeps each field only once, even when it is both a result field and a main
            // filter field. The list is used only to decide whether the top-N / condition part is
            // needed.
            var filteredFields = query.Fields.Union(query.MainFilterFields).ToList();


            queryStringBuilder.Append(this.GetSelectString());
            queryStringBuilder.Append(this.AddInstructionsAfterSelectBeforeFieldSet(query));
            // Only result fields enter the select list. Each one goes through the aliasing path,
            // so this step also fills fieldSetIds before any later clause builds aliases.
            queryStringBuilder.AppendFormat(CultureInfo.InvariantCulture, "\n\t\t{0}", string.Join(",\n\t\t", query.Fields.Where(f => f.IsInResult).Select(f => this.BuildQueryFieldString(f))));

            if (query.Tables?.Any() ?? false)
            {
                queryStringBuilder.AppendFormat(CultureInfo.InvariantCulture, "\n{0}", this.GetFromString());
                foreach (CustomQueryTable queryTable in query.Tables.OfType<CustomQueryTable>())
                {
                    if (hasWithClauseCustomQuery)
                    {
                        // Custom query tables are inlined as aliased subqueries. When any of them
                        // starts with the WITH keyword, its WITH part is split off so the subquery
                        // is valid.
                        queryStringBuilder.AppendFormat(CultureInfo.InvariantCulture, "({0}){1}", this.BuildWithClauseQuery(queryTable, out withClauseQuery), this.BuildTableName(queryTable));
                    }
                    else
                    {
                        queryStringBuilder.AppendFormat(CultureInfo.InvariantCulture, "({0}){1}", queryTable.CustomQuery, this.BuildTableName(queryTable));
                    }
                }
                var queryTables = query.Tables;
                // Joins are written only when there is more than one table and at least one
                // relation. A single custom table is already written above, so it is not named
                // again here.
                if (queryTables.Count() > 1 && query.TableRelations.Count > 0)
                {
                    queryStringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0}\t{1}", System.Environment.NewLine, this.BuildJoinString(query));
                }
                else if (queryTables.Count() == 1 && !(queryTables.First() is CustomQueryTable))
                {
                    queryStringBuilder.AppendFormat(CultureInfo.InvariantCulture, " {0}", string.Join(", ", this.BuildTableName(queryTables.First())));
                }

                // The top-N / condition part is needed when any main or result field is top-N or a
                // condition.
                if (filteredFields.Any(t => t.IsTop || t.IsCondition))
                {
                    queryStringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0}\t{1}", System.Environment.NewLine, this.BuildTopNString(query));
                }

                var hasGroupByFields = this.HasGroupByFields(query);

                int count = 0;
                var whereFilterColumnString = new StringBuilder();

                // Main filter fields are written first, then query fields. Both share one running
                // count, so they are joined into a single WHERE.
                if ((query.MainFilterFields != null) && query.MainFilterFields.Count > 0)
                {
                    whereFilterColumnString.Append(this.BuildWhereString(query.MainFilterFields, ref count, true));
                }
                if ((query.Fields != null) && query.Fields.Count > 0)
                {
                    whereFilterColumnString.Append(this.BuildWhereString(query.Fields, ref count, true));
                }

                // WHERE is written only when at least one filter element was produced.
                if (count > 0)
                {
                    queryStringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0}{1} {2}", System.Environment.NewLine, this.GetWhereString(), whereFilterColumnString.ToString());
                }
                if (hasGroupByFields)
                {
                    // Custom expressions without any field name are left out of GROUP BY. Grouping
                    // on a constant expression adds nothing.
                    var groupFieldString = BuildGroupByFieldSet(GetGroupByFields(query).ToList().Where(field => field.CustomExpression == null || field.CustomExpression.HasFieldName).Select(f => this.BuildGroupByFieldString(f)));

                    if (!string.IsNullOrEmpty(groupFieldString))
                    {
                        queryStringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0}{1} {2}", System.Environment.NewLine, this.GetGroubByString(), groupFieldString);
                    }
                    else
                    {
                        string groupByExpressionFieldBuilder = GetGroupByStringForExpressionNotContainsField();

                        queryStringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0}{1} {2}", System.Environment.NewLine, this.GetGroubByString(),
                            string.IsNullOrEmpty(groupByExpressionFieldBuilder) ? BuildGroupByFieldSet(GetGroupByFields(query).ToList().Select(f => this.BuildGroupByFieldString(f))) : groupByExpressionFieldBuilder);
                    }
                }
                int havingCount = 0;
                var havingFilterColumnString = new StringBuilder();

                if ((query.MainFilterFields != null) && query.MainFilterFields.Count > 0)
                {
                    havingFilterColumnString.Append(this.BuildHavingString(query.MainFilterFields, ref havingCount, true));
                }
                if ((query.Fields != null) && query.Fields.Count > 0)
                {
                    havingFilterColumnString.Append(this.BuildHavingString(query.Fields, ref havingCount, true));
                }
                if (havingCount > 0)
                {
                    queryStringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0}{1} {2}", System.Environment.NewLine, this.GetHavingString(), havingFilterColumnString.ToString());
                }

                // ORDER BY is written only when the dialect allows it and some field can be
                // ordered. It also requires alphabetic or field sort orders; other orders never
                // produce an ORDER BY here.
                if (!skipOrderByClause && query.Fields.Any(f => this.CanBeOrdered(f)))
                {
                    if (query.Fields.Any(i => i.Sorting is AlphabeticOrder) || query.Fields.Any(i => i.Sorting is FieldSortOrder))
                    {
                        if (query.Fields.Any(i => i.Sorting is FieldSortOrder))
                        {
                            // Field sort orders hand the whole builder to the dialect and return
                            // its text right away. The end-of-query instructions and the WITH
                            // prefix below are not added on this path.
                            return this.GetFieldSortingString(query, queryStringBuilder);
                        }

                        queryStringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0}{1} {2}", System.Environment.NewLine, this.GetOrderByString(), string.Join(", ", this.GetOrderedFields(query).Select(f => this.BuildOrderString(f))));
                    }
                }
            }

            queryStringBuilder.Append(this.AddInstructionsAtTheEndOfTheQuery(query));

            // A WITH clause taken from a custom query must come before SELECT, so it is placed in
            // front of the built text. withClauseQuery holds the value from the last custom table
            // written.
            return hasWithClauseCustomQuery ? string.Format("{0} {1}", withClauseQuery, queryStringBuilder.ToString()) : queryStringBuilder.ToString();
        }


        /// <summary>
        /// Method which is responsible for removing fields that we don't want to order by from ordered fields
        /// </summary>
        /// <param name="query">query object</param>
        /// <returns>ordered fields in collection</returns>
        private IEnumerable<QueryField> GetOrderedFields(QueryObject query)
        {
            var orderedFieldsArray = query.Fields.Where(f => this.CanBeOrdered(f)).ToArray();
            List<QueryField> orderedFields = new List<QueryField>();
            List<string> orderedFieldStrings = new List<string>();
            foreach (var field in orderedFieldsArray)
            {
                // Fields that produce the same order text are ordered only once. Fields in
                // data-source order are left out, because they follow the source's own order.
                string orderFieldString = field.HasExpression ? BuildExpressionString(field, false) : BuildQueryFieldString(field, false);

                if (!orderedFieldStrings.Contains(orderFieldString))
                {
                    if ((field?.Sorting as DataSourceOrder) == null)
                    {
                        orderedFieldStrings.Add(orderFieldString);
                        orderedFields.Add(field);
                    }
                }
            }

            return orderedFields;
        }


        /// <summary>
        /// Build alias string with given query field string and query field
        /// </summary>        
        /// <param name="fieldString">query field string</param>
        /// <param name="f">query field</param>
        /// <returns>built alias query string</returns>
        private string BuildAliasString(string fieldString, QueryField f)
        {
            // The alias comes from the unique column name first, then the data source field id,
            // and only then the current alias.
            var actualAlias = f.UniqueColumnName ?? f.DataSourceFieldId ?? f.Alias;
            /* To set the distinct alias name for repeated fields */
            string uniqueAlias = actualAlias;
            int count = 0;

            /* To set the alias name without conflicts for inventory fields*/
            while (this.fieldSetIds.Contains(uniqueAlias))
            {
                // A repeated alias gets a counter suffix until it is free in this select list. For
                // example, three fields aliased "Sales" become "Sales", "Sales_1" and "Sales_2".
                // The counter always starts again from the bare alias, not from the last suffixed
                // name.
                uniqueAlias = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", actualAlias, ++count);
            }

            // The chosen alias is written back to the field and reserved. Later clauses that read
            // f.Alias then see the suffixed name, not the requested one.
            f.Alias = uniqueAlias;
            this.fieldSetIds.Add(uniqueAlias);

            return this.BuildAliasStringIntenal(fieldString, f);
        }

        private bool IsValidDataTypeForNullValue(string type, bool IsParameter)
        {
            if (!IsParameter)
                return false;
            // These type names are matched exactly and are case-sensitive.
            if (type == "Integer" || type == "Real" || type == "Boolean" || type == "Date")
            {
                return true;
            }
            return false;
        }
        #endregion

        #region abstract methods

        /// <summary>
        /// Gets string represenation for a simple data type
        /// </summary>
        /// <param name="type">The type</param>
        /// <returns>The string representation</returns>
        public abstract string GetStringType(SimplifiedDataType type);

        /// <summary>
        /// Build function name with alias
        /// </summary>
        /// <param name="functionType">function type</param>
        /// <param name="fieldId">field id</param>
        /// <returns>function with alias string</returns>
        public abstract string BuildAliasFunctionName(FunctionType functionType, string fieldId);

        /// <summary>
        /// Build bounds string with given bound information
        /// </summary>        
        /// <param name="range">relative date range</param>
        /// <param name="period">relative date period</param>
        /// <param name="periodNumber">period number</param>
        /// <param name="referenceDate">reference string</param>
        /// <returns>built bounds string</returns>
        public abstract string BuildGetRelativeBoundsString(RelativeDateRange range, RelativeDatePeriod period, int periodNumber, string referenceDate);

        /// <summary>
        /// Gets Null value string
        /// </summary>                
        /// <returns>Null string</returns>
        protected abstract string GetNULLString();

        /// <summary>
        /// Build order string
        /// </summary>
        /// <param name="f">query field</param>
        /// <returns>built order string</returns>
        protected abstract string BuildOrderString(QueryField f);


        /// <summary>
        /// Determines whether [can convert from connection type] [the specified type].
        /// </summary>
        /// <param name="connectionType">connection type</param>
        /// <returns>true, if can convert from type</returns>
        protected abstract bool CanConvertFromConnectionType(string connectionType);

        /// <summary>
        /// Build programmability out clause with given table information
        /// </summary>        
        /// <param name="t">query table</param>
        /// <returns>programmatic query string with that table</returns>
        public abstract string BuildProgrammabilityTableDeclaration(QueryProgrammabilityTable t);

        /// <summary>
        /// Post process of given query with the given connection type
        /// </summary>        
        /// <param name="query">query object</param>
        protected abstract void PostProcess(QueryObject query);

        /// <summary>
        /// Add query instructions at the end of the query
        /// </summary>        
        /// <param name="query">query object</param>
        /// <returns>instruction string</returns>
        protected abstract string AddInstructionsAtTheEndOfTheQuery(QueryObject query);

        /// <summary>
        /// Build table name with given table name information
        /// </summary>        
        /// <param name="t">query table</param>
        /// <returns>table name</returns>
        protected abstract string BuildTableName(QueryTable t);

        /// <summary>
        /// Build function string with given function type, expected type, arguments and connection string
        /// doesn't work if the function type is a window function
        /// </summary>
        /// <param name="type">function type</param>
        /// <param name="expectedType">expected expression type</param>
        /// <param name="connectionTypeString">connection type string</param>
        /// <param name="fiscalYearFormat">fiscal year format</param>
        /// <param name="args">function arguments</param>
        /// <returns>built function string</returns>
        public abstract string BuildFunctionString(FunctionType type, SimplifiedDataType expectedType, string connectionTypeString, FiscalYearFormat fiscalYearFormat, params string[] args);

        /// <summary>
        /// Adds the instructions after select and field set.
        /// </summary>        
        /// <param name="query">query object</param>
        /// <param name="isSubQueryInstructionForFieldSorting">a boolean value</param>
        /// <returns>built string</returns>
        protected abstract string AddInstructionsAfterSelectAndFieldSet(QueryObject query, bool isSubQueryInstructionForFieldSorting);
        /// <summary>
        /// Dialect text for counting all rows.
        /// </summary>
        protected abstract string GetCountAllString();

        /// <summary>
        /// Adds the instructions after select before field set.
        /// </summary>        
        /// <param name="query">query object</param>
        /// <param name="isSubQueryInstructionForFieldSorting">a boolean value</param>
        /// <returns>built string</returns>
        protected abstract string AddInstructionsAfterSelectBeforeFieldSet(QueryObject query, bool isSubQueryInstructionForFieldSorting);

        /// <summary>
        /// Build cast string with given values
        /// </summary>        
        /// <param name="fieldString">query field string</param>
        /// <param name="desiredType">desired type</param>
        /// <param name="actualType">actual type</param>
        /// <returns>cast string</returns>
        public abstract string BuildCastString(string fieldString, SimplifiedDataType desiredType, SimplifiedDataType actualType);

        /// <summary>
        /// Method which determines if a data type requires a cast
        /// </summary>
        /// <param name="type">data type info</param>
        /// <returns>a boolean value</returns>
        protected abstract bool DoesTypeRequiresConversion(DataTypeInfo type);

        /// <summary>
        /// Build alias string with query field string and query field.
        /// Internal : Either impose alias clause or have an internal name
        /// </summary>        
        /// <param name="fieldString">query field string</param>
        /// <param name="f">query field</param>
        /// <returns>built alias query string</returns>
        protected abstract string BuildAliasStringIntenal(string fieldString, QueryField f);


        /// <summary>
        /// Adds the instructions after select before field set.
        /// </summary>       
        /// <param name="query">query object</param>
        /// <returns>built string</returns>
        protected abstract string AddInstructionsAfterSelectBeforeFieldSet(QueryObject query);


        /// <summary>
        /// Method which builds with clause query
        /// </summary>        
        /// <param name="t">CustomQueryTable</param>
        /// <param name="withClauseQuery"> returns with clause query</param>
        /// <returns>returns custom query value</returns>
        protected abstract string BuildWithClauseQuery(CustomQueryTable t, out string withClauseQuery);

        /// <summary>
        /// Pre process of given query with the given connection type
        /// </summary>        
        /// <param name="query">query object</param>
        protected abstract void PreProcess(QueryObject query);
        /// <summary>
        /// Build join query to join two or more tables
        /// </summary>        
        /// <param name="query">query object</param>
        /// <returns>join string</returns>
        protected abstract string BuildJoinString(QueryObject query);

        /// <summary>
        /// BuildTopNString of given query
        /// </summary>        
        /// <param name="query">query object</param>
        /// <returns>top N string</returns>
        protected abstract string BuildTopNString(QueryObject query);

        /// <summary>
        /// With clause string
        /// </summary>                
        /// <returns>with string</returns>
        protected abstract string GetWithClauseString();

        /// <summary>
        /// Select string
        /// </summary>                
        /// <returns>select string</returns>
        protected abstract string GetSelectString();

        /// <summary>
        /// Where string
        /// </summary>                
        /// <returns>where string</returns>
        protected abstract string GetWhereString();

        /// <summary>
        /// Having string
        /// </summary>                
        /// <returns>having string</returns>
        protected abstract string GetHavingString();

        /// <summary>
        /// and/or string
        /// </summary>        
        /// <param name="op">and or operator</param>
        /// <returns>and/or string</returns>
        protected abstract string GetAndOrString(AndOrOperator op);

        /// <summary>
        /// Get group by string fo Expression fields.
        /// </summary>
        /// <returns>group by string having expression fields.</returns>
        protected abstract string GetGroupByStringForExpressionNotContainsField();

        /// <summary>
        /// From string
        /// </summary>                
        /// <returns>from string</returns>
        protected abstract string GetFromString();

        /// <summary>
        /// GroupBy string
        /// </summary>                
        /// <returns>groupby string</returns>
        protected abstract string GetGroubByString();
        /// <summary>
        /// Builds the aggregate query over an already summarized table.
        /// </summary>
        public abstract string BuildAggregatedQueryFromSummarizedTable(QueryObject query);
        /// <summary>
        /// Order by string
        /// </summary>                
        /// <returns>order by string</returns>
        protected abstract string GetOrderByString();

        /// <summary>
        /// Build filter string with given query field and filter information
        /// </summary>        
        /// <param name="f">query field</param>        
        /// <returns>built filter string</returns>
        protected abstract string BuildFilterString(QueryField f);
        /// <summary>
        /// Build query string based on the field sort order.
        /// </summary>
        /// <param name="query">query</param>
        /// <param name="sb">query string builder.</param>
        protected abstract string GetFieldSortingString(QueryObject query, System.Text.StringBuilder sb);
        /// <summary>
        /// Build limited query string.
        /// </summary>        
        /// <param name="queryString">query string</param>
        /// <param name="query">query object</param>
        /// <returns>built string</returns>
        protected abstract string BuildLimitedQueryString(string queryString, QueryObject query);

        /// <summary>
        /// Determines whether [can be ordered internal] [the specified f].
        /// </summary>        
        /// <param name="f">query field</param>
        /// <returns>true, if can be ordered</returns>
        protected abstract bool CanBeOrderedInternal(QueryField f);
        
        #endregion
    }
}
