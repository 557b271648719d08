/*
 * The four SQL join kinds: inner, left, right and full outer.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    public enum JoinType
    {
        InnerJoin,
        LeftOuterJoin,
        RightOuterJoin,
        FullOuterJoin
    }
}
