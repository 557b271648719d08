/*
 * A table in a schema category that adds itself to the category's Tables on construction. Its
 * fields add themselves to Fields in the same way.
 */
using System;
using System.Collections.Generic;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core.Connection
{
    public class SchemaTable
    {
        #region ctor

        public SchemaTable(SchemaCategory category)
        {
            this.Category = category ?? throw new DashboardParameterNullException(nameof(category));

            category.Tables.Add(this);
        }

        #endregion

        #region Properties

        private Lazy<List<SchemaField>> fields = new Lazy<List<SchemaField>>();

        /// <summary>
        /// Recomputed on each read from the owning schema's ConnectionId and this table's Id,
        /// through DataSource.GetTableIdentifier.
        /// </summary>
        public string TableIdentifier => DataSource.GetTableIdentifier(this.Category.Schema.ConnectionId, this.Id);

        public SchemaCategory Category { get; private set; }

        public string Id { get; set; }

        public string Schema { get; set; }

        public List<SchemaField> Fields { get => this.fields.Value; }

        #endregion
    }
}
