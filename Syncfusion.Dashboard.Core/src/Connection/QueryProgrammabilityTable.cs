/*
 * A query table backed by a programmability object, carrying its id, type, declaration fields and
 * parameters. Validate adds checks on top of the base table check. Clone copies the inherited
 * identity properties and clones both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core.Connection
{
    public class QueryProgrammabilityTable : QueryTable
    {
        /// <summary>
        /// Both lists are created on first access and are never null, so callers can add to them
        /// directly.
        /// </summary>
        private readonly Lazy<List<QueryProgrammabilityParameter>> parameters = new Lazy<List<QueryProgrammabilityParameter>>();
        private readonly Lazy<List<QueryDeclarationField>> declarationFields = new Lazy<List<QueryDeclarationField>>();

        public QueryProgrammabilityTable(DashboardContainer dashboard) : base(dashboard) 
        { 
            
        }
        public string ProgrammabilityId { get; set; }

        public ProgrammabilityType Type { get; set; }

        public List<QueryDeclarationField> DeclarationFields => declarationFields.Value;

        public List<QueryProgrammabilityParameter> Parameters => parameters.Value;

        public override OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            OperationResult<bool> result = base.Validate(dashboard, query);
            // The extra checks run only when the base check passed; otherwise the base result is
            // returned unchanged.
            if (result.Result)
            {
                if (string.IsNullOrEmpty(ProgrammabilityId))
                {
                    result.Result = false;
                    result.Exception = new DashboardParameterNullException(nameof(ProgrammabilityId));
                    return result;
                }

                // Parameters are checked in list order. Validation stops at the first parameter
                // whose result has an error, and that exception is copied into the table's result.
                foreach (var p in Parameters)
                {
                    var pResult = p.Validate(dashboard, query);
                    if (pResult.HasError)
                    {
                        result.Result = false;
                        result.Exception = pResult.Exception;
                        return result;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Only Id, SchemaName, TableName, ConnectionId, Type and ProgrammabilityId are copied as
        /// properties. Declaration fields and parameters are added as clones, one per item.
        /// </summary>
        public override QueryTable Clone()
        {
            var table = new QueryProgrammabilityTable(this.Dashboard)
            {
                Id = this.Id,
                SchemaName = this.SchemaName,
                TableName = this.TableName,
                ConnectionId = this.ConnectionId,
                Type = this.Type,
                ProgrammabilityId = this.ProgrammabilityId,
            };

            table.DeclarationFields.AddRange(this.DeclarationFields?.Select(df => df.Clone()));
            table.Parameters.AddRange(this.Parameters?.Select(p => p.Clone()));

            return table;
        }
    }
}
