/*
 * Logical operators; upper-case AND and OR are separate from And and Or.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum OperatorType
    {
        And,
        Or,
        AndNot,
        OrNot,
        AND,
        OR,
        NAND,
        NOR
    }
}
