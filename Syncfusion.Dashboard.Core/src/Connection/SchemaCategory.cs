/*
 * Groups schema tables under a ConnectionSchema, and constructing a category adds it to the
 * schema's Categories. SchemaTable's constructor likewise adds each table to this category's
 * Tables. Lookups upper-case both ids with ToUpperInvariant, so they ignore case, and a null query
 * id never matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core.Connection
{
    public class SchemaCategory
    {
        #region ctor

        public SchemaCategory(ConnectionSchema schema)
        {
            // Throws before the Add, so a null schema never registers. Each construction appends
            // with no duplicate check.
            this.Schema = schema ?? throw new DashboardParameterNullException(nameof(schema));

            schema.Categories.Add(this);
        }

        #endregion

        #region Properties

        private Lazy<List<SchemaTable>> tables = new Lazy<List<SchemaTable>>();

        public ConnectionSchema Schema { get; private set; }

        public string Id { get; set; }

        public List<SchemaTable> Tables => this.tables.Value;

        #endregion

        #region Methods

        public bool ExistsTable(string id)
        {
            return this.Tables.Any(t => t.Id.ToUpperInvariant() == id?.ToUpperInvariant());
        }

        public bool ExistsField(string tableId, string fieldId)
        {
            return this.Tables.Any(t => t.Id.ToUpperInvariant() == tableId?.ToUpperInvariant() && t.Fields.Any(f => f.Id.ToUpperInvariant() == fieldId?.ToUpperInvariant()));
        }

        public SchemaTable GetTable(string tableId)
        {
            return this.Tables.FirstOrDefault(t => t.Id.ToUpperInvariant() == tableId?.ToUpperInvariant());
        }

        #endregion
    }
}
