/*
 * Whether an expression operation calculates a value or validates one.
 */
namespace Syncfusion.Dashboard.Core.DataSources.Expression
{
    public enum OperationType
    {
        Calculation,

        Validation
    }
}
