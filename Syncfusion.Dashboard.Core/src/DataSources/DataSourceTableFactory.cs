/*
 * Converts a schema table from a connection into the matching data-source table type. It copies
 * the name, connection id, schema and fields, then sets sharing, source id and alias on the
 * result.
 */
namespace Syncfusion.Dashboard.Core.DataSources
{
    using System;

    using Syncfusion.Dashboard.Core.Connection;
    using Syncfusion.Dashboard.Core.Exceptions;

    public static class DataSourceTableFactory
    {
        public static DataSourceTable Build(DashboardContainer dashboard, SchemaTable table, string tableId, bool? isShared, string sourceId, string alias = null)
        {
            if (table == null)
            {
                // A null schema table is reported as a DashboardException naming the parameter.
                throw new DashboardException(DashboardErrorCode.IQ_ParameterNullOrEmpty, nameof(table), true);
            }

            DataSourceTable dsTable = null;

            if (table is SchemaProgrammabilityTable progTable)
            {
                // Programmability tables take their Id from the schema table and do not use
                // tableId. Stored procedures are named by ProgrammabilityId, functions by the
                // table Id.
                dsTable = new DataSourceProgrammabilityTable(dashboard, progTable.ProgrammabilityId, progTable.Id)
                {
                    Name = progTable.Type == ProgrammabilityType.StoredProcedure ? progTable.ProgrammabilityId : progTable.Id,
                    Type = progTable.Type,
                    ConnectionId = table.Category.Schema.ConnectionId,
                    Schema = table.Schema
                };

                (dsTable as DataSourceProgrammabilityTable).Parameters.AddRange(DataSourceParametersFactory.Build(dashboard, progTable.Parameters));
            }
            else if (table.Category.Id.Equals("Views"))
            {
                // Only a category id exactly equal to "Views" (case-sensitive) produces a view
                // table; every other category produces a plain table.
                dsTable = new DataSourceViewTable(tableId)
                {
                    Name = table.Id,
                    ConnectionId = table.Category.Schema.ConnectionId,
                    Schema = table.Schema
                };
            }
            else
            {
                dsTable = new DataSourceTable(tableId)
                {
                    Name = table.Id,
                    ConnectionId = table.Category.Schema.ConnectionId,
                    Schema = table.Schema
                };
            }
            // Fields are built after the concrete table is chosen, so each field is created with
            // the final table.
            dsTable.Fields.AddRange(DataSourceFieldFactory.Build(dashboard, table.Fields, dsTable));
            // A null isShared counts as not shared.
            dsTable.IsShared = isShared.HasValue ? isShared.Value : false;
            dsTable.SourceId = sourceId;
            dsTable.Alias = alias;
            return dsTable;
        }            
    }
}
