/*
 * Turns a data source and a chosen set of its fields into a QueryObject. Build creates query
 * tables for the source's tables, turns each chosen field into a query field tagged with its data
 * source field id, adds the source's filtered main filters as non-result fields, and copies the
 * table relations. The overload that takes aggregated fields then fills AggregateFields the same
 * way. The private helpers look up tables by identifier or order tables by a condition the caller
 * supplies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Syncfusion.Dashboard.Core.DataSources;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Class used for building a <see cref="QueryObject"/> from a <see cref="DataSource"/>.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
         Justification = "Decomposed already.")]
    public static class QueryObjectFactory 
    {
        /// <summary>
        /// Builds a <see cref="QueryObject"/> from the specified <see cref="DataSource"/>.
        /// </summary>
        /// <param name="source">The <see cref="DataSource"/>.</param>
        /// <param name="datasourceFields">The general data source fields.</param>
        /// <param name="maxRows">The maximize number of rows to return (-1 for undefined).</param>
        /// <returns>QueryObject.</returns>
        public static QueryObject Build(DataSource source, IEnumerable<DataSourceField> datasourceFields, 
            int maxRows = int.MaxValue, int startIndex = 0)
        {
            // Tables come from the whole data source (see GetUsedTables), not from the chosen
            // fields.
            List<QueryTable> tables = GetQueryTables(source, datasourceFields);

            // Paging values are stored as given. With the defaults the query starts at index 0,
            // and the row cap is int.MaxValue.
            var query = new QueryObject() { MaximumRows = maxRows, StartIndex = startIndex };
            query.Fields.AddRange(GetQueryFields(datasourceFields));
            query.Tables.AddRange(tables);
            // Only main filters whose source field has a filter are kept. Each one is cloned and
            // marked as not in the result, so GetFieldsInResult leaves it out. The clones are then
            // ordered by their Filter.IndexOrder: filters with IndexOrder 2 and 0 end up in the
            // order 0, 2.
            query.MainFilterFields.AddRange(source.MainFilters.Where(f => f.SourceQueryField.HasFilter)
                .Select(f =>
                {
                    var field = f.SourceQueryField.Clone();
                    field.IsInResult = false;
                    field.ParentFieldId = f.ParentFieldId;
                    return field;
                })
                .OrderBy(f => f.Filter.IndexOrder)
                .ToArray());
            // Relations are taken from the source in the source's order.
            query.TableRelations.AddRange(source.TableRelations);
            return query;
        }

        /// <summary>
        /// Builds a <see cref="QueryObject"/> from the specified <see cref="DataSource"/>.
        /// </summary>
        /// <param name="source">The <see cref="DataSource"/>.</param>
        /// <param name="datasourceFields">The general data source fields.</param>
        /// <param name="maxRows">The maximize number of rows to return (-1 for undefined).</param>
        /// <param name="aggregatedFields">The aggregated fields. Used when aggregating something, e.g. drill down (it can be null).</param>
        /// <returns>QueryObject.</returns>
        public static QueryObject Build(DataSource source, IEnumerable<DataSourceField> datasourceFields,
            int maxRows, int startIndex, IEnumerable<DataSourceField> aggregatedFields)
        {
            // All base steps run first, so AggregateFields is filled after Fields, Tables and
            // MainFilterFields.
            var query = Build(source, datasourceFields, maxRows, startIndex);

            // used when aggregating something, e.g. drill down
            if (aggregatedFields != null)
            {
                // A null aggregatedFields leaves AggregateFields empty. Aggregated fields get the
                // same id and unique column name handling as result fields.
                query.AggregateFields.AddRange(GetQueryFields(aggregatedFields));
            }

            return query;
        }

        private static IEnumerable<QueryField> GetQueryFields(IEnumerable<DataSourceField> dataSourceFields)
        {
            // The projection is deferred: the clones are made when the caller enumerates the
            // sequence, and AddRange enumerates it once. UniqueColumnName falls back to the data
            // source field id, so a field with Id "f1" and no unique column name gets "f1".
            return dataSourceFields.Select(f =>
                                              {
                                                  var queryField = f.SourceQueryField.Clone();

                                                  queryField.DataSourceFieldId = f.Id;
                                                  queryField.UniqueColumnName = f.UniqueColumnName ?? f.Id;
                                                  queryField.ParentFieldId = f.ParentFieldId;

                                                  return queryField;
                                              });
        }

        private static List<QueryTable> GetQueryTables(DataSource source, IEnumerable<DataSourceField> queryFields)
        {
            IEnumerable<DataSourceTable> usedTables = GetUsedTables(source, queryFields);

            // ToArray makes the factory run once per table, so the ordering step, which enumerates
            // the tables twice, sees the same instances both times.
            IEnumerable<QueryTable> queryTables = usedTables.Select(t => QueryTableFactory.Build(source.Dashboard, t)).ToArray();

            var tables = GetTablesOrderedByJoin(queryTables);
            return tables;
        }

        /// <summary>
        /// The result is the first table followed by the remaining tables in input order. Except
        /// also drops any repeated table. An empty input gives an empty list.
        /// </summary>
        private static List<QueryTable> GetTablesOrderedByJoin(IEnumerable<QueryTable> tables)
        {
            var tablesSorted = new List<QueryTable>();
            QueryTable first = tables.FirstOrDefault();
            if (first != null)
            {
                tablesSorted.Add(first);
                QueryTable[] others = tables.Except(tablesSorted).ToArray();
                if (others.Any())
                {
                    tablesSorted.AddRange(others);
                }
            }

            return tablesSorted;
        }

        /// <summary>
        /// Orders tables recursively. It picks the first table in tables that satisfies condition
        /// against the already placed set source, appends it, and recurses on the rest with source
        /// extended by that table. For A, B, C, where only B passes at first and A passes once B is
        /// placed, the result starts B, A. Recursion ends when no table passes, so tables that
        /// never pass are not in the result.
        /// </summary>
        private static IEnumerable<QueryTable> GetOrderedTableByCondition(IEnumerable<QueryTable> tables,
            IEnumerable<QueryTable> source, Func<QueryTable, IEnumerable<QueryTable>, bool> condition)
        {
            var tableOrdered = new List<QueryTable>();
            if (tables != null && tables.Any())
            {
                QueryTable top = tables.FirstOrDefault(
                    ta => condition(ta, source));
                if (top != null)
                {
                    tableOrdered.Add(top);

                    var testedTable = source.Union(tableOrdered).ToArray();
                    var untestedTable = tables.Except(tableOrdered).ToArray();

                    tableOrdered.AddRange(GetOrderedTableByCondition(untestedTable, testedTable, condition));
                }
            }

            return tableOrdered;
        }

        /// <summary>
        /// Returns every table of the source, with duplicates removed by the HashSet.
        /// </summary>
        private static IEnumerable<DataSourceTable> GetUsedTables(DataSource source, IEnumerable<DataSourceField> fields)
        {
            var result = new HashSet<DataSourceTable>();
            source.Tables.ForEach(i => result.Add(i));

            return result;
        }

        /// <summary>
        /// Matches on the identifier built from the reference's connection id and table id. Returns
        /// null if either argument is null or no table matches.
        /// </summary>
        private static DataSourceTable GetTableFromFieldReference(FieldReferenceInfo fieldInfo, DataSource source)
        {
            if (source != null && fieldInfo != null)
            {
                return source.Tables.FirstOrDefault(t =>
                    t.TableIdentifier == DataSource.GetTableIdentifier(fieldInfo.ConnectionId, fieldInfo.TableId));
            }

            return null;
        }

        /// <summary>
        /// Uses the same identifier match as GetTableFromFieldReference.
        /// </summary>
        private static DataSourceTable GetTableFromFieldReferenceForJoin(FieldReferenceInfo fieldInfo, DataSource source)
        {
            if (source != null && fieldInfo != null)
            {
                return source.Tables.FirstOrDefault(t =>
                    t.TableIdentifier == DataSource.GetTableIdentifier(fieldInfo.ConnectionId, fieldInfo.TableId));
            }

            return null;
        }

        /// <summary>
        /// Compares identifiers case-insensitively through ToUpperInvariant. A null or empty id
        /// returns null without searching.
        /// </summary>
        private static DataSourceTable GetTableFromFullId(DataSource source, string tableFullId)
        {
            if (source != null && !string.IsNullOrEmpty(tableFullId))
            {
                return source.Tables.FirstOrDefault(t => t.TableIdentifier.ToUpperInvariant() == tableFullId.ToUpperInvariant());
            }

            return null;
        }
    }
}
