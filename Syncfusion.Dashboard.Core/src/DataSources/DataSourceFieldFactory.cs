using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Dashboard.Core.DataSources
{
    /// <summary>
    /// Class DataSourceFieldFactory
    /// </summary>
    public static class DataSourceFieldFactory
    {
        /// <summary>
        /// Builds the specified dashboard.
        /// </summary>
        /// <param name="dashboard">The dashboard.</param>
        /// <param name="schemaField">The schema field.</param>
        /// <param name="dsTable">The ds table.</param>
        /// <returns>DataSourceField.</returns>
        /// <exception cref="DashboardParameterNullException">schemaField</exception>
        public static DataSourceField Build(
            DashboardContainer dashboard,
            SchemaField schemaField,
            DataSourceTable dsTable)
        {
            // Only the schema field is checked here; a null Table, Category or Schema on it throws
            // further down.
            if (schemaField == null)
                throw new DashboardParameterNullException(nameof(schemaField));

            // Uses the source fields of the first data source whose first connection id matches
            // this schema's connection, and only those, to find name clashes.
            var dataSources = dashboard?.DataSources?.Where(i => i?.ConnectionIds?.FirstOrDefault()?.ToString() == schemaField?.Table?.Category?.Schema?.ConnectionId)?.FirstOrDefault()?.GetAllSourceFields(false);

            var result = new DataSourceField(
                dashboard,
                DataSource.GetTableIdentifier(schemaField.Table.Category.Schema.ConnectionId,
                    schemaField.Table.Id),
                QueryFieldFactory.Build(schemaField, dsTable)
            );

            // When that data source already has a field with this name, an alias adds the table
            // id: "Sales" in table "Orders" becomes "Sales (Orders)". Otherwise the alias is
            // cleared to null.
            result.SourceQueryField.Alias = dataSources != null && dataSources.Any(i => i?.Name == result?.SourceQueryField?.Id) ? result?.SourceQueryField?.Id + " (" + schemaField?.Table?.Id + ")" : null;

            return result;
        }

        /// <summary>
        /// Builds the specified schema fields.
        /// </summary>
        /// <param name="dashboard">The dashboard.</param>
        /// <param name="schemaFields">The schema fields.</param>
        /// <param name="dsTable">The ds table.</param>
        public static IEnumerable<DataSourceField> Build(
            DashboardContainer dashboard,
            IEnumerable<SchemaField> schemaFields,
            DataSourceTable dsTable)
        {
            // Building is deferred until the result is enumerated, and each enumeration builds new
            // fields.
            return schemaFields.Select(f => Build(dashboard, f, dsTable));
        }
    }
}
