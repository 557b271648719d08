/*
 * Describes a table referenced by a dashboard query and builds one from a data source table.
 * QueryTableFactory.Build picks the query type from the source table's runtime type.
 * Programmability sources become QueryProgrammabilityTable with declaration fields and parameters
 * copied across. Custom-query sources become CustomQueryTable, and every other source becomes a
 * plain QueryTable. Validate checks Id, then ConnectionId, then that the connection exists, and
 * stops at the first failure with the exception set. IsSame compares only connection and id, so
 * tables that differ in schema or table name still count as the same.
 */
using Syncfusion.Dashboard.Core.Exceptions;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Core.DataSources;
using System;
using System.Globalization;

namespace Syncfusion.Dashboard.Core.Connection
{
    public class QueryTable : IValidable, ISimilarCheckable<QueryTable>
    {
        #region ctor

        public QueryTable(DashboardContainer dashboard)
        {
            this.Dashboard = dashboard;
        }

        #endregion

        #region Properties

        protected DashboardContainer Dashboard { get; }

        public string Id { get; set; }

        public string SchemaName { get; set; }

        public string TableName { get; set; }

        public string ConnectionId { get; set; }

        #endregion

        #region Methods

        public virtual OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            var result = new OperationResult<bool>();

            if (string.IsNullOrWhiteSpace(Id))
            {
                result.Exception = new DashboardParameterNullException(nameof(Id));
                // Returning here leaves Result at false, so callers must look at Exception to
                // learn why.
                return result;
            }

            if (string.IsNullOrWhiteSpace(ConnectionId))
            {
                result.Exception = new DashboardParameterNullException(nameof(ConnectionId));
                return result;
            }

            // Reads the Dashboard stored by the constructor; the dashboard parameter is not used.
            // A null Connections collection gives null, which is not true, so it is reported as
            // connection not found.
            if (Dashboard.Connections?.Exists(ConnectionId) != true)
            {
                result.Exception = new DashboardException(DashboardErrorCode.IQ_ConnectionNotFound, string.Format(CultureInfo.CurrentCulture, Properties.Resources.Err_ConnectionNotFoundFormat, ConnectionId));
                return result;
            }

            result.Result = true;

            return result;
        }

        public bool IsSame(QueryTable table)
        {
            if (this == table)
            {
                return true;
            }

            if (table == null)
            {
                return false;
            }

            // Ordinal string comparison, so ids that differ only in case are different tables,
            // unlike SchemaCategory's case-insensitive lookups.
            if (this.ConnectionId != table.ConnectionId || this.Id != table.Id)
            {
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Id, SchemaName, TableName and ConnectionId are copied to the clone.
        /// </summary>
        public virtual QueryTable Clone()
        {
            // The clone shares the same DashboardContainer reference as the original.
            return new QueryTable(this.Dashboard)
            {
                Id = this.Id,
                SchemaName = this.SchemaName,
                TableName = this.TableName,
                ConnectionId = this.ConnectionId
            };
        }
    }

    public static class QueryTableFactory
    {
        /// <summary>
        /// Throws only for a null source table; the dashboard is passed through unchecked.
        /// </summary>
        public static QueryTable Build(DashboardContainer dashboard, DataSourceTable sourceTable)
        {
            if (sourceTable == null)
            {
                throw new DashboardParameterNullException(nameof(sourceTable));
            }

            QueryTable table = null;

            if (sourceTable is DataSourceProgrammabilityTable programmabilitySourceTable)
            {
                var programmabilityTable = new QueryProgrammabilityTable(dashboard)
                {
                    Id = programmabilitySourceTable.Id,
                    SchemaName = programmabilitySourceTable.Schema,
                    TableName = programmabilitySourceTable.Name,
                    ConnectionId = programmabilitySourceTable.ConnectionId,
                    ProgrammabilityId = programmabilitySourceTable.ProgrammabilityId,
                    Type = programmabilitySourceTable.Type
                };
                programmabilityTable.DeclarationFields.AddRange(BuildDeclarationFields(programmabilitySourceTable.Fields));
                // ToList runs the projection at once, so each parameter's Value goes through its
                // own Clone call here.
                programmabilityTable.Parameters.AddRange(BuildQueryParameters(programmabilitySourceTable.Parameters).ToList());
                table = programmabilityTable;
            }
            else if (sourceTable is DataSourceCustomQueryTable customQuerySourceTable)
            {
                // Custom-query tables get no schema or table name, only id, connection and query
                // text.
                table = new CustomQueryTable(dashboard)
                {
                    Id = customQuerySourceTable.Id,
                    ConnectionId = customQuerySourceTable.ConnectionId,
                    CustomQuery = customQuerySourceTable.CustomQuery
                };
            }
            else
            {
                // Fallback for any other source table type, including the base DataSourceTable.
                table = new QueryTable(dashboard)
                {
                    Id = sourceTable.Id,
                    TableName = sourceTable.Name,
                    SchemaName = sourceTable.Schema,
                    ConnectionId = sourceTable.ConnectionId
                };
            }

            return table;
        }

        /// <summary>
        /// A null field list yields an empty list. Otherwise each field becomes a declaration keyed
        /// by its SourceQueryField's Id and carrying the field's type. The Select is deferred, so
        /// it runs when AddRange enumerates it, and a field with a null SourceQueryField throws at
        /// that moment.
        /// </summary>
        private static IEnumerable<QueryDeclarationField> BuildDeclarationFields(IEnumerable<DataSourceField> fields)
        {
            if (fields == null)
            {
                return new List<QueryDeclarationField>();
            }
            return fields.Select(f => new QueryDeclarationField()
            {
                Id = f.SourceQueryField.Id,
                Type = f.Type
            });
        }

        /// <summary>
        /// A null parameter list yields an empty list. Otherwise each parameter keeps its Id, Type
        /// and IsNull flag, and its Value goes through Clone. A null Value throws when ToList runs
        /// the projection.
        /// </summary>
        private static IEnumerable<QueryProgrammabilityParameter> BuildQueryParameters(IEnumerable<DataSourceProgrammabilityParameter> parameters)
        {
            if (parameters == null)
            {
                return new List<QueryProgrammabilityParameter>();
            }
            return parameters.Select(p => new QueryProgrammabilityParameter()
            {
                Id = p.Id,
                Value = p.Value.Clone(),
                Type = p.Type,
                IsNull = p.IsNull
            });
        }
    }
}
