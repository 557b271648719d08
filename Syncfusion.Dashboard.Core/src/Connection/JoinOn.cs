using System.Linq;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Properties;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Encapsulation for Join ON predicate block
    /// </summary>
    public class JoinOn : ICloneable<JoinOn>, IValidable, ISimilarCheckable<JoinOn>
    {
        /// <summary>
        /// Create a new instance of the Join on predicate object
        /// </summary>
        public JoinOn()
        {
            // New joins compare for equality and start with two empty field references.
            this.Operator = FunctionType.ISEQUAL;
            this.Field1 = new FieldReferenceInfo();
            this.Field2 = new FieldReferenceInfo();
            this.IsValueBased = false;
            this.Value = string.Empty;
        }

        /// <summary>
        /// Get or set the left part seleted for the JOIN seleted for join predicate
        /// </summary>
        public FieldReferenceInfo Field1 { get; set; }

        /// <summary>
        /// Get or set the seleted right part for the JOIN predicate
        /// </summary>
        public FieldReferenceInfo Field2 { get; set; }

        /// <summary>
        /// Get or set the comparison operator used for the current JOIN predicate
        /// </summary>
        public FunctionType Operator { get; set; }

        /// <summary>
        /// Get or set a value indicating whether the join uses values instead of fields
        /// </summary>
        public bool IsValueBased { get; set; }

        /// <summary>
        /// Get or set the comparison value
        /// </summary>
        public string Value { get; set; }

        /// <inheritdoc />
        public OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            var result = new OperationResult<bool>();

            // Only comparison functions are accepted here, which is a different set from the
            // filter functions.
            if (!FunctionExtensions.GetComparisonFunctions().Contains(this.Operator))
            {
                result.Exception = new DashboardException(
                    DashboardErrorCode.IQ_OperatorShouldBeComparison,
                    Resources.Err_ShouldBeComparisonFunction,
                    true);
                return result;
            }

            if (this.Field1 == null)
            {
                result.Exception = new DashboardParameterNullException("Field1");
                return result;
            }

            if (this.Field2 == null)
            {
                result.Exception = new DashboardParameterNullException("Field2");
                return result;
            }

            // Field2 is validated even when IsValueBased is set, and Value itself is never
            // validated.
            result = this.Field1.Validate(dashboard, query);
            if (result.HasError || !result.Result)
            {
                return result;
            }

            return this.Field2.Validate(dashboard, query);
        }

        /// <inheritdoc />
        public bool IsSame(JoinOn joinOn)
        {
            if (this == joinOn)
            {
                return true;
            }

            if (joinOn == null)
            {
                return false;
            }

            var field1Exists = this.Field1 != null;
            var field2Exists = this.Field2 != null;
            var otherField1Exists = joinOn.Field1 != null;
            var otherField2Exists = joinOn.Field2 != null;
            // Value is compared with ordinal, case-sensitive string equality.
            if (joinOn.Operator != this.Operator || field1Exists != otherField1Exists || field2Exists != otherField2Exists
                || joinOn.IsValueBased != this.IsValueBased || joinOn.Value != this.Value)
            {
                return false;
            }

            if (field1Exists && !this.Field1.IsSame(joinOn.Field1))
            {
                return false;
            }

            if (field2Exists && !this.Field2.IsSame(joinOn.Field2))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create a clone
        /// </summary>
        /// <returns></returns>
        public JoinOn Clone()
        {
            return new JoinOn
                       {
                           Field1 = this.Field1?.Clone(),
                           Field2 = this.Field2?.Clone(),
                           Operator = this.Operator,
                           IsValueBased = this.IsValueBased,
                           Value = this.Value
                       };
        }
    }
}
