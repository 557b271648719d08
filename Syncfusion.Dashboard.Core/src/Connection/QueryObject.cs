using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Properties;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents an object of query generated from a data source.
    /// </summary>
    public class QueryObject : ISimilarCheckable<QueryObject>
    {
        /// <summary>
        /// Each collection is created on first access, so a query that never touches a list does
        /// not allocate it; the properties never return null.
        /// </summary>
        private Lazy<List<QueryTable>> tables = new Lazy<List<QueryTable>>();
        private Lazy<List<QueryField>> fields = new Lazy<List<QueryField>>();
        private Lazy<List<QueryField>> aggregatedFields = new Lazy<List<QueryField>>();
        private Lazy<List<QueryField>> mainFilterFields = new Lazy<List<QueryField>>();
        private Lazy<List<DataTableJoinInfo>> tableRelations = new Lazy<List<DataTableJoinInfo>>();
        private Lazy<List<QueryField>> userBasedFilterFields = new Lazy<List<QueryField>>();

        #region Members: QueryTable

        /// <summary>
        /// Gets the collection of <see cref="QueryTable"/>s including all the table queries and/or data model tables (which are for DAX modeling).
        /// The tables are ordered based on the relationships.
        /// </summary>
        /// <value>The tables.</value>
        public List<QueryTable> Tables { get { return tables.Value; } }

        #endregion

        #region Members: QueryField

        /// <summary>
        /// Gets the collection of <see cref="QueryField"/>s. The data collection contains the exact columns selected for the query result.
        /// The fields are ordered in the original query as-is.
        /// </summary>
        /// <value>The fields.</value>
        public List<QueryField> Fields { get { return fields.Value; } }

        /// <summary>
        /// Returns result fields with an explicit sort. Data-source order and alphabetic order of
        /// type Original keep rows as they arrive, so they are left out.
        /// </summary>
        public List<QueryField> GetFieldsInSorting()
        {
            return fields.Value.Where(field => field.IsInResult && field.Sorting != null && !(field.Sorting is DataSourceOrder) &&
                                               !(field.Sorting is AlphabeticOrder alphabeticOrder && alphabeticOrder.Order == QueryOrder.Undefined)).ToList();
        }

        /// <summary>
        /// Gets the aggregate fields used for filters (or drill down).
        /// </summary>
        /// <value>The group aggregate fields.</value>
        public List<QueryField> AggregateFields { get { return aggregatedFields.Value; } }

        /// <summary>
        /// Gets the fields that are used as main filters which are aggregated in level-by-level before applying the dashboard user-based filters.
        /// </summary>
        /// <value>The main filter fields.</value>
        public List<QueryField> MainFilterFields { get { return mainFilterFields.Value; } }

        #endregion

        #region Members: TableRelation

        /// <summary>
        /// Gets the relationship of <see cref="DataTableJoinInfo"/>s between various tables.
        /// </summary>
        /// <value>The table relations.</value>
        public List<DataTableJoinInfo> TableRelations { get { return tableRelations.Value; } }

        #endregion

        /// <summary>
        /// Gets all <see cref="QueryField"/>s in the result along with their relationships.
        /// </summary>
        /// <returns>List&lt;QueryField&gt;.</returns>
        public List<QueryField> GetFieldsInResult()
        {
            // Keeps the declared field order; fields with IsInResult false (filter or aggregate
            // helpers) are dropped.
            return fields.Value.Where(field => field.IsInResult).ToList();
        }

        #region Row Paging

        /// <summary>
        /// Row limit for the query. The factory defaults it to int.MaxValue when no limit is given.
        /// </summary>
        public int MaximumRows { get; set; }

        public int StartIndex { get; set; }

        /// <summary>
        /// True when StartIndex is 0 or 1, so the first page is being fetched.
        /// </summary>
        public bool HasFetchFirstPagingRecords
        {
            get { return this.StartIndex < 2; }
        }

        #endregion


        /// <summary>
        /// Validates the whole query. Returns Result true only when every check passes; otherwise
        /// Exception is set and Result stays false.
        /// </summary>
        public OperationResult<bool> Validate(DashboardContainer dashboard)
        {
            var result = new OperationResult<bool>();
            
            // The collection properties are lazily created and never null, so in practice this
            // check does not trigger.
            if (Tables == null || Fields == null)
            {
                result.Exception = new DashboardException(DashboardErrorCode.IQ_QueryNull,
                    Resources.Err_QueryNull, true);
                return result;
            }

            var tableIds = Tables.Select(t => t.Id);
            var fieldsByTable = Fields.GroupBy(f => f.TableId);

            foreach (var expressionField in Fields.Where(f => f.HasExpression))
            {
                var fieldReferencesGroupedByTableId = expressionField.Expression.GetAllFieldReferences().GroupBy(fr => fr.TableId);
            }

            // A query with no field flagged IsInResult would return no columns, so it is rejected
            // before any table is validated.
            if (!Fields.Any(f => f.IsInResult))
            {
                result.Exception = new DashboardException(DashboardErrorCode.IQ_NoField, Resources.Err_NoFieldsToReturn, true);
                return result;
            }
           
            try
            {
                // Stops at the first table that reports an error or returns Result false. A table
                // error's message is wrapped; a plain false gets the generic table-validation
                // text.
                foreach (var queryTable in Tables)
                {
                    var isValid = queryTable.Validate(dashboard, this);
                    if (isValid.HasError || !isValid.Result)
                    {
                        if (isValid.HasError)
                        {
                            result.Exception = new DashboardException(DashboardErrorCode.IQ_InvalidTableOrField,
                                string.Format(CultureInfo.CurrentCulture, Resources.Err_InvalidQueryTableOrFieldFormat,
                                    isValid.Exception.Message), true);
                        }
                        else
                        {
                            result.Exception = new DashboardException(DashboardErrorCode.IQ_InvalidTableOrField,
                                string.Format(CultureInfo.CurrentCulture, Resources.Err_InvalidQueryTableOrFieldFormat,
                                    Resources.Err_TableValidationFailed), true);
                        }
                        
                        return result;
                    }
                }
                // Results of these calls are discarded; only exceptions they throw reach the catch
                // below and fail validation.
                Tables.ForEach(t => t.Validate(dashboard, this));
                Fields.ForEach(f => f.Validate(dashboard, this));
            }
            catch(Exception e)
            {
                result.Exception = new DashboardException(DashboardErrorCode.IQ_InvalidTableOrField,
                    string.Format(CultureInfo.CurrentCulture, Resources.Err_InvalidQueryTableOrFieldFormat, e.Message),
                    true);
                return result;
            }
            
            result.Result = true;
            return result;
        }

        /// <summary>
        /// Counts distinct ConnectionId values; tables from two or more connections make the query
        /// multi-source.
        /// </summary>
        public bool IsQueryMultiSource()
        {
            return Tables.GroupBy(t => t.ConnectionId).Count() > 1;
        }

        // used for checking recache
        public bool IsSame(QueryObject query)
        {
            // Checks whether a cached result for query can be reused for this one. Reference
            // equality is the fast path.
            if (this == query)
            {
                return true;
            }

            if (query == null)
            {
                return false;
            }

            // The cached query may ask for fewer rows but not more, because a result holding
            // this.MaximumRows rows covers any smaller limit. For example, cached 100 and
            // requested 50 passes, while cached 50 and requested 100 fails. StartIndex must match
            // exactly.
            if (query.StartIndex != StartIndex || Tables.Count != query.Tables.Count || Fields.Count != query.Fields.Count ||
                query.MaximumRows > this.MaximumRows)
            {
                return false;
            }

            // Tables and fields are compared by position, so the same items in a different order
            // count as different queries.
            for (int i = 0; i < Tables.Count; i++)
            {
                if (!Tables[i].IsSame(query.Tables[i]))
                {
                    return false;
                }
            }

            for (int i = 0; i < Fields.Count; i++)
            {
                if (!Fields[i].IsSame(query.Fields[i]))
                {
                    return false; 
                }
            }

            return true;
        }

        /// <summary>
        /// Deep copy through each item's Clone, so edits to the clone do not reach this query's
        /// tables or fields. TableRelations are not copied into the clone.
        /// </summary>
        public QueryObject Clone()
        {
            var cloneQuery = new QueryObject() {MaximumRows = this.MaximumRows, StartIndex = this.StartIndex};
            cloneQuery.Tables.AddRange(Tables.Select(t => t.Clone()).ToArray());
            cloneQuery.Fields.AddRange(Fields?.Select(f => f.Clone()).ToArray());
            cloneQuery.AggregateFields.AddRange(AggregateFields?.Select(f => f.Clone()).ToArray());
            cloneQuery.MainFilterFields.AddRange(MainFilterFields.Select(f => f.Clone()).ToArray());
            return cloneQuery;
        }
    }
}
