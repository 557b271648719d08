/*
 * Kinds of expression operand: literal value, field, or function.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    public enum ExpressionType
    {
        Value,
        Field,
        Function
    }
}
