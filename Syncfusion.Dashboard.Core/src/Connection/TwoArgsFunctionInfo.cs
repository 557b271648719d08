/*
 * Extends the one-argument function to two and three arguments, each class adding one more
 * argument expression. Each Validate replaces the inherited one instead of calling it: it checks
 * its own arity, null-checks the arguments from Arg1 upward, then validates them in the same order
 * and stops at the first failure. Each collector yields its base class's results first and then
 * its new argument's, so output follows Arg1, Arg2, Arg3. Clone builds an object of the same class
 * with every argument cloned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization.Json;
using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Defines two argument function
    /// </summary>
    public class TwoArgsFunctionInfo : OneArgFunctionInfo
    {
        /// <summary>
        /// Gets the second function argument
        /// </summary>
        public ExpressionField Arg2 { get; set; }

        #region FunctionInfo

        /// <inheritdoc />
        public override OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            var result = new OperationResult<bool>();
            // base.Validate is not called because its IsOneParameter check would reject every
            // two-argument type.
            if (!Type.IsTwoParameters())
            {
                result.Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError,
                    string.Format(CultureInfo.CurrentCulture, Properties.Resources.Err_FunctionShouldHave2ParametersFormat, this.Type), true, null, null);
                return result;
            }

            if (this.Arg1 == null)
            {
                result.Exception = new DashboardParameterNullException("Arg1");
                return result;
            }

            if (this.Arg2 == null)
            {
                result.Exception = new DashboardParameterNullException("Arg2");
                return result;
            }

            // Arg2 is validated only when Arg1 gave no error and a true Result; otherwise Arg1's
            // result is returned and Arg2 is never looked at.
            result = this.Arg1.Validate(dashboard, query);
            if (result.HasError || !result.Result) return result;
            return this.Arg2.Validate(dashboard, query);
        }

        /// <inheritdoc />
        public override IEnumerable<FieldReferenceInfo> GetAllFieldReferences()
        {
            // Arg1's references come through the base class first, then Arg2's. Nothing is
            // deduplicated, so a field used in both arguments is yielded twice.
            foreach (var field in base.GetAllFieldReferences()) yield return field;
            if (this.Arg2 != null)
            {
                foreach (var field in Arg2.GetAllFieldReferences()) yield return field;
            }
        }

        /// <inheritdoc />
        public override IEnumerable<FieldReferenceInfo> GetAllNonAggregateFieldReferences()
        {
            foreach (var field in base.GetAllNonAggregateFieldReferences()) yield return field;
            if (this.Arg2 != null)
            {
                foreach (var field in Arg2.GetAllNonAggregateFieldReferences()) yield return field;
            }
        }

        /// <inheritdoc />
        public override FunctionInfo Clone()
        {
            // Creates a TwoArgsFunctionInfo explicitly, because base.Clone would return a
            // OneArgFunctionInfo without Arg2.
            return new TwoArgsFunctionInfo() { Type = this.Type, Arg1 = this.Arg1?.Clone(), Arg2 = this.Arg2?.Clone() };
        }

        /// <inheritdoc />
        public override IEnumerable<ValueInfo> GetAllVariableReferences()
        {
            foreach (var variable in base.GetAllVariableReferences()) yield return variable;
            if (this.Arg2 != null)
            {
                foreach (var variable in Arg2.GetAllVariableReferences()) yield return variable;
            }
        }

        /// <summary>
        /// Nested functions come in argument order: those under Arg1 through the base class, then
        /// those under Arg2.
        /// </summary>
        internal override IEnumerable<FunctionInfo> GetAllFunctions()
        {
            foreach (var function in base.GetAllFunctions()) yield return function;
            if (this.Arg2 != null)
            {
                foreach (var function in Arg2.GetAllFunctions()) yield return function;
            }
        }
        #endregion
    }

    /// <summary>
    /// Defines three argument function
    /// </summary>
    public class ThreeArgsFunctionInfo : TwoArgsFunctionInfo
    {
        /// <summary>
        /// Gets the function argument
        /// </summary>
        public ExpressionField Arg3 { get; set; }

        #region FunctionInfo

        /// <inheritdoc />
        public override OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            var result = new OperationResult<bool>();
            // Follows the two-argument pattern with one more step: arity first, then each argument
            // checked for null, then each argument validated.
            if (!Type.IsThreeParameters())
            {
                result.Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError,
                    string.Format(CultureInfo.CurrentCulture, Properties.Resources.Err_FunctionShouldHave3ParametersFormat, this.Type), true, null, null);
                return result;
            }

            if (this.Arg1 == null)
            {
                result.Exception = new DashboardParameterNullException("Arg1");
                return result;
            }

            if (this.Arg2 == null)
            {
                result.Exception = new DashboardParameterNullException("Arg2");
                return result;
            }

            if (this.Arg3 == null)
            {
                result.Exception = new DashboardParameterNullException("Arg3");
                return result;
            }

            // Each argument is validated only if the one before it gave no error and a true
            // Result. If Arg2 fails, for example, Arg3 is never validated and Arg2's result is
            // returned.
            result = this.Arg1.Validate(dashboard, query);
            if (result.HasError || !result.Result) return result;
            result = this.Arg2.Validate(dashboard, query);
            if (result.HasError || !result.Result) return result;
            result = this.Arg3.Validate(dashboard, query);
            if (result.HasError || !result.Result) return result;
            result.Result = true;
            return result;
        }

        /// <inheritdoc />
        public override IEnumerable<FieldReferenceInfo> GetAllFieldReferences()
        {
            foreach (var field in base.GetAllFieldReferences()) yield return field;
            if (this.Arg3 != null)
            {
                foreach (var field in Arg3.GetAllFieldReferences()) yield return field;
            }
        }

        /// <inheritdoc />
        public override IEnumerable<FieldReferenceInfo> GetAllNonAggregateFieldReferences()
        {
            foreach (var field in base.GetAllNonAggregateFieldReferences()) yield return field;
            if (this.Arg3 != null)
            {
                foreach (var field in Arg3.GetAllNonAggregateFieldReferences()) yield return field;
            }
        }

        /// <inheritdoc />
        public override FunctionInfo Clone()
        {
            // Builds a ThreeArgsFunctionInfo so that Arg3 is kept, which base.Clone would drop.
            return new ThreeArgsFunctionInfo() { Type = this.Type, Arg1 = this.Arg1?.Clone(), Arg2 = this.Arg2?.Clone(), Arg3 = this.Arg3?.Clone() };
        }

        /// <inheritdoc />
        public override IEnumerable<ValueInfo> GetAllVariableReferences()
        {
            // Variables come in argument order: Arg1 and Arg2 through the base chain, then Arg3.
            foreach (var variable in base.GetAllVariableReferences()) yield return variable;
            if (this.Arg3 != null)
            {
                foreach (var variable in Arg3.GetAllVariableReferences()) yield return variable;
            }
        }

        internal override IEnumerable<FunctionInfo> GetAllFunctions()
        {
            foreach (var function in base.GetAllFunctions()) yield return function;
            if (this.Arg3 != null)
            {
                foreach (var function in Arg3.GetAllFunctions()) yield return function;
            }
        }
        #endregion
    }
}
