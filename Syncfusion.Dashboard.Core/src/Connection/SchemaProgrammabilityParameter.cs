/*
 * A typed parameter of a SchemaProgrammabilityTable. Its constructor rejects a null table and
 * appends the parameter to the table's Parameters without a duplicate check, so each new instance
 * registers itself.
 */
using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core.Connection
{
    public class SchemaProgrammabilityParameter
    {
        #region ctor

        public SchemaProgrammabilityParameter(SchemaProgrammabilityTable table)
        {
            this.Table = table ?? throw new DashboardParameterNullException(nameof(table));

            table.Parameters.Add(this);
        }

        #endregion

        #region Properties

        public SchemaProgrammabilityTable Table { get; private set; }

        public string Id { get; set; }

        public DataTypeInfo Type { get; set; }

        #endregion
    }
}
