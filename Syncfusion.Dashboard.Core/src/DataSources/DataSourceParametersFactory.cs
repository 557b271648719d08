/*
 * Maps schema-level programmability parameters into data-source parameters bound to a dashboard,
 * each keyed by DataSource.GetTableIdentifier of its schema's connection id and its table id.
 */
namespace Syncfusion.Dashboard.Core.DataSources
{
    using System.Collections.Generic;
    using System.Linq;
    using Syncfusion.Dashboard.Core.Connection;

    public static class DataSourceParametersFactory
    {
        /// <summary>
        /// Build
        /// </summary>
        public static IEnumerable<DataSourceProgrammabilityParameter> Build(DashboardContainer dashboard, IEnumerable<SchemaProgrammabilityParameter> schemaParameters)
        {
            if (schemaParameters == null)
            {
                // A null input yields an empty list instead of null, so callers can pass the
                // result straight to AddRange.
                return new List<DataSourceProgrammabilityParameter>();
            }

            // The projection is deferred: parameter objects are created when the sequence is
            // enumerated, and created again on each enumeration.
            var parameters = schemaParameters.Select(p => new DataSourceProgrammabilityParameter(dashboard)
            {
                Id = p.Id,
                TableIdentifier = DataSource.GetTableIdentifier(p.Table.Category.Schema.ConnectionId, p.Table.Id),
                Type = p.Type,
            });
            return parameters;
        }
    }
}
