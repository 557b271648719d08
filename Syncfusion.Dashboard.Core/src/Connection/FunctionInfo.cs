using System;
using System.Collections.Generic;
using System.Globalization;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Properties;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents a function with table field or written value as its parameter.
    /// </summary>
    public class FunctionInfo : IValidable, ICloneable<FunctionInfo>, ISimilarCheckable<FunctionInfo>
    {
        /// <summary>
        /// Gets or sets the function type.
        /// </summary>
        public FunctionType Type { get; set; }

        /// <summary>
        /// Builds a <see cref="FunctionInfo"/> instance according to the specified <see cref="FunctionType"/> value.
        /// </summary>
        /// <param name="type">The specified <see cref="FunctionType"/> value.</param>
        public static FunctionInfo Build(FunctionType type)
        {
            // The class is chosen by parameter count so that the matching number of argument slots
            // exists. A count of 5 maps to the one-argument class. Any count not listed gets the
            // plain class with no arguments.
            var count = type.ParameterCount();
            switch (count)
            {
                case 0:
                    return new FunctionInfo { Type = type };
                case 1:
                    return new OneArgFunctionInfo { Type = type };
                case 2:
                    return new TwoArgsFunctionInfo { Type = type };
                case 3:
                    return new ThreeArgsFunctionInfo { Type = type };
                case 5:
                    return new OneArgFunctionInfo { Type = type };
                default:
                    return new FunctionInfo { Type = type };
            }
        }

        /// <summary>
        /// Creates a copy of the instance.
        /// </summary>
        public virtual FunctionInfo Clone()
        {
            return new FunctionInfo { Type = this.Type };
        }

        /// <summary>
        /// Validates the instance according to the current dashboard information.
        /// </summary>
        /// <param name="dashboard">An instance of the <see cref="DashboardContainer"/> class representing the dashboard the instance should be validated with.</param>
        /// <param name="query">A <see cref="QueryObject"/> of the dashboard contains the instance.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dashboard"/> represents a null reference (<see langword="Nothing"/> in Visual Basic).</exception>
        public virtual OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            var retVal = new OperationResult<bool>();
            // The plain class has no argument slots, so any function type that takes parameters
            // fails validation here.
            if (!this.Type.IsNoParameter())
            {
                retVal.Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, string.Format(CultureInfo.CurrentCulture, Resources.Err_FunctionShouldHaveNoParameterFormat, this.Type), true);
                return retVal;
            }

            retVal.Result = true;
            return retVal;
        }

        internal SimplifiedDataType GetFunctionType()
        {
            // The return type comes from the function type alone, not from any argument.
            return this.Type.GetReturnType();
        }

        /// <summary>
        /// Gets all the <see cref="FieldReferenceInfo"/> instances in the current object.
        /// </summary>
        public virtual IEnumerable<FieldReferenceInfo> GetAllFieldReferences()
        {
            // A function without arguments has nothing nested, so this and the walks below yield
            // nothing.
            yield break;
        }

        internal virtual IEnumerable<FunctionInfo> GetAllFunctions()
        {
            yield break;
        }

        /// <summary>
        /// Gets all the <see cref="ValueInfo"/> instances in the current object.
        /// </summary>
        public virtual IEnumerable<ValueInfo> GetAllVariableReferences()
        {
            yield break;
        }

        /// <summary>
        /// Gets all the <see cref="FieldReferenceInfo"/> instances which is not in an aggregate function in the current object.
        /// </summary>
        public virtual IEnumerable<FieldReferenceInfo> GetAllNonAggregateFieldReferences()
        {
            yield break;
        }

        /// <summary>
        /// Gets a <see cref="Boolean"/> value indicating whether the specified <see cref="FunctionInfo"/> is the same as the current instance.
        /// </summary>
        /// <param name="element">A <see cref="FunctionInfo"/> to be tested.</param>
        public bool IsSame(FunctionInfo element)
        {
            if (ReferenceEquals(this, element))
            {
                return true;
            }

            if (element == null)
            {
                return false;
            }

            // The runtime class must match as well as Type, so the casts to the argument classes
            // below cannot fail.
            if (this.Type != element.Type || this.GetType()!=element.GetType())
            {
                return false;
            }

            // Each block compares only the argument it names. An argument present on the other
            // side but missing here makes the functions differ.
            var oneArgFunction = this as OneArgFunctionInfo;
            if(oneArgFunction!=null)
            {
               var arg1 = oneArgFunction.Arg1;
               var arg1Other = ((OneArgFunctionInfo)element).Arg1;
               if (arg1 == null && arg1Other != null)
               {
                   return false;
               }

               if (arg1 != null && !arg1.IsSame(arg1Other))
               {
                   return false;
               }
            }

            var twoArgsFunction =this as TwoArgsFunctionInfo;
            if(twoArgsFunction!=null)
            {
               var arg2 = twoArgsFunction.Arg2;
            var arg2Other = ((TwoArgsFunctionInfo)element).Arg2;
               if (arg2 == null && arg2Other != null)
               {
                   return false;
               }

               if (arg2 != null && !arg2.IsSame(arg2Other))
               {
                   return false;
               }
            }

            var threeArgsFunction = this as ThreeArgsFunctionInfo;
            if (threeArgsFunction != null)
            {
                var arg3 = threeArgsFunction.Arg3;
                var arg3Other = ((ThreeArgsFunctionInfo)element).Arg3;
                if (arg3 == null && arg3Other != null)
                {
                    return false;
                }

                if (arg3 != null && !arg3.IsSame(arg3Other))
                {
                    return false;
                }
            }

            // Every compared argument matched, or the function has no arguments.
            return true;
        }
    }
}
