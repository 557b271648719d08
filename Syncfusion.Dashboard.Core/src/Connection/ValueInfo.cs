/*
 * Holds either a literal string or, when IsVariable is set, the id of a variable, both in the same
 * Value property. HasValue counts only literals, and Validate only requires an id for variable
 * references. Clone and IsSame work on just these two properties.
 */
using System.Runtime.Serialization.Json;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Variable;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Value info
    /// </summary>
    public class ValueInfo : IValue, IValidable, ICloneable<ValueInfo>, ISimilarCheckable<ValueInfo>
    {
        /// <summary>
        /// Gets or sets a value whether <see cref="Value"/> is variable id.
        /// </summary>
        public bool IsVariable { get; set; }

        /// <summary>
        /// Gets or sets the value or value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Create <see cref="ValueInfo"/> from variable.
        /// </summary>
        /// <param name="variable">Variable</param>
        /// <returns>Value info</returns>
        public static ValueInfo FromVariable(VariableParameter variable)
        {
            // A null variable gives IsVariable true with a null Value, which Validate then reports
            // as a missing Value.
            return new ValueInfo() { IsVariable = true, Value = variable?.Id };
        }

        #region IValue

        /// <inheritdoc/>
        public bool HasValue(DashboardContainer dashboard)
        {
            // A variable reference reports no value even when an id is set. A literal reports a
            // value even when it is empty, because only null is tested.
            return this.Value != null && !this.IsVariable;
        }
        #endregion

        #region IValidable

        /// <inheritdoc/>
        public OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            var result = new OperationResult<bool>();
            // Only variable references are checked here; a literal passes even when Value is null
            // or empty.
            if (this.IsVariable && string.IsNullOrEmpty(this.Value))
            {
                result.Exception = new DashboardParameterNullException("Value");
                return result;
            }

            result.Result = true;
            return result;
        }
        #endregion

        #region ICloneable<ValueInfo>

        /// <inheritdoc/>
        public ValueInfo Clone()
        {
            // Both properties are a bool and an immutable string, so the copy shares no mutable
            // state with the original.
            return new ValueInfo() { IsVariable = this.IsVariable, Value = this.Value };
        }
        #endregion

        #region ISimilarCheckable<ValueInfo>

        /// <inheritdoc/>
        public bool IsSame(ValueInfo value)
        {
            // The same instance counts as similar without any comparison, and a null argument
            // never does. Otherwise both properties must match, with Value compared by ordinal
            // string equality, so two null values match.
            if (ReferenceEquals(this, value)) return true;
            if (value == null) return false;
            return Value == value.Value && IsVariable == value.IsVariable;
        }
        #endregion
    }
}
