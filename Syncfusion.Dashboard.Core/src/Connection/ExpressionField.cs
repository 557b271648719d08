using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Core.Properties;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents a query field expression.
    /// </summary>
    public class ExpressionField : IValidable, ICloneable<ExpressionField>, ISimilarCheckable<ExpressionField>
    {
        /// <summary>
        /// Gets the type of the expression.
        /// </summary>
        public ExpressionType? Type
        {
            // Type is derived from the runtime type of Expression on every read. Null or any other
            // object yields null, which the methods below treat as an expression with no parts.
            get
            {
                if (this.Expression is ValueInfo)
                {
                    return ExpressionType.Value;
                }
                else if (this.Expression is FieldReferenceInfo)
                {
                    return ExpressionType.Field;
                }
                else if (this.Expression is FunctionInfo)
                {
                    return ExpressionType.Function;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the expression.
        /// </summary>
        public object Expression { get; set; }

        /// <summary>
        /// Gets all the <see cref="FieldReferenceInfo"/> instances in the current <see cref="ExpressionField"/>.
        /// </summary>
        public IEnumerable<FieldReferenceInfo> GetAllFieldReferences()
        {
            // A field yields itself and a function yields its nested references. Values, null and
            // unrecognized objects yield nothing.
            if (this.Type == ExpressionType.Field)
            {
                yield return Expression as FieldReferenceInfo;
            }
            else if (this.Type == ExpressionType.Function)
            {
                foreach (var e in (Expression as FunctionInfo).GetAllFieldReferences())
                {
                    yield return e;
                }
            }
        }

        /// <summary>
        /// Gets a <see cref="Boolean"/> value indicating whether the current <see cref="ExpressionField"/> is a aggregate expression.
        /// </summary>
        public bool IsAggregate()
        {
            // The expression counts as aggregate if the top function or any nested one is
            // aggregate. A bare value or field is never aggregate.
            return this.GetAllFunctions().Any(f => f.Type.IsAggregate());
        }

        /// <summary>
        /// Gets a <see cref="Boolean"/> value indicating whether there are any <see cref="FieldReferenceInfo"/>s in the current <see cref="ExpressionField"/>.
        /// </summary>
        public bool HasNonAggregateFieldReference()
        {
            return this.GetAllNonAggregateFieldReferences().Any();
        }

        /// <summary>
        /// Gets all the <see cref="FieldReferenceInfo"/> instances which is not in an aggregate function in the current <see cref="ExpressionField"/>.
        /// </summary>
        public IEnumerable<FieldReferenceInfo> GetAllNonAggregateFieldReferences()
        {
            if (this.Type == ExpressionType.Field)
            {
                yield return Expression as FieldReferenceInfo;
            }
            else if (this.Type == ExpressionType.Function)
            {
                var function = Expression as FunctionInfo;
                // An aggregate function hides every field beneath it. Only non-aggregate functions
                // are searched further.
                if (!function.Type.IsAggregate())
                {
                    foreach (var e in function.GetAllNonAggregateFieldReferences())
                    {
                        yield return e;
                    }
                }
            }
        }

        /// <summary>
        /// Gets all the <see cref="FunctionInfo"/> instances in the current <see cref="ExpressionField"/>.
        /// </summary>
        public IEnumerable<FunctionInfo> GetAllFunctions()
        {
            // The top function comes first, then the functions it reports as nested. Enumeration
            // is lazy, so each call walks the tree again.
            if (this.Type == ExpressionType.Function)
            {
                var function = Expression as FunctionInfo;
                yield return function;
                foreach (var e in function.GetAllFunctions())
                {
                    yield return e;
                }
            }
        }

        /// <summary>
        /// Gets all the <see cref="ValueInfo"/> instances in the current <see cref="ExpressionField"/>.
        /// </summary>
        public IEnumerable<ValueInfo> GetAllVariableReferences()
        {
            // Constant values are skipped, and only values flagged as variables are returned.
            if (this.Type == ExpressionType.Value && (Expression as ValueInfo).IsVariable)
            {
                yield return Expression as ValueInfo;
            }
            else if (this.Type == ExpressionType.Function)
            {
                foreach (var v in (Expression as FunctionInfo).GetAllVariableReferences())
                {
                    yield return v;
                }
            }
        }

        /// <summary>
        /// Creates a copy of the instance.
        /// </summary>
        public ExpressionField Clone()
        {
            // Expression is assigned first so that an unrecognized object, for which Type is null,
            // is carried over by reference. Known kinds are replaced by their own Clone.
            var retVal = new ExpressionField { Expression = this.Expression };
            if (Type != null)
            {
                switch (Type)
                {
                    case ExpressionType.Field:
                        retVal.Expression = (this.Expression as FieldReferenceInfo).Clone();
                        break;
                    case ExpressionType.Function:
                        retVal.Expression = (this.Expression as FunctionInfo).Clone();
                        break;
                    case ExpressionType.Value:
                        retVal.Expression = (this.Expression as ValueInfo).Clone();
                        break;
                    default:
                        break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Gets a <see cref="Boolean"/> value indicating whether the specified <see cref="ExpressionField"/> is the same as the current instance.
        /// </summary>
        /// <param name="expression">A <see cref="ExpressionField"/> to be tested.</param>
        public bool IsSame(ExpressionField expression)
        {
            if (ReferenceEquals(this, expression))
            {
                return true;
            }

            if (expression == null)
            {
                return false;
            }

            // Equal Type means both sides hold the same kind, so the casts below cannot fail.
            if (this.Type != expression.Type)
            {
                return false;
            }

            var value = this.Expression as ValueInfo;
            if (value != null)
            {
                return value.IsSame((ValueInfo)expression.Expression);
            }

            var field = this.Expression as FieldReferenceInfo;
            if (field != null)
            {
                return field.IsSame((FieldReferenceInfo)expression.Expression);
            }

            var function = this.Expression as FunctionInfo;
            if (function != null)
            {
                return function.IsSame((FunctionInfo)expression.Expression);
            }

            // Both sides hold null or an unrecognized object, and they count as the same whatever
            // their content.
            return true;
        }

        /// <summary>
        /// Gets the type of the whole expression field with specified column type and optionally other parameters.
        /// </summary>
        /// <param name="valueType">Type to indicate the expression type in certain situation.</param>
        /// <param name="dashboard">The target <see cref="DashboardContainer"/> instance.</param>
        public SimplifiedDataType GetExpressionType(SimplifiedDataType valueType, DashboardContainer dashboard)
        {
            // A value, and an IF function, take the caller's valueType. A field looks up its data
            // source type, and any other function uses its declared return type.
            if (this.Type != null)
            {
                switch (Type)
                {
                    case ExpressionType.Value:
                        return valueType;
                    case ExpressionType.Field:
                        // Fields not found in the dashboard's data sources fall back to String.
                        return (this.Expression as FieldReferenceInfo).GetFieldReferenceType(dashboard);
                    case ExpressionType.Function:
                        var function = this.Expression as FunctionInfo;
                        if (function.Type == FunctionType.IF)
                        {
                            return valueType;
                        }
                        else
                        {
                            return function.GetFunctionType();
                        }
                }
            }
            return valueType;
        }

        /// <summary>
        /// Gets the type of the whole expression field with specified column type and optionally other parameters.
        /// </summary>
        /// <param name="valueType">Type to indicate the expression type in certain situation.</param>
        public SimplifiedDataType GetExpressionType(SimplifiedDataType valueType)
        {
            // This overload has no Field case, so a field reference returns valueType. MIN and MAX
            // on a Date valueType keep Date instead of the function's declared return type.
            if (this.Type != null)
            {
                switch (Type)
                {
                    case ExpressionType.Value:
                        return valueType;
                    case ExpressionType.Function:
                        var function = this.Expression as FunctionInfo;
                        if (function.Type == FunctionType.IF || (valueType == SimplifiedDataType.Date && (function.Type == FunctionType.MIN || function.Type == FunctionType.MAX)))
                        {
                            return valueType;
                        }
                        else
                        {
                            return function.GetFunctionType();
                        }
                }
            }
            return valueType;
        }

        /// <summary>
        /// Validates the instance according to the current dashboard information.
        /// </summary>
        /// <param name="dashboard">An instance of the <see cref="DashboardContainer"/> class representing the dashboard the instance should be validated with.</param>
        /// <param name="query">A <see cref="QueryObject"/> of the dashboard contains the instance.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dashboard"/> represents a null reference (<see langword="Nothing"/> in Visual Basic).</exception>
        public virtual OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            // A null or non-validable expression gives an error result instead of throwing.
            return (this.Expression as IValidable)?.Validate(dashboard, query) ?? new OperationResult<bool>
            {
                Exception = new Exceptions.DashboardException(Exceptions.DashboardErrorCode.IQ_ValidationError, Resources.Err_ExpressionNullOrBadType, true)
            };
        }
    }
}
