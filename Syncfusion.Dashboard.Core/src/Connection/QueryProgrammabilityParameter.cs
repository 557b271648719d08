/*
 * Describes one parameter passed to a programmability table: an id, a type, a value and a null
 * flag. Clone builds an equivalent parameter and keeps a null Type or Value as null. Validate
 * reports the first missing part before handing off to the value's own check.
 */
using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core.Connection
{
    public class QueryProgrammabilityParameter : IValidable
    {
        public string Id { get; set; }

        public ValueInfo Value { get; set; }

        public DataTypeInfo Type { get; set; }
        
        public bool IsNull { get; set; }

        public QueryProgrammabilityParameter Clone()
        {
            return new QueryProgrammabilityParameter
            {
                Id = this.Id,
                Type = this.Type?.Clone(),
                Value = this.Value?.Clone(),
                IsNull = this.IsNull,
            };
        }

        /// <summary>
        /// Checks run in the order Id, Type, Value, then the value's own validation. The exception
        /// from the first failure is returned, and Result stays false in that case.
        /// </summary>
        public OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            var result = new OperationResult<bool>();

            if (string.IsNullOrEmpty(Id))
            {
                result.Exception = new DashboardParameterNullException(nameof(Id));
                return result;
            }

            if (Type == null)
            {
                result.Exception = new DashboardParameterNullException(nameof(Type));
                return result;
            }

            if (Value == null)
            {
                result.Exception = new DashboardParameterNullException(nameof(Value));
                return result;
            }

            var valueResult = Value.Validate(dashboard, query);
            if (valueResult.HasError)
            {
                result.Exception = valueResult.Exception;
                return result;
            }

            result.Result = true;
            return result;
        }
    }
}
