/*
 * A schema table that also carries a programmability id, its kind and a parameter list. The base
 * constructor registers it in the category's Tables, and parameters add themselves here when they
 * are constructed.
 */
using System;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Core.Connection
{
    public class SchemaProgrammabilityTable : SchemaTable
    {
        #region ctor

        public SchemaProgrammabilityTable(SchemaCategory category) : base(category)
        {
        }

        #endregion

        #region Properties

        private Lazy<List<SchemaProgrammabilityParameter>> parameters = new Lazy<List<SchemaProgrammabilityParameter>>();

        public string ProgrammabilityId { get; set; }

        public ProgrammabilityType Type { get; set; }

        public List<SchemaProgrammabilityParameter> Parameters => this.parameters.Value;

        #endregion

    }
}
