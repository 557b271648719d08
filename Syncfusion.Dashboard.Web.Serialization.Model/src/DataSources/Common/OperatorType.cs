/*
 * And (0) and AND (4) are separate members with different values, since enum names are
 * case-sensitive.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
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
        NOR,
    }
}
