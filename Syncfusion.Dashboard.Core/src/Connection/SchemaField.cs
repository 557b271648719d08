/*
 * A typed column of a SchemaTable. Its constructor rejects a null table and appends the field to
 * that table's Fields, so creating the field is enough to register it.
 */
using System;
using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core.Connection
{
    public class SchemaField
    {
        #region ctor

        public SchemaField(SchemaTable table)
        {
            this.Table = table ?? throw new DashboardParameterNullException(nameof(table));

            table.Fields.Add(this);
        }

        #endregion

        #region Properties

        public SchemaTable Table { get; private set; }

        public string Id { get; set; }

        public DataTypeInfo Type { get; set; }

        #endregion
    }
}
