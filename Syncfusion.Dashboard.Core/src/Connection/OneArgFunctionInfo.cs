/*
 * Represents a function call with one argument expression, and routes validation and the
 * collection of fields, variables and nested functions through that argument. Validation checks,
 * in order, that the type takes exactly one parameter, that Arg1 is set, and then hands back
 * Arg1's own result. The collectors are lazy iterators that yield nothing while Arg1 is null; the
 * two- and three-argument classes extend them by yielding these results first.
 */
using Syncfusion.Dashboard.Core.Exceptions;
using System.Globalization;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Defines one argument function
    /// </summary>
    public class OneArgFunctionInfo : FunctionInfo
    {
        /// <summary>
        /// Gets the function argument
        /// </summary>
        public ExpressionField Arg1 { get; set; }

        #region FunctionInfo

        /// <inheritdoc />
        public override OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            var result = new OperationResult<bool>();
            // The type is checked before the argument, so a type of another arity stored in this
            // class fails even when Arg1 is valid. Only Exception is set on the returned result.
            if (!Type.IsOneParameter())
            {
                result.Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError,
                    string.Format(CultureInfo.CurrentCulture, Properties.Resources.Err_FunctionShouldHave1ParameterFormat, this.Type), true, null, null);
                return result;
            }

            if (Arg1 == null)
            {
                result.Exception = new DashboardParameterNullException("Arg1");
                return result;
            }
            // Arg1's result is returned unchanged, so its error and its Result become this
            // function's.
            return Arg1.Validate(dashboard, query);
        }

        /// <inheritdoc />
        public override System.Collections.Generic.IEnumerable<FieldReferenceInfo> GetAllFieldReferences()
        {
            if (this.Arg1 != null)
            {
                foreach (var field in Arg1.GetAllFieldReferences())
                {
                    yield return field;
                }
            }
        }

        /// <inheritdoc />
        public override System.Collections.Generic.IEnumerable<ValueInfo> GetAllVariableReferences()
        {
            if (this.Arg1 != null)
            {
                foreach (var variable in Arg1.GetAllVariableReferences())
                {
                    yield return variable;
                }
            }
        }

        /// <inheritdoc />
        public override System.Collections.Generic.IEnumerable<FieldReferenceInfo> GetAllNonAggregateFieldReferences()
        {
            if (this.Arg1 != null)
            {
                foreach (var field in Arg1.GetAllNonAggregateFieldReferences())
                {
                    yield return field;
                }
            }
        }

        public override FunctionInfo Clone()
        {
            // Builds a new OneArgFunctionInfo with the same Type and the result of Arg1.Clone(); a
            // null Arg1 stays null through ?. . Subclasses override this so that their extra
            // arguments are carried over too.
            return new OneArgFunctionInfo() { Type = this.Type, Arg1 = this.Arg1?.Clone() };
        }

        internal override System.Collections.Generic.IEnumerable<FunctionInfo> GetAllFunctions()
        {
            if (this.Arg1 != null)
            {
                foreach (var function in Arg1.GetAllFunctions())
                {
                    yield return function;
                }
            }
        }
        #endregion
    }
}
