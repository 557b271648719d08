/*
 * Names four logical connectives, plain and negated, for combining conditions.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    public enum AndOrOperator
    {
        And,
        Or,
        AndNot,
        OrNot
    }
}
