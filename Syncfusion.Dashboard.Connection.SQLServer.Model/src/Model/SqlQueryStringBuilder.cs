namespace Syncfusion.Dashboard.Connection.SQLServer.Model
{
    using Syncfusion.Dashboard.Core;
    using Syncfusion.Dashboard.Core.Connection;
    using Syncfusion.Dashboard.Core.Exceptions;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    
    /// <summary>
    /// Query builder class for SQL data source.
    /// </summary>
    public sealed class SqlQueryStringBuilder : QueryStringBuilder
    {
        /// <summary>
        /// A plain number or a 0x binary literal, which a numeric, boolean or binary value is written as.
        /// </summary>
        private static readonly Regex NumberOrBinaryLiteral = new Regex(@"^\s*([-+]?(\d+(\.\d*)?|\.\d+)([eE][-+]?\d+)?|0[xX][0-9A-Fa-f]*)\s*$");

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlQueryStringBuilder"/> class with parent dashboard container as parameter.
        /// </summary>
        /// <param name="dashboard">Parent dashboard container.</param>
        public SqlQueryStringBuilder(DashboardContainer dashboard)
            : base(dashboard)
        {
        }

        /// <summary>
        /// The method is used to wrap each non-empty name part in square brackets and join them with dots.
        /// </summary>
        /// <param name="fieldName">Field name or field identifier.</param>
        /// <param name="schemaName">Schema name or schema identifier. It is an optional one.</param>
        /// <param name="tableName">Table name or table identifier. It is an optional one.</param>
        /// <returns>Returns square bracketed name string.</returns>
        public static string GetBracketName(string fieldName, string schemaName = null, string tableName = null)
        {
            string nameConcate = ".";
            var concatenatedTables = new List<string> { schemaName, tableName, fieldName };
            IEnumerable<string> filteredTables = concatenatedTables.Where(i => !string.IsNullOrWhiteSpace(i));
            return string.Join(nameConcate, filteredTables.Select(j => string.Format(CultureInfo.InvariantCulture, "[" + j + "]")).ToList());
        }

        /// <summary>
        /// The method is used to convert <see cref="SimplifiedDataType"/> into its corresponding SQL data type.
        /// </summary>
        /// <param name="type"><see cref="SimplifiedDataType"/> for which output is to be converted.</param>
        /// <returns>Returns the string version of SQL data type is returned.</returns>
        public override string GetStringType(SimplifiedDataType type)
        {
            switch (type)
            {
                case SimplifiedDataType.Byte:
                    return string.Format(CultureInfo.InvariantCulture, "{0}({1})", Properties.Resources.SqlByte, Properties.Resources.SqlMax);
                case SimplifiedDataType.Boolean:
                    return Properties.Resources.SqlBit;
                case SimplifiedDataType.Date:
                    return Properties.Resources.SqlDatetime;
                case SimplifiedDataType.Integer:
                    return Properties.Resources.SqlNumeric;
                case SimplifiedDataType.Real:
                    return Properties.Resources.SqlFloat;
                default:
                    return string.Format(CultureInfo.InvariantCulture, "{0}({1})", Properties.Resources.SqlVarChar, Properties.Resources.SqlMax);
            }
        }

        /// <summary>
        /// The method is used to build aggregated query from the SQL summarized table for given configuration.
        /// </summary>
        /// <param name="query">Query object for the dataset to be prepared.</param>
        /// <returns>Returns the sql string.</returns>
        public override string BuildAggregatedQueryFromSummarizedTable(QueryObject query)
        {
            this.Query = query;
            StringBuilder fullQuery = new StringBuilder();
            fullQuery.Append(Properties.Resources.SqlSelect + " ");
            for (int i = 0; i < query.AggregateFields.Count; i++)
            {
                fullQuery.Append(this.BuildAggregatedQueryFieldString(query.AggregateFields[i]));
                fullQuery.Append(i != query.AggregateFields.Count - 1 ? "," : " ");
            }

            fullQuery.Append(" " + Properties.Resources.SqlFrom + " (");
            fullQuery.Append(this.BuildQuery(query));
            fullQuery.Append(") [Sub_Table]");
            return fullQuery.ToString();
        }

        /// <summary>
        /// Builds query to perform relative date calculation operation.
        /// </summary>
        /// <param name="range">Relative date range.</param>
        /// <param name="period">Relative date period.</param>
        /// <param name="periodNumber">Relative date period number.</param>
        /// <param name="referenceDate">Reference date.</param>
        /// <returns>Relative date bounds query string.</returns>
        public override string BuildGetRelativeBoundsString(RelativeDateRange range, RelativeDatePeriod period, int periodNumber, string referenceDate)
        {
            var currentReference = referenceDate;
            FunctionType functype;
            if (Enum.TryParse(currentReference, out functype) && (functype == FunctionType.TODAY || functype == FunctionType.NOW))
            {
                currentReference = functype.ToSql(SimplifiedDataType.Date, SqlDataType.Date);
            }
            else
            {
                currentReference = string.Format(CultureInfo.InvariantCulture, "'{0}'", currentReference);
            }

            return string.Format(CultureInfo.InvariantCulture, "{0} {1} as StartDate, {2} as EndDate", Properties.Resources.SqlSelect, range.BuildRelativeStartDateString(period, periodNumber, currentReference), range.BuildRelativeEndDateString(period, periodNumber, currentReference));
        }

        /// <summary>
        /// Builds the alias function name.
        /// </summary>
        /// <param name="functionType">Type of the function.</param>
        /// <param name="fieldId">The field id.</param>
        /// <returns>Returns the build alias function name for the given function type and field id.</returns>
        public override string BuildAliasFunctionName(FunctionType functionType, string fieldId)
        {
            return string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlFunctionFormat, functionType, fieldId);
        }

        /// <summary>
        /// The method is used to convert <see cref="DataTypeInfo"/> returned from the data source into correct <see cref="SimplifiedDataType"/>.
        /// </summary>
        /// <param name="type"><see cref="DataTypeInfo"/> for which <see cref="SimplifiedDataType"/> is to be derived.</param>
        /// <returns>Returns the SQL data type for the given Data type.</returns>
        public override string GetStringType(DataTypeInfo type)
        {
            if (type == null)
            {
                throw new DashboardParameterNullException("type");
            }

            if (this.CanConvertFromConnectionType(type.ConnectionTypeString))
            {
                return type.ConnectionTypeString.Replace("-1", Properties.Resources.SqlMax);
            }
            else
            {
                return this.GetStringType(type.Type);
            }
        }

        /// <summary>
        /// Builds the given function supplied with the given arguments with the query syntax.
        /// </summary>
        /// <param name="type">Type of the function.</param>
        /// <param name="expectedType">Expected data type of the function.</param>
        /// <param name="connectionStringType">Data type of the function in the connection data type.</param>
        /// <param name="args">Arguments used to build the function string.</param>
        /// <returns>Returns the built function string.</returns>
        public override string BuildFunctionString(FunctionType type, SimplifiedDataType expectedType, string connectionStringType, params string[] args)
        {
            SqlDataType supportedSqlDataType = SqlDataType.VarChar;
            if (!string.IsNullOrEmpty(connectionStringType))
            {
                string connectionType = connectionStringType.ToUpperInvariant().Split("(".ToCharArray()).First().Trim();
                foreach (var sqlType in Enum.GetValues(typeof(SqlDataType)).OfType<SqlDataType>())
                {
                    if (sqlType.ToSql().ToUpperInvariant() == connectionType)
                    {
                        supportedSqlDataType = sqlType;
                    }
                }
            }

            return type.ToSql(expectedType, supportedSqlDataType, args);
        }

        /// <summary>
        /// Builds the cast function string.
        /// </summary>
        /// <param name="fieldString">String from which data type is to be cast.</param>
        /// <param name="desiredType">Type to which the string is to be cast.</param>
        /// <param name="actualDataType">Actual data type of the query field.</param>
        /// <returns>Cast string.</returns>
        public override string BuildCastString(string fieldString, SimplifiedDataType desiredType, SimplifiedDataType actualDataType)
        {
            if (fieldString == null)
            {
                throw new DashboardParameterNullException("fieldString");
            }

            return this.GetDataTypeCasting(fieldString, desiredType, actualDataType);
        }

        /// <summary>
        /// Builds programmability declaration string from the passed <see cref="QueryProgrammabilityTable"/>.
        /// </summary>
        /// <param name="queryTable">Programmability table from which declaration is to be built.</param>
        /// <returns>Database specific declaration string.</returns>
        public override string BuildProgrammabilityTableDeclaration(QueryProgrammabilityTable queryTable)
        {
            if (queryTable == null)
            {
                throw new DashboardParameterNullException("queryTable");
            }

            StringBuilder builder = new StringBuilder();
            builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "IF OBJECT_ID('tempdb..{0}', 'U') {1} {2}", "[#" + queryTable.TableName.Replace("'", "''") + "]", "IS NOT NULL DROP TABLE ", "[#" + queryTable.TableName + "]"));
            builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} ( {2} )", "CREATE TABLE", "[#" + queryTable.TableName + "]", string.Join(", ", queryTable.DeclarationFields.Select(f => this.BuildDeclarationFieldString(f)))));
            builder.AppendLine(string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlInsertExecFormat, Properties.Resources.SqlInsert, "[#" + queryTable.TableName + "]", Properties.Resources.SqlExec, GetBracketName(queryTable.ProgrammabilityId), string.Join(", ", queryTable.Parameters.Select(p => this.BuildProgrammabilityParameterString(p)))));

            return builder.ToString();
        }

        /// <summary>
        /// Determines whether the field with the given type requires conversion.
        /// </summary>
        /// <param name="type">Type of the field.</param>
        /// <returns>True, if conversion is required, else false.</returns>
        protected override bool DoesTypeRequiresConversion(DataTypeInfo type)
        {
            if (type == null || string.IsNullOrEmpty(type.ConnectionTypeString))
            {
                return false;
            }

            SqlDataType sqlDataType = SqlExtensions.FromSql(type.ConnectionTypeString);
            switch (sqlDataType)
            {
                case SqlDataType.Image:
                case SqlDataType.NText:
                case SqlDataType.Text:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Instructions to be appended within select clause and before the fields are set.
        /// </summary>
        /// <param name="query">Dashboard datasource query to be validated.</param>
        /// <returns>Instructions that are to be appended within select clause and before the fields are set, if any. 
        /// <see cref="string.Empty"/> if none.</returns>
        protected override string AddInstructionsAfterSelectBeforeFieldSet(QueryObject query)
        {
            if (query == null)
            {
                throw new DashboardParameterNullException("query");
            }

            StringBuilder builder = new StringBuilder();
            if (query.Fields.Any(f => f.Distinct))
            {
                builder.AppendFormat(CultureInfo.InvariantCulture, " {0}", Properties.Resources.SqlDistinct);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Instructions that are to be appended at the end of the query.
        /// </summary>
        /// <param name="query">Dashboard datasource query to be validated.</param>
        /// <returns>Instructions that are to be appended at the end of the query, if any. 
        /// <see cref="string.Empty"/> if none.</returns>
        protected override string AddInstructionsAtTheEndOfTheQuery(QueryObject query)
        {
            return string.Empty;
        }

        /// <summary>
        /// Builds named string of the field that uniquely identifies it within and queryobject for the particular connection.
        /// </summary>
        /// <param name="field">Field.</param>
        /// <param name="table">Table in which the field resides.</param>
        /// <param name="schema">Schema in which the table resides.</param>
        /// <returns>Named string of the field for the particular connection.</returns>
        protected override string BuildFieldFullName(QueryField field, string schema, string table)
        {
            return GetBracketName(field.Id, field?.TableId);
        }

        /// <summary>
        /// Builds expression which is coded default and does not contain field names sum().
        /// </summary>
        /// <returns>Returns the wrapped function.</returns>
        protected override string GetGroupByStringForExpressionNotContainsField()
        {
            return "()";
        }

        /// <summary>
        /// Internal method to build query field string with underlying alias if any.
        /// </summary>
        /// <param name="fieldString">Field string which requires to be appended with alias if any.</param>
        /// <param name="field">Query fields from which alias is to be retrieved.</param>
        /// <returns>Built query field string with underlying alias.</returns>
        protected override string BuildAliasStringIntenal(string fieldString, QueryField field)
        {
            if (field == null)
            {
                throw new DashboardParameterNullException("field");
            }

            var aliasBuilder = new StringBuilder(fieldString);
            if (!string.IsNullOrEmpty(field?.Alias))
            {
                aliasBuilder.AppendFormat(CultureInfo.InvariantCulture, " {0} {1}", Properties.Resources.SqlAs, GetBracketName(field.Alias));
            }

            return aliasBuilder.ToString();
        }

        /// <summary>
        /// Determines if conversion from the given type is supported by the parser.
        /// </summary>
        /// <param name="connectionType">Connection type to be validated.</param>
        /// <returns>True if the given type is supported by the built in function builder, false otherwise.</returns>
        protected override bool CanConvertFromConnectionType(string connectionType)
        {
            if (connectionType == null)
            {
                return false;
            }

            return connectionType.IsSqlType();
        }

        /// <summary>
        /// Builds order string of the field for the particular connection type.
        /// </summary>
        /// <param name="f">Query field for which order clause is to be built.</param>
        /// <returns>Ordered by string in regards with the specified connection type.</returns>
        protected override string BuildOrderString(QueryField f)
        {
            if (f == null)
            {
                throw new DashboardParameterNullException("f");
            }

            return f.Sorting != null ? string.Format(CultureInfo.InvariantCulture, "{0} {1}", Query.Fields.IndexOf(f) + 1, f?.Sorting?.GetSortOrder().ToSql()).TrimEnd() : string.Empty;
        }

        /// <summary>
        /// Gets the select string.
        /// </summary>
        /// <returns>Returns select query string.</returns>
        protected override string GetSelectString()
        {
            return Properties.Resources.SqlSelect;
        }

        /// <summary>
        /// Gets the with clause string.
        /// </summary>
        /// <returns>Returns with query string.</returns>
        protected override string GetWithClauseString()
        {
            return Properties.Resources.SqlWith;
        }

        /// <summary>
        /// Builds the with clause query.
        /// </summary>
        /// <param name="t">The custom query table.</param>
        /// <param name="withClauseQuery">The with clause query.</param>
        /// <returns>Returns the built with clause query if found Sql query to execute.</returns>
        protected override string BuildWithClauseQuery(CustomQueryTable t, out string withClauseQuery)
        {
            string with = string.Empty;
            string actualSql = string.Empty;
            bool isNestedSql = false;
            Match lastSelectMatch = this.GetLastSelectMatch(t.CustomQuery);
            string firstHalf = t.CustomQuery.Substring(0, lastSelectMatch.Index).TrimEnd('(').Trim();
            for (int i = 0; i < Regex.Matches(t.CustomQuery.ToUpperInvariant(), @"\bSELECT\b").Count; i++)
            {
                if (firstHalf.EndsWith(")"))
                {
                    with = t.CustomQuery.ToUpperInvariant().Substring(0, lastSelectMatch.Index).TrimEnd('(');
                    actualSql = t.CustomQuery.Substring(lastSelectMatch.Index).Trim().TrimEnd(')');
                    break;
                }

                lastSelectMatch = this.GetLastSelectMatch(firstHalf);
                firstHalf = firstHalf.Substring(0, lastSelectMatch.Index).TrimEnd('(').Trim();
                isNestedSql = true;
            }

            withClauseQuery = with;
            return !isNestedSql ? actualSql : actualSql + ")";
        }

        /// <summary>
        /// Builds the query table name.
        /// </summary>
        /// <param name="t">The query table.</param>
        /// <returns>Returns the built full query table name.</returns>
        protected override string BuildTableName(QueryTable t)
        {
            QueryProgrammabilityTable table;
            if ((table = t as QueryProgrammabilityTable) != null)
            {
                if (table.Type == Core.Connection.ProgrammabilityType.StoredProcedure)
                {
                    return "[" + t.Id.Replace('.', '_') + "]";
                }
                else
                {
                    return this.BuildFunctionCall(table);
                }
            }

            string fullTableName = GetBracketName(!string.IsNullOrEmpty(t?.SchemaName) || !string.IsNullOrEmpty(t?.TableName) ? null : t?.Id, t?.SchemaName, t?.TableName);
            fullTableName = t is CustomQueryTable ? GetBracketName(t.Id) : string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", fullTableName, Properties.Resources.SqlAs, GetBracketName(t.Id));

            return fullTableName;
        }

        /// <summary>
        /// Modify query for post-processing.
        /// </summary>
        /// <param name="query">Query object to be post-processed.</param>
        protected override void PostProcess(QueryObject query)
        {
        }

        /// <summary>
        /// Modify query for query field.
        /// </summary>
        /// <param name="query">Query object to be validated.</param>
        protected override void PreProcess(QueryObject query)
        {
        }

        /// <summary>
        /// Gets the where string.
        /// </summary>
        /// <returns>Returns Where part of SQL query string.</returns>
        protected override string GetWhereString()
        {
            return Properties.Resources.SqlWhere;
        }

        /// <summary>
        /// Gets the having string.
        /// </summary>
        /// <returns>Returns Having part of SQL query string.</returns>
        protected override string GetHavingString()
        {
            return Properties.Resources.SqlHaving;
        }

        /// <summary>
        /// Gets the And/Or string.
        /// </summary>
        /// <param name="op">AndOr operator.</param>
        /// <returns>Returns And/Or string.</returns>
        protected override string GetAndOrString(AndOrOperator op)
        {
            return op == AndOrOperator.Or ? Properties.Resources.SqlOr : Properties.Resources.SqlAnd;
        }

        /// <summary>
        /// Builds the filter string.
        /// </summary>
        /// <param name="f">QueryField which contains FilterInfo</param>
        /// <returns>Returns Filter string for SQL query.</returns>
        protected override string BuildFilterString(QueryField f)
        {
            if (f == null)
            {
                throw new DashboardParameterNullException("f");
            }

            if (f.RelativeDateFilter != null)
            {
                return this.BuildRelativeDateString(f);
            }

            return f.Filter.ToString(fi => this.BuildFilterString(f, fi), op => op.ToSql());
        }

        /// <summary>
        /// Gets the NULL string.
        /// </summary>
        /// <returns>Returns SQL NULL query string.</returns>
        protected override string GetNULLString()
        {
            return Properties.Resources.SqlNull;
        }

        /// <summary>
        /// Gets the value string.
        /// </summary>
        /// <param name="value">Value to be converted.</param>
        /// <param name="connectionFieldType">Data type of the field in connection string type.</param>
        /// <param name="isStoredParameter">True if the field is stored parameter else false.</param>
        /// <returns>Returns Sql value string.</returns>
        protected override string GetValueString(string value, string connectionFieldType, bool isStoredParameter)
        {
            if (value == null)
            {
                return this.GetNULLString();
            }

            SqlDataType sqlDataType = connectionFieldType != null ? connectionFieldType.FromSql() : SqlDataType.NVarChar;
            if (sqlDataType.IsNumericType() || sqlDataType.IsBooleanType() || sqlDataType.IsBinaryType())
            {
                // Any other text is quoted, so that it stays one value.
                return NumberOrBinaryLiteral.IsMatch(value) ? value : string.Format(CultureInfo.InvariantCulture, "'{0}'", value.Replace("'", "''"));
            }
            else if (sqlDataType.IsNType())
            {
                return string.Format(CultureInfo.InvariantCulture, "N'{0}'", value.Replace("'", "''"));
            }
            else if (sqlDataType.IsDateType() & isStoredParameter)
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}", value);
            }
            else
            {
                return string.Format(CultureInfo.InvariantCulture, "'{0}'", value.Replace("'", "''"));
            }
        }

        /// <summary>
        /// Builds the join string.
        /// </summary>
        /// <param name="query">Query.</param>
        /// <returns>Returns Join part of SQL query string.</returns>
        protected override string BuildJoinString(QueryObject query)
        {
            StringBuilder joinString = new StringBuilder();

            if (query.TableRelations == null)
            {
                throw new DashboardParameterNullException("TableRelations");
            }

            foreach (DataTableJoinInfo joinInfo in query.TableRelations)
            {
                QueryTable leftTable = query.Tables.FirstOrDefault(i => i.Id.Equals(joinInfo.LeftTableIdentifier));
                QueryTable rightTable = query.Tables.FirstOrDefault(i => i.Id.Equals(joinInfo.RightTableIdentifier));

                joinString.AppendFormat(CultureInfo.InvariantCulture, " {0} {1} {2} {3} ", leftTable != null ? this.BuildTableName(leftTable) : string.Empty, joinInfo.Type.ToSql(), this.BuildTableName(rightTable), Properties.Resources.SqlOn);

                int joinCount = 0;
                foreach (AndOrElement<JoinOn> join in joinInfo.JoinOn.Elements)
                {
                    if (joinCount > 0)
                    {
                        joinString.AppendFormat(CultureInfo.InvariantCulture, " {0}", join.Operator.ToSql());
                    }

                    joinString.Append(join.ToString(t => string.Format(CultureInfo.InvariantCulture, " {0} {1} {2}", this.GetFieldReferenceString(t.Field1), t.Operator.ToSql(), t.IsValueBased ? "'" + (t.Value?.ToString() ?? string.Empty).Replace("'", "''") + "'" : this.GetFieldReferenceString(t.Field2))));
                    joinCount++;
                }
            }

            return joinString.ToString();
        }

        /// <summary>
        /// Builds TOP N Query.
        /// </summary>
        /// <param name="queryObj">Query.</param>
        /// <returns>Returns built SQL query for TOP N part.</returns>
        protected override string BuildTopNString(QueryObject queryObj)
        {
            StringBuilder query = new StringBuilder();
            int count = 0;
            List<QueryField> measures = queryObj.Fields.FindAll(i => i.IsTop);
            bool isNestedFilter = true;
            if (measures != null && measures.Count >= 1 && measures.FirstOrDefault()?.Filter?.Elements.FirstOrDefault().Element != null)
            {
                isNestedFilter = measures.FirstOrDefault().Filter.Elements.Exists(j => j.Element.IsHierarchicalFilter);
            }

            foreach (var field in queryObj.MainFilterFields)
            {
                if (field.IsTop)
                {
                    count++;
                    this.ApplyTopNRecords(field, ref count, query, null, queryObj);
                }
            }

            if (!isNestedFilter)
            {
                foreach (var field in queryObj.Fields)
                {
                    if (field.IsTop || field.IsCondition)
                    {
                        count++;
                        this.ApplyTopNRecords(field, ref count, query, queryObj.MainFilterFields, queryObj);
                    }
                }
            }
            else
            {
                this.ApplyNestedFilterTopNRecords(query, queryObj.MainFilterFields, queryObj);
            }

            return query.ToString();
        }

        /// <summary>
        /// Builds From string.
        /// </summary>
        /// <returns>Returns From part of SQL query string.</returns>
        protected override string GetFromString()
        {
            return Properties.Resources.SqlFrom;
        }

        /// <summary>
        /// Build GroupBy string.
        /// </summary>
        /// <returns>Returns GroubBy part of SQL query string.</returns>
        protected override string GetGroubByString()
        {
            return Properties.Resources.SqlGroupBy;
        }

        /// <summary>
        /// Return the order by clause string.
        /// </summary>
        /// <returns>Order By SQL query string.</returns>
        protected override string GetOrderByString()
        {
            return Properties.Resources.SqlOrderBy;
        }

        /// <summary>
        /// Builds SQL query string for the given query string and query object with max records.
        /// </summary>
        /// <param name="queryString">Query string.</param>
        /// <param name="query">Query object.</param>
        /// <returns>Query string with TOP N.</returns>
        protected override string BuildLimitedQueryString(string queryString, QueryObject query)
        {
            if (query == null)
            {
                throw new DashboardParameterNullException("query");
            }

            if (query.StartIndex == 0)
            {
                var topString = string.Format(CultureInfo.InvariantCulture, " {0} {1}", Properties.Resources.SqlTop, query?.MaximumRows ?? 0);
                return Regex.Replace(queryString, string.Format(CultureInfo.InvariantCulture, @"^{0}( {1})?", this.GetSelectString(), Properties.Resources.SqlDistinct), @"$0" + topString);
            }

            return this.BuildPaginatedQuery(queryString, query);
        }

        /// <summary>
        /// Checks whether the order by clause has to be skipped.
        /// </summary>
        /// <param name="query">Data source query Query to be checked.</param>
        /// <returns>True, if order by clause has to be skipped. False, otherwise.</returns>
        protected override bool DoesRequireToSkipOrderBy(QueryObject query)
        {
            return this.HasLimitedRow(query) ? (query?.StartIndex ?? 0) != 0 : false;
        }

        /// <summary>
        /// Determines whether the given field can be ordered or not.
        /// </summary>
        /// <param name="f">Field which is to be validated.</param>
        /// <returns>Returns true, if the field can be ordered else returns false.</returns>
        protected override bool CanBeOrderedInternal(QueryField f)
        {
            if (f == null)
            {
                return false;
            }

            string stringType = this.GetStringType(f.Type);
            return !new[] { Properties.Resources.SqlText.ToUpperInvariant(), Properties.Resources.SqlNText.ToUpperInvariant(), Properties.Resources.SqlImage.ToUpperInvariant() }.Contains(stringType?.ToUpperInvariant());
        }

        /// <summary>
        /// Get query with the fields orederd based on sort schema in the query.
        /// </summary>
        /// <param name="query">Current query.</param>
        /// <param name="sb">Query built based on query object.</param>
        /// <returns>Query string.</returns>
        protected override string GetFieldSortingString(QueryObject query, StringBuilder sb)
        {
            List<QueryField> mainTableOrderByColumns;
            List<QueryField> resultQueryFields = new List<QueryField>();
            List<string> uniqueFieldIds = new List<string>();
            string parentTableAliasName = "[Custom_Sort_Order_Table]";
            StringBuilder customOrderResult = new StringBuilder();
            customOrderResult.Append(this.GetSelectString());
            for (int i = 0; i < query.Fields.Count; i++)
            {
                string dataFieldName = "[" + query.Fields[i].UniqueColumnName + "] ";
                customOrderResult.Append(string.Format(CultureInfo.InvariantCulture, parentTableAliasName + "." + dataFieldName + " " + Properties.Resources.SqlAs + " " + dataFieldName));
                customOrderResult.Append(string.Format(CultureInfo.InvariantCulture, i != query.Fields.Count - 1 ? "," : " "));
            }

            StringBuilder fieldQueryBuilder = new StringBuilder();
            fieldQueryBuilder.AppendFormat(CultureInfo.InvariantCulture, " {0}", this.GetQueryToSortDataBasedOnField(query, parentTableAliasName, out mainTableOrderByColumns));
            for (int i = 0; i < query.Fields.Count; i++)
            {
                string fieldIdentifier = query.Fields[i]?.Sorting is FieldSortOrder ? ((FieldSortOrder)query.Fields[i]?.Sorting)?.FieldInfo?.Id : query.Fields[i]?.DataSourceFieldId;
                if (!uniqueFieldIds.Contains(fieldIdentifier) && query.Fields[i]?.Sorting is AlphabeticOrder)
                {
                    uniqueFieldIds.Add(fieldIdentifier);
                    resultQueryFields.Add(query.Fields[i]);
                    continue;
                }

                if (!uniqueFieldIds.Contains(fieldIdentifier) && query.Fields[i]?.Sorting is FieldSortOrder && mainTableOrderByColumns.Count > 0)
                {
                    uniqueFieldIds.Add(fieldIdentifier);
                    resultQueryFields.Add(mainTableOrderByColumns[0]);
                    mainTableOrderByColumns.RemoveAt(0);
                }
            }

            this.OrderByBasedonFieldSort(query, fieldQueryBuilder, resultQueryFields);
            customOrderResult.Append(
                 " " + this.GetFromString() + " (" +
                 sb.ToString() + ") " +
                 Properties.Resources.SqlAs + parentTableAliasName + " " +
                 fieldQueryBuilder.ToString());
            return customOrderResult.ToString();
        }

        /// <summary>
        /// Builds paginated query for the given query.
        /// </summary>
        /// <param name="queryString">Query string.</param>
        /// <param name="query">Query from which the paginated query is to be built.</param>
        /// <returns>Paginated query.</returns>
        private string BuildPaginatedQuery(string queryString, QueryObject query)
        {
            var tempTableId = GetBracketName("¤T1");
            var tempTableId2 = GetBracketName("¤T2");

            var fieldIdList = string.Join(", ", query.Fields.Where(f => f.IsInResult).Select(f => this.BuildFieldId(tempTableId2, f)));
            var orderString = this.BuildFieldId(tempTableId, query.Fields.First(f => f.IsInResult));
            if (query.Fields.Any(f => !f.IsAggregate() && !f.IsConstant && f.IsOrdered))
            {
                orderString = string.Join(", ", query.Fields.Where(f => this.CanBeOrdered(f) && f.IsInResult).Select(f => this.BuildFieldId(tempTableId, f)));
            }
            else if (this.HasGroupByFields(query))
            {
                orderString = string.Join(", ", Syncfusion.Dashboard.Core.Connection.QueryStringBuilder.GetGroupByFields(query).Select(f => this.BuildFieldId(tempTableId, f)));
            }

            var paginatedQueryString = "SELECT TOP {0} {1}, {2} FROM ( SELECT *,  ROW_NUMBER() OVER (ORDER BY {3}) AS {4}, COUNT(*) OVER() AS {2} FROM ( {5} ) AS {6} ) AS {7} WHERE {4} > {8}";
            return string.Format(CultureInfo.InvariantCulture, paginatedQueryString, query.MaximumRows, fieldIdList, GetBracketName("¤TotalRowCount"), orderString, GetBracketName("¤RowIndex"), queryString, tempTableId, GetBracketName("¤T2"), query.StartIndex);
        }

        /// <summary>
        /// Builds field id.
        /// </summary>
        /// <param name="tableId">Table id.</param>
        /// <param name="f">Query field.</param>
        /// <returns>Field id.</returns>
        private string BuildFieldId(string tableId, QueryField f)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", tableId, GetBracketName(f?.Alias ?? f?.Id));
        }

        /// <summary>
        /// Build query field string from declaration field.
        /// </summary>
        /// <param name="f">Query declaration field from which query field string is to be built.</param>
        /// <returns>Query field string based on declaration field.</returns>
        private string BuildDeclarationFieldString(QueryDeclarationField f)
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}] {1}", f.Id, this.GetStringType(f.Type));
        }

        /// <summary>
        /// Builds programmability parameter string from the  <see cref="QueryProgrammabilityParameter"/>.
        /// </summary>
        /// <param name="p">Programmability parameter from which host parameter string is to be built.</param>
        /// <returns>Host string from programmability parameter.</returns>
        private string BuildProgrammabilityParameterString(QueryProgrammabilityParameter p)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} = {1}", p.Id, this.BuildValueString(p.Value, this.GetStringType(p.Type), FunctionType.NOW, false).Equals("''") ? "null" : this.BuildValueString(p.Value, this.GetStringType(p.Type), FunctionType.NOW, false));
        }

        /// <summary>
        /// Builds function call from the query table passed.
        /// </summary>
        /// <param name="t">Query table from which function call is to be built.</param>
        /// <returns>Function call from the query table.</returns>
        private string BuildFunctionCall(QueryProgrammabilityTable t)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}({1})", GetBracketName(t.Id), string.Join(", ", t.Parameters.Select(p => this.BuildValueString(p.Value, this.GetStringType(p.Type), FunctionType.NOW, false))));
        }
        
        /// <summary>
        /// Apply top n records.
        /// </summary>
        /// <param name="t">Query field to be validated.</param>
        /// <param name="count">Count.</param>
        /// <param name="query">Query builder.</param>
        /// <param name="mainFilters">Main filters.</param>
        /// <param name="queryObj">Query object.</param>
        private void ApplyTopNRecords(QueryField t, ref int count, StringBuilder query, List<QueryField> mainFilters, QueryObject queryObj)
        {
            AndOrElement<FilterInfo> filter = null;
            string measureColumnFullName = string.Empty;
            string rowIndexColumnAliasName = "[" + t.Id + "_" + count + "]";
            string dimensionColumnFullName = this.BuildQueryFieldString(t, false);
            if (t.IsTop)
            {
                filter = t.Filter.Elements.Find(i => i.Element.FilterType == FunctionType.TOP);
                measureColumnFullName = this.BuildQueryFieldString(filter.Element.ColumnInfo.SourceQueryField, false);
            }

            string innerJoinMeasureColumn = "[Measure_" + count + "]";
            string innerJoinTableName = "[T_" + count + "]";
            string innerJoinColumnCondition = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} {6}", Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.SqlOr, "((" + dimensionColumnFullName, Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.SqlIs, Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.Null + ")", Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.SqlAnd + " (" + innerJoinTableName + "." + rowIndexColumnAliasName, Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.SqlIs, Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.Null + "))");
            query.Append(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.SqlInner, Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.SqlJoin, "("));
            query.AppendFormat(CultureInfo.InvariantCulture, "{0}\t{1}", Environment.NewLine, this.SelectNormalTopOrBottomValuesInDimensionBasedOnMeasure(t, dimensionColumnFullName, rowIndexColumnAliasName, measureColumnFullName, innerJoinMeasureColumn, queryObj.Tables, filter, mainFilters, ref count, queryObj));
            query.Append(") " + innerJoinTableName + " " + Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.SqlOn + " ( " + dimensionColumnFullName + " = " + innerJoinTableName + "." + rowIndexColumnAliasName + " " + innerJoinColumnCondition + ")");
        }
       
        /// <summary>
        /// Selects normal top or bottom N values in based on measure..
        /// </summary>
        /// <param name="f">Query field to be validated.</param>
        /// <param name="dimensionColumnFullName">Data source dimension column name.</param>
        /// <param name="dimensionAliasName">Data source dimension alias name.</param>
        /// <param name="measureColumnFullName">Measure column full name.</param>
        /// <param name="measureAliasName">Measure alias name.</param>
        /// <param name="tableList">List of  query tables,it may be a single table or joins with multiple tables.</param>
        /// <param name="topSchema">And Or Element.</param>
        /// <param name="mainFilters">Query fields.</param>
        /// <param name="count">The top N filter count.</param>
        /// <param name="queryObj">Query object.</param>
        /// <returns>Returns select query string for top N fields.</returns>
        private string SelectNormalTopOrBottomValuesInDimensionBasedOnMeasure(QueryField f, string dimensionColumnFullName, string dimensionAliasName, string measureColumnFullName, string measureAliasName, List<QueryTable> tableList, AndOrElement<FilterInfo> topSchema, List<QueryField> mainFilters, ref int count, QueryObject queryObj)
        {
            StringBuilder innerJoinTable = new StringBuilder();
            string topCount = f.IsTop && topSchema != null ? Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.SqlTop + " " + topSchema.Element.Rank + " " : string.Empty;
            IEnumerable<QueryTable> tables = tableList;
            List<string> groupByColumns = new List<string>();
            List<QueryField> filterFields = new List<QueryField>();
            filterFields.Add(f);

            innerJoinTable.Append(Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.SqlSelect + " " + topCount);
            innerJoinTable.Append(dimensionColumnFullName + " " + Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.SqlAs + " " + dimensionAliasName);
            if (f.CustomExpression == null || f.CustomExpression.HasFieldName)
            {
                groupByColumns.Add(dimensionColumnFullName);
            }

            if (f.IsTop && topSchema != null)
            {
                innerJoinTable.Append(",");
                if (topSchema.Element.ColumnInfo.IsFormat)
                {
                    groupByColumns.Add(this.BuildQueryFieldString(topSchema.Element.ColumnInfo.SourceQueryField, false));
                }

                innerJoinTable.Append(measureColumnFullName + " " + Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.SqlAs + " " + measureAliasName);
            }

            if (f.IsCondition || f.IsTop)
            {
                if (f.Filter != null)
                {
                    IEnumerable<AndOrElement<FilterInfo>> filterElementList = f.Filter?.Elements?.Where(i => ((i.Element.FilterType == FunctionType.IN || i.Element.FilterType == FunctionType.TOP) && (!i.Element.ColumnInfo.SourceQueryField.IsAggregate() && !i.Element.ColumnInfo.IsFormat)));
                    foreach (var filter in filterElementList)
                    {
                        groupByColumns.Add(this.BuildQueryFieldString(filter.Element.ColumnInfo.SourceQueryField, false));
                    }
                }
            }

            if (tables != null && tables.Any())
            {
                innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, " {0}", this.GetFromString());
                if (tables.Count() > 1 && queryObj.TableRelations.Count > 0)
                {
                    innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, "{0}\t{1}", Environment.NewLine, this.BuildJoinString(queryObj));
                }
                else if (queryObj.Tables.Count() == 1)
                {
                    if (queryObj.Tables.First() is CustomQueryTable)
                    {
                        innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, " ({0}){1}", (queryObj.Tables.First() as CustomQueryTable).CustomQuery, this.BuildTableName(tables.First()));
                    }
                    else
                    {
                        innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, " {0}", string.Join(", ", this.BuildTableName(tables.First())));
                    }
                }

                if (mainFilters != null && mainFilters.Count > 0)
                {
                    foreach (var field in mainFilters)
                    {
                        if (field.IsTop)
                        {
                            count++;
                            this.ApplyTopNRecords(field, ref count, innerJoinTable, null, queryObj);
                        }
                    }
                }

                int whereClauseCount = 0;
                StringBuilder whereClauseFilter = new StringBuilder();
                if (mainFilters != null && mainFilters.Count > 0)
                {
                    whereClauseFilter.Append(this.BuildWhereString(mainFilters.FindAll(i => !i.IsTop && !i.IsCondition), ref whereClauseCount, false));
                }

                if (filterFields != null && filterFields.Count > 0)
                {
                    whereClauseFilter.Append(this.BuildWhereString(filterFields, ref whereClauseCount, false));
                }

                if (whereClauseCount > 0)
                {
                    innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, "{0}{1} {2}", Environment.NewLine, Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.SqlWhere, whereClauseFilter.ToString());
                }

                innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, "{0}\t{1}", Environment.NewLine, this.ApplyTopNGroupByClauses(groupByColumns));
                int havingClausesCount = 0;
                StringBuilder havingClausesFilterBuilder = new StringBuilder();
                if (mainFilters != null && mainFilters.Count > 0)
                {
                    havingClausesFilterBuilder.Append(this.BuildHavingString(mainFilters.FindAll(i => !i.IsTop && !i.IsCondition), ref havingClausesCount, false));
                }

                if (filterFields != null && filterFields.Count > 0)
                {
                    havingClausesFilterBuilder.Append(this.BuildHavingString(filterFields, ref havingClausesCount, false));
                }

                if (havingClausesCount > 0)
                {
                    innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, "{0}{1} {2}", Environment.NewLine, Properties.Resources.SqlHaving, havingClausesFilterBuilder.ToString());
                }

                if (f.IsTop && topSchema != null)
                {
                    innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, "{0}\t{1}", Environment.NewLine, this.ApplyTopNOrderByClauses(2, topSchema.Element.Order));
                }
            }

            return innerJoinTable.ToString();
        }
       
        /// <summary>
        /// Applies the top N group by clauses.
        /// </summary>
        /// <param name="groupByColumns">Query fields.</param>
        /// <returns>Returns built query string for group by clauses.</returns>
        private string ApplyTopNGroupByClauses(List<string> groupByColumns)
        {
            StringBuilder innerJoinTable = new StringBuilder();
            if (groupByColumns != null && groupByColumns.Count > 0)
            {
                innerJoinTable.Append(" " + Properties.Resources.SqlGroupBy + " ");
                for (int i = 0; i < groupByColumns.Count; i++)
                {
                    innerJoinTable.Append(groupByColumns[i]);
                    innerJoinTable.Append(i != groupByColumns.Count - 1 ? "," : " ");
                }
            }

            return innerJoinTable.ToString();
        }

        /// <summary>
        /// Applies the top N order by clauses.
        /// </summary>
        /// <param name="position">Position of order by query.</param>
        /// <param name="sortDirection">Sort direction which is to be applied.</param>
        /// <returns>Returns built query string for order by clauses.</returns>
        private string ApplyTopNOrderByClauses(int position, QueryOrder sortDirection)
        {
            StringBuilder innerJoinTable = new StringBuilder();
            if (position > 0)
            {
                innerJoinTable.Append(" " + Properties.Resources.SqlOrderBy + " ");
                innerJoinTable.Append(position + " " + sortDirection.ToSql().TrimEnd());
            }

            return innerJoinTable.ToString();
        }

        /// <summary>
        /// Order By Based on Field Sort.
        /// </summary>
        /// <param name="query">Query to be built.</param>
        /// <param name="queryBuilder">Query builder.</param>
        /// <param name="orderByColumns">Query fields.</param>
        /// <returns>Query string.</returns>
        private string OrderByBasedonFieldSort(QueryObject query, StringBuilder queryBuilder, List<QueryField> orderByColumns)
        {
            if (!string.IsNullOrWhiteSpace(queryBuilder.ToString()) && orderByColumns != null && orderByColumns.Count > 0)
            {
                queryBuilder.AppendFormat(CultureInfo.InvariantCulture, " {0} ", Properties.Resources.SqlOrderBy);
                for (int i = 0; i < orderByColumns.Count; i++)
                {
                    if (orderByColumns[i].Sorting is FieldSortOrder)
                    {
                        queryBuilder.Append(((FieldSortOrder)orderByColumns[i].Sorting).FieldInfo.Name + " " + ((FieldSortOrder)orderByColumns[i].Sorting).Order);
                        queryBuilder.Append(i != orderByColumns.Count - 1 ? ", " : " ");
                    }
                    else if (orderByColumns[i].Sorting is AlphabeticOrder)
                    {
                        queryBuilder.Append(query.Fields.FindIndex(k => k.Id.Equals(orderByColumns[i].Id)) + 1 + " " + ((AlphabeticOrder)orderByColumns[i].Sorting).Order);
                        queryBuilder.Append(i != orderByColumns.Count - 1 ? ", " : " ");
                    }
                }
            }

            return queryBuilder.ToString();
        }
        
        /// <summary>
        /// Get query table to get sorted data from field.
        /// </summary>
        /// <param name="query">Current query.</param>
        /// <param name="parentTableAliasName">Table name of the subquery.</param>
        /// <param name="mainTableOrderByColumns">Main table order by column which need to order.</param>
        /// <returns>Returns built query for field custom sorting order.</returns>
        private string GetQueryToSortDataBasedOnField(QueryObject query, string parentTableAliasName, out List<QueryField> mainTableOrderByColumns)
        {
            List<QueryField> sortingFields = query.Fields.FindAll(i => i?.Sorting is FieldSortOrder);
            StringBuilder fullQuery = new StringBuilder();
            string columnName = string.Empty;
            string columnAliasName = string.Empty;
            bool isRetrieveAsumeSameDimAlias = true;
            mainTableOrderByColumns = new List<QueryField>();
            string innerJoinQuery = string.Empty;
            QueryField sortSchema = new QueryField();
            for (int i = 0; i < sortingFields.Count; i++)
            {
                string tableAliasName = "[T_" + i + "]";
                QueryField fieldSchema = sortingFields[i];
                columnName = this.BuildQueryFieldString(sortingFields[i], false);
                isRetrieveAsumeSameDimAlias = !(sortingFields[i].CustomExpression != null && !sortingFields[i].CustomExpression.HasFieldName);
                columnAliasName = " [" + tableAliasName.Replace("[", string.Empty).Replace("]", string.Empty) + "_" + fieldSchema.UniqueColumnName + "]";
                string innerJoinColumnCondition = parentTableAliasName + ".[" + fieldSchema.UniqueColumnName + "] = " + tableAliasName + "." + columnAliasName + " ";
                sortSchema = ((FieldSortOrder)fieldSchema.Sorting).FieldInfo.SourceQueryField;
                StringBuilder innerJoinTable = new StringBuilder();
                IEnumerable<QueryTable> tables = query.Tables;
                if (tables.Count() > 1 && query.TableRelations.Count > 0)
                {
                    innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, "{0}\t{1}", Environment.NewLine, this.BuildJoinString(query));
                }
                else if (tables.Count() == 1)
                {
                    if (tables.First() is CustomQueryTable)
                    {
                        innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, " ({0}){1}",  (tables.First() as CustomQueryTable).CustomQuery, this.BuildTableName(tables.First()));
                    }
                    else
                    {
                        innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, " {0}", string.Join(", ", this.BuildTableName(tables.First())));
                    }
                }

                if (query.Fields.ToList().Union(query.MainFilterFields).ToList().Any(t => t.IsTop || t.IsCondition))
                {
                    innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, "{0}\t{1}", Environment.NewLine, this.BuildTopNString(query));
                }

                int mainFilterCount = 0;
                StringBuilder mainFilterBuilder = new StringBuilder();
                if (query.MainFilterFields != null && query.MainFilterFields.Count > 0)
                {
                    mainFilterBuilder.Append(this.BuildWhereString(query.MainFilterFields, ref mainFilterCount, true));
                }

                if (query.Fields != null && query.Fields.Count > 0)
                {
                    mainFilterBuilder.Append(this.BuildWhereString(query.Fields, ref mainFilterCount, true));
                }

                if (mainFilterCount > 0)
                {
                    innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, "{0}{1} {2}", Environment.NewLine, Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.SqlWhere, mainFilterBuilder.ToString());
                }

                innerJoinQuery = string.IsNullOrEmpty(innerJoinQuery)
                    ? " " + Properties.Resources.SqlInnerJoin + "(" + this.ApplyInnerJoinQueryForCustomSortOrderData(query, fieldSchema, columnName, tableAliasName, sortSchema, mainTableOrderByColumns, innerJoinTable.ToString(), isRetrieveAsumeSameDimAlias) + ") " + Properties.Resources.SqlAs + " " + tableAliasName + " " + Properties.Resources.SqlOn + " " + innerJoinColumnCondition
                    : innerJoinQuery + " " + Properties.Resources.SqlInnerJoin + "(" + this.ApplyInnerJoinQueryForCustomSortOrderData(query, fieldSchema, columnName, tableAliasName, sortSchema, mainTableOrderByColumns, innerJoinTable.ToString(), isRetrieveAsumeSameDimAlias) + ") " + Properties.Resources.SqlAs + " " + tableAliasName + " " + Properties.Resources.SqlOn + " " + innerJoinColumnCondition;
                ((FieldSortOrder)mainTableOrderByColumns[i].Sorting).FieldInfo.Name = sortSchema.CustomExpression == null ? "[" + tableAliasName.Replace("[", string.Empty).Replace("]", string.Empty) + "_" + sortSchema.FullId + "]" : "[" + sortSchema.Alias + "]";
            }

            return innerJoinQuery;
        }
        
        /// <summary>
        /// Applies the query for custom sorting order based data source.
        /// </summary>
        /// <param name="queryObject">Query Object.</param>
        /// <param name="sortSchema">Query field.</param>
        /// <param name="dimensionColumnFullName">Data source column full name.</param>
        /// <param name="tableAliasName">Table alias name of the main table .</param>
        /// <param name="fieldSchema">Query Field which needs to be sorted.</param>
        /// <param name="mainTableOrderByColumns">Main table order by column which need to order.</param>
        /// <param name="tableName">Select the query from the table.</param>
        /// <param name="isGroupBy">If group by clause needs to be applied, true, else false.</param>
        /// <returns>Returns built query string for custom soritng.</returns>
        private string ApplyInnerJoinQueryForCustomSortOrderData(QueryObject queryObject, QueryField sortSchema, string dimensionColumnFullName, string tableAliasName, QueryField fieldSchema, List<QueryField> mainTableOrderByColumns, string tableName, bool isGroupBy)
        {
            StringBuilder innerJoinTable = new StringBuilder();
            if (sortSchema.Sorting != null)
            {
                innerJoinTable.Append(this.GetSelectString() + " ");
                innerJoinTable.Append(dimensionColumnFullName + " " + string.Empty + Properties.Resources.SqlAs + " [" + tableAliasName.Replace("[", string.Empty).Replace("]", string.Empty) + "_" + sortSchema.UniqueColumnName + "]");
                string dataSourceField = fieldSchema.CustomExpression != null && fieldSchema.CustomExpression.IsAggregation ? fieldSchema.CustomExpression.FormattedExpression : this.BuildQueryFieldString(fieldSchema, false);
                innerJoinTable.Append(fieldSchema.CustomExpression == null ? "," + dataSourceField + Properties.Resources.SqlAs + string.Empty + " [" + tableAliasName.Replace("[", string.Empty).Replace("]", string.Empty) + "_" + fieldSchema.FullId + "] " : ", " + dataSourceField + " " + Properties.Resources.SqlAs + " [" + fieldSchema.Alias + "] ");
                mainTableOrderByColumns.Add(new QueryField { UniqueColumnName = sortSchema.UniqueColumnName, Id = sortSchema.Id, Sorting = new FieldSortOrder { Order = ((FieldSortOrder)sortSchema.Sorting).Order, FieldInfo = ((FieldSortOrder)sortSchema.Sorting).FieldInfo } });
                innerJoinTable.Append(" " + Properties.Resources.SqlFrom + " " + tableName);

                if (isGroupBy)
                {
                    innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, "{0}{1} {2}", Environment.NewLine, this.GetGroubByString(), dimensionColumnFullName);
                }
            }

            return innerJoinTable.ToString();
        }

        /// <summary>
        /// Applies the nested filter top N records.
        /// </summary>
        /// <param name="query">Query which is to be built.</param>
        /// <param name="mainFilters">Main filter fields.</param>
        /// <param name="queryObj">Query object.</param>
        /// <returns>Returns the built query string based on nested top N records.</returns>
        private string ApplyNestedFilterTopNRecords(StringBuilder query, List<QueryField> mainFilters, QueryObject queryObj)
        {
            int count = 0;
            foreach (var topNField in queryObj.Fields.FindAll(i => i.IsTop || i.IsCondition))
            {
                var dimensionFields = new List<QueryField>();
                dimensionFields.AddRange(queryObj.Fields.Where(i =>
                {
                    if (SimplifiedDataTypeExtensions.IsDimension(i.DesiredType) && ((i?.Expression?.GetAllFunctions()?.FirstOrDefault()?.Type.IsAggregate() == false || i?.Expression?.GetAllFunctions()?.FirstOrDefault()?.Type.IsAggregate() == null) && i.UniqueColumnName != topNField.UniqueColumnName && queryObj.Fields.IndexOf(topNField) > queryObj.Fields.IndexOf(i)))
                    {
                        return true;
                    }

                    return false;
                }));
                dimensionFields.Add(topNField);
                this.ApplyInnerJoinToSelectNestedTopNRecords(query, topNField?.Filter?.Elements.Find(k => k.Element.FilterType == FunctionType.TOP), ref count, queryObj.MainFilterFields, queryObj, dimensionFields);
                count++;
            }

            return query.ToString();
        }
       
        /// <summary>
        /// Applies the Inner join to select nested top N records.
        /// </summary>
        /// <param name="query">Query builder to build the query for given query object.</param>
        /// <param name="topNSchema">And Or Element for the top or bottom n filter information.</param>
        /// <param name="count">Filter count.</param>
        /// <param name="mainFilters">Main filter fields.</param>
        /// <param name="queryObj">Query object.</param>
        /// <param name="nestedDimensionFields">Nested dimension fields.</param>
        /// <returns>Returns built query string for nested top N filter.</returns>
        private string ApplyInnerJoinToSelectNestedTopNRecords(StringBuilder query, AndOrElement<FilterInfo> topNSchema, ref int count, List<QueryField> mainFilters, QueryObject queryObj, List<QueryField> nestedDimensionFields)
        {
            Dictionary<string, string> nestedSelectedColumns = new Dictionary<string, string>();
            string innerJoinTableColumnCondition = string.Empty;
            string innerJoinTableMeasureColumn = string.Empty;
            string innerJoinTableRowIndexColumnAliasName = "[R:N_" + count + "]";
            string innerJoinTableName = "[T_" + count + "]";
            string nestedDimensionColumnFullName = string.Empty;
            string nestedDimensionColumnAliasName = string.Empty;
            List<string> nestedGroupByColumns = new List<string>();
            if (topNSchema != null && ((topNSchema.Element.ColumnInfo.SourceQueryField.DesiredType.IsDimension() || topNSchema.Element.ColumnInfo.SourceQueryField.DesiredType.IsDate()) && (((topNSchema.Element.ColumnInfo.SourceQueryField?.Expression?.Expression as OneArgFunctionInfo))?.Type != FunctionType.YEAR && ((topNSchema.Element.ColumnInfo.SourceQueryField?.Expression?.Expression as OneArgFunctionInfo))?.Type != FunctionType.MONTH && topNSchema.Element.ColumnInfo.SourceQueryField.CustomExpression == null)))
            {
                nestedGroupByColumns.Add(this.BuildQueryFieldString(topNSchema.Element.ColumnInfo.SourceQueryField, false));
            }

            if (topNSchema != null && (topNSchema.Element.ColumnInfo.SourceQueryField.DesiredType.IsDimension() || topNSchema.Element.ColumnInfo.SourceQueryField.DesiredType.IsDate()) && (((topNSchema.Element.ColumnInfo.SourceQueryField?.Expression?.Expression as OneArgFunctionInfo))?.Type != FunctionType.YEAR && ((topNSchema.Element.ColumnInfo.SourceQueryField?.Expression?.Expression as OneArgFunctionInfo))?.Type != FunctionType.MONTH && topNSchema.Element.ColumnInfo.SourceQueryField.CustomExpression != null && topNSchema.Element.ColumnInfo.SourceQueryField.CustomExpression.HasFieldName))
            {
                nestedGroupByColumns.Add(this.BuildQueryFieldString(topNSchema.Element.ColumnInfo.SourceQueryField, false));
            }

            for (int i = 0; i < nestedDimensionFields.Count; i++)
            {
                QueryField nestedDimension = nestedDimensionFields[i];
                nestedDimensionColumnFullName = this.BuildQueryFieldString(nestedDimension, false);
                nestedDimensionColumnAliasName = "[" + nestedDimension.Id + "_" + i + "_" + count + "]";
                nestedSelectedColumns.Add(nestedDimensionColumnAliasName, nestedDimensionColumnFullName);
                string condition = nestedDimensionColumnFullName + " = " + innerJoinTableName + "." + nestedDimensionColumnAliasName + " " + Properties.Resources.SqlOr + " ((" + nestedDimensionColumnFullName + " " + Properties.Resources.SqlIs + " " + Properties.Resources.SqlNull + ") " + Properties.Resources.SqlAnd + " (" + innerJoinTableName + "." + nestedDimensionColumnAliasName + " " + Properties.Resources.SqlIs + " " + Properties.Resources.SqlNull + "))";
                innerJoinTableColumnCondition = string.IsNullOrEmpty(innerJoinTableColumnCondition) ? "(" + condition + ")" : innerJoinTableColumnCondition + " " + Properties.Resources.SqlAnd + " (" + condition + ")";
                if (nestedDimension.CustomExpression == null || nestedDimension.CustomExpression.HasFieldName)
                {
                    nestedGroupByColumns.Add(nestedDimensionColumnFullName);
                }
            }

            if (topNSchema != null && topNSchema.Element.FilterType == FunctionType.TOP)
            {
                innerJoinTableColumnCondition += " " + Properties.Resources.SqlAnd + " (" + innerJoinTableName + "." + innerJoinTableRowIndexColumnAliasName + " <= " + topNSchema.Element.Rank + ")";
                innerJoinTableMeasureColumn = this.BuildQueryFieldString(topNSchema.Element.ColumnInfo.SourceQueryField, false);
            }

            query.Append(" " + Properties.Resources.SqlInnerJoin + " (");
            query.Append(this.SelectNestedTopOrBottomValuesInDimensionBasedOnMeasure(topNSchema, ref count, queryObj.MainFilterFields, queryObj, nestedDimensionFields, nestedSelectedColumns, innerJoinTableMeasureColumn, innerJoinTableRowIndexColumnAliasName, nestedGroupByColumns));
            query.Append(") " + innerJoinTableName + " " + Properties.Resources.SqlOn + " (" + innerJoinTableColumnCondition + ")");
            return query.ToString();
        }
        
        /// <summary>
        /// Select normal top or bottome records in nested top or bottom filter based on measure.
        /// </summary>
        /// <param name="topNSchema">And Or Element.</param>
        /// <param name="count">Filter count.</param>
        /// <param name="mainFilters">Main filter fields.</param>
        /// <param name="queryObj">Query object.</param>
        /// <param name="selectedNestedColumns">Records selected in nested top or bottom filter based on measure.</param>
        /// <param name="measureColumnFullName">Measure column full name.</param>
        /// <param name="rowIndexColumnAliasName">Row index column name.</param>
        /// <param name="nestedGroupByColumns">Nested group by columns.</param>
        /// <param name="nestedDimensionFields">Nested dimension fields.</param>
        /// <returns>Returns built query for double level top or bottom n filter.</returns>
        private string SelectNestedTopOrBottomValuesInDimensionBasedOnMeasure(AndOrElement<FilterInfo> topNSchema, ref int count, List<QueryField> mainFilters, QueryObject queryObj, List<QueryField> nestedDimensionFields, Dictionary<string, string> selectedNestedColumns, string measureColumnFullName, string rowIndexColumnAliasName, List<string> nestedGroupByColumns)
        {
            IEnumerable<QueryTable> tables = queryObj.Tables;
            StringBuilder innerJoinTable = new StringBuilder();
            if (selectedNestedColumns != null && selectedNestedColumns.Count > 0)
            {
                List<string> uniqueDimensionFields = new List<string>();
                innerJoinTable.Append(this.GetSelectString() + " ");
                int dimensionIndex = 0;
                foreach (var dimensionField in selectedNestedColumns)
                {
                    innerJoinTable.Append(dimensionField.Value + " " + Properties.Resources.SqlAs + " " + dimensionField.Key);
                    if (dimensionIndex != selectedNestedColumns.Count - 1)
                    {
                        innerJoinTable.Append(",");
                        uniqueDimensionFields.Add(dimensionField.Value);
                    }

                    dimensionIndex++;
                }

                if (topNSchema != null && topNSchema.Element.FilterType == FunctionType.TOP)
                {
                    innerJoinTable.Append(",");
                    innerJoinTable.Append(Properties.Resources.RowUnderscoreNumber + "() " + Properties.Resources.SqlOver + "(" + this.GetPartitionByClausesQuery(uniqueDimensionFields) + this.GetOrderByClauseQuery(measureColumnFullName, topNSchema.Element.Order) + ") " + Properties.Resources.SqlAs + " " + rowIndexColumnAliasName);
                }

                if (tables != null && tables.Any())
                {
                    innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, " {0}", this.GetFromString());
                    if (tables.Count() > 1 && queryObj.TableRelations.Count > 0)
                    {
                        innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, "{0}\t{1}", Environment.NewLine, this.BuildJoinString(queryObj));
                    }
                    else if (queryObj.Tables.Count() == 1)
                    {
                        if (queryObj.Tables.First() is CustomQueryTable)
                        {
                            innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, " ({0}){1}", (queryObj.Tables.First() as CustomQueryTable).CustomQuery, this.BuildTableName(tables.First()));
                        }
                        else
                        {
                            innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, " {0}", string.Join(", ", this.BuildTableName(tables.First())));
                        }
                    }

                    if (mainFilters != null && mainFilters.Count > 0)
                    {
                        foreach (var field in mainFilters)
                        {
                            if (field.IsTop)
                            {
                                count++;
                                this.ApplyTopNRecords(field, ref count, innerJoinTable, null, queryObj);
                            }
                        }
                    }

                    int mainFilterCount = 0;
                    StringBuilder mainFilterBuilder = new StringBuilder();
                    if (mainFilters != null && mainFilters.Count > 0)
                    {
                        mainFilterBuilder.Append(this.BuildWhereString(mainFilters.FindAll(i => !i.IsTop && !i.IsCondition), ref mainFilterCount, false));
                    }

                    if (queryObj.Fields != null && queryObj.Fields.Count > 0)
                    {
                        mainFilterBuilder.Append(this.BuildWhereString(queryObj.Fields, ref mainFilterCount, false));
                    }

                    if (mainFilterCount > 0)
                    {
                        innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, "{0}{1} {2}", Environment.NewLine, Syncfusion.Dashboard.Connection.SQLServer.Model.Properties.Resources.SqlWhere, mainFilterBuilder.ToString());
                    }

                    innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, "{0}\t{1} {2}", Environment.NewLine, this.GetGroubByString(), string.Join(",", nestedGroupByColumns));
                    int havingClauseCount = 0;
                    StringBuilder havingClauseFilter = new StringBuilder();
                    if (mainFilters != null && mainFilters.Count > 0)
                    {
                        havingClauseFilter.Append(this.BuildHavingString(mainFilters.FindAll(i => !i.IsTop && !i.IsCondition), ref havingClauseCount, false));
                    }

                    if (queryObj.Fields != null && queryObj.Fields.Count > 0)
                    {
                        havingClauseFilter.Append(this.BuildHavingString(nestedDimensionFields, ref havingClauseCount, false));
                    }

                    if (havingClauseCount > 0)
                    {
                        innerJoinTable.AppendFormat(CultureInfo.InvariantCulture, "{0}{1} {2}", Environment.NewLine, this.GetHavingString(), havingClauseFilter.ToString());
                    }
                }
            }

            return innerJoinTable.ToString();
        }

        /// <summary>
        /// Gets the partition by clauses query for the top or bottom.
        /// </summary>
        /// <param name="partitionByColumns">Partitioned columns.</param>
        /// <returns>Returns partition by built query string.</returns>
        private string GetPartitionByClausesQuery(List<string> partitionByColumns)
        {
            StringBuilder innerJoinTable = new StringBuilder();
            if (partitionByColumns != null && partitionByColumns.Count > 0)
            {
                innerJoinTable.Append(Properties.Resources.PartitionBy + " ");
                for (int i = 0; i < partitionByColumns.Count; i++)
                {
                    innerJoinTable.Append(partitionByColumns[i]);
                    innerJoinTable.Append(i != partitionByColumns.Count - 1 ? "," : " ");
                }
            }

            return innerJoinTable.ToString();
        }

        /// <summary>
        /// Gets the order by clause query for the top or bottom.
        /// </summary>
        /// <param name="columnFullName">Sorting field name.</param>
        /// <param name="order">SortDirection.</param>
        /// <returns>Order clause query string.</returns>
        private string GetOrderByClauseQuery(string columnFullName, QueryOrder order)
        {
            StringBuilder innerJoinTable = new StringBuilder();
            if (order != QueryOrder.Undefined && !string.IsNullOrWhiteSpace(columnFullName))
            {
                string sortDirection = order == QueryOrder.Asc ? Properties.Resources.SqlAsc : Properties.Resources.SqlDesc;
                innerJoinTable.Append(" " + Properties.Resources.SqlOrderBy + " ");
                innerJoinTable.Append(columnFullName + " " + sortDirection);
            }

            return innerJoinTable.ToString();
        }
        
        /// <summary>
        /// Builds Relative Date string based on Start Date and End Date.
        /// </summary>
        /// <param name="field">Query field from which relative date string is built.</param>
        /// <returns>Returns Relative date filter string.</returns>
        private string BuildRelativeDateString(QueryField field)
        {
            if (field.CustomExpression == null)
            {
                return string.Format(CultureInfo.InvariantCulture, "( {0} >= {{ts ' {1}'}} {2} {3}  <= {{ts '{4}'}} )", GetBracketName(field.Id, field.TableId), field.RelativeDateFilter.StartDate, Properties.Resources.SqlAnd, GetBracketName(field.Id, field.TableId), field.RelativeDateFilter.EndDate);
            }

            return string.Format(CultureInfo.InvariantCulture, "( {0}  >= {{ts '{1}'}} {2} {3}  <= {{ts '{4}' }} )", field.CustomExpression.FormattedExpression, field.RelativeDateFilter.StartDate, Properties.Resources.SqlAnd, field.CustomExpression.FormattedExpression, field.RelativeDateFilter.EndDate);
        }

        /// <summary>
        /// Gets the data type casting.
        /// </summary>
        /// <param name="fieldString">String from which data type is to be cast.</param>
        /// <param name="desiredType">Type to which the string is to be cast.</param>
        /// <param name="actualDataType">Actual data type of the query field.</param>
        /// <returns>Returns the cast string output.</returns>
        private string GetDataTypeCasting(string fieldString, SimplifiedDataType desiredType, SimplifiedDataType actualDataType)
        {
            string output = fieldString;
            if (actualDataType == SimplifiedDataType.Date || actualDataType == SimplifiedDataType.Date)
            {
                if (desiredType == SimplifiedDataType.Integer)
                {
                    output = string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlCastFormat, string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlCastFormat, output, this.GetStringType(actualDataType)), this.GetStringType(SimplifiedDataType.Integer));
                    return output;
                }
            }

            string format = string.Empty;
            if (desiredType == SimplifiedDataType.Date && actualDataType == SimplifiedDataType.String)
            {
                format = string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlCastFormat, string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlCastFormat, output, this.GetStringType(SimplifiedDataType.String)), this.GetStringType(desiredType));
            }
            else if (desiredType == SimplifiedDataType.String && actualDataType == SimplifiedDataType.Real)
            {
                format = string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlCastFormat, string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlFormatFormat, output + ", 'G'"), this.GetStringType(desiredType));
            }
            else
            {
                format = string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlCastFormat, output, this.GetStringType(desiredType));
            }

            if (desiredType.ToString() != SimplifiedDataType.String.ToString())
            {
                if (desiredType.ToString() != SimplifiedDataType.Byte.ToString())
                {
                    output = string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlConditionalConversionFormat, string.Format(CultureInfo.InvariantCulture, desiredType == SimplifiedDataType.Date ? Properties.Resources.SqlIsDateFormat : desiredType == SimplifiedDataType.Integer ? string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlIsNumberFormat + " " + Properties.Resources.SqlAnd + " NOT {1} Like '%[^a-zA-Z0-9.]%'", string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlCastFormat, fieldString, this.GetStringType(SimplifiedDataType.String)), fieldString) : Properties.Resources.SqlIsNumberFormat, desiredType == SimplifiedDataType.Date ? (actualDataType == SimplifiedDataType.String ? string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlCastFormat, fieldString, this.GetStringType(SimplifiedDataType.String)) : actualDataType != SimplifiedDataType.Byte ? format : fieldString) : fieldString), desiredType == SimplifiedDataType.Integer ? string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlCastFormat, string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlCastFormat, fieldString, this.GetStringType(SimplifiedDataType.String)), this.GetStringType(SimplifiedDataType.Integer)) : format);
                    return output;
                }
            }

            output = format;
            return output;
        }
        
        /// <summary>
        /// Gets the last match for given query string.
        /// </summary>
        /// <param name="customQuery">Query which contain select part.</param>
        /// <returns>Returns last select match.</returns>
        private Match GetLastSelectMatch(string customQuery)
        {
            return Regex.Match(customQuery.ToUpperInvariant(), @"\bSELECT\b", RegexOptions.RightToLeft);
        }

        /// <summary>
        /// Builds the given function supplied with the given arguments with the query syntax.
        /// </summary>
        /// <param name="type">Type of the function.</param>
        /// <param name="expectedType">Expected data type of the function.</param>
        /// <param name="connectionTypeString">Data type of the function in the connection data type.</param>
        /// <param name="fiscalYearFormat">Fiscal year format.</param>
        /// <param name="args">Arguments used to build the function string.</param>
        /// <returns>Returns the built function string.</returns>
        public override string BuildFunctionString(FunctionType type, SimplifiedDataType expectedType, string connectionTypeString, FiscalYearFormat fiscalYearFormat, params string[] args)
        {
            SqlDataType supportedSqlDataType = SqlDataType.VarChar;
            if (!string.IsNullOrEmpty(connectionTypeString))
            {
                string connectionType = connectionTypeString.ToUpperInvariant().Split("(".ToCharArray()).First().Trim();
                foreach (var sqlType in Enum.GetValues(typeof(SqlDataType)).OfType<SqlDataType>())
                {
                    if (sqlType.ToSql().ToUpperInvariant() == connectionType)
                    {
                        supportedSqlDataType = sqlType;
                    }
                }
            }

            return type.ToSql(expectedType, supportedSqlDataType, args);
        }

        /// <summary>
        /// Instructions to be appended within select clause and before the fields are set.
        /// </summary>
        /// <param name="query">Dashboard datasource query to be validated.</param>
        /// <param name="isSubQueryInstructionForFieldSorting">Value indicating whether it is subquery instruction for field sorting.</param>
        /// <returns>Instructions that are to be appended within select clause and before the fields are set, if any. 
        /// <see cref="string.Empty"/> if none.</returns>
        protected override string AddInstructionsAfterSelectBeforeFieldSet(QueryObject query, bool isSubQueryInstructionForFieldSorting)
        {
            if (query == null)
            {
                throw new DashboardParameterNullException("query");
            }

            StringBuilder builder = new StringBuilder();
            if (query.Fields.Any(f => f.Distinct))
            {
                builder.AppendFormat(CultureInfo.InvariantCulture, " {0}", Properties.Resources.SqlDistinct);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Instructions to be appended after the select clause and its fields; T-SQL needs none.
        /// </summary>
        /// <param name="query">Dashboard datasource query.</param>
        /// <param name="isSubQueryInstructionForFieldSorting">True when building the sub query of a field sorting.</param>
        /// <returns><see cref="string.Empty"/>.</returns>
        protected override string AddInstructionsAfterSelectAndFieldSet(QueryObject query, bool isSubQueryInstructionForFieldSorting)
        {
            return string.Empty;
        }

        /// <summary>
        /// Gets the T-SQL text that counts all rows.
        /// </summary>
        /// <returns>COUNT(*).</returns>
        protected override string GetCountAllString()
        {
            return string.Format(CultureInfo.InvariantCulture, Properties.Resources.SqlFunctionFormat, Properties.Resources.SqlCount, Properties.Resources.SqlStar);
        }

        /// <summary>
        /// Converts an aggregate expression function (IFNULL, ROUND, DATEDIFF, COUNTD, ISNULL, ISNOTNULL) to T-SQL.
        /// </summary>
        /// <param name="expression">Expression to be converted.</param>
        /// <param name="functionName">Function name to be converted.</param>
        /// <returns>The T-SQL expression.</returns>
        protected override string ConvertAggregateExpressionToSupportedFormat(string expression, string functionName)
        {
            return new EvaluateSqlExpression(expression, new Dictionary<string, FieldDetails>(), true).ConvertDateExpressionToSupportedFormat(expression, functionName);
        }

        /// <summary>
        /// Builds the raw data expression of an aggregate function; T-SQL takes the expression as it is.
        /// </summary>
        /// <param name="expression">Aggregate expression.</param>
        /// <returns>The expression.</returns>
        protected override string BuildRawDataExpressionForAggregateFunction(string expression)
        {
            return expression;
        }
    }
}
