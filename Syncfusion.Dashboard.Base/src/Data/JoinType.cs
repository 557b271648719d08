/*
 * Three join kinds; InnerJoin is 0, the value of an unset join.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum JoinType
    {
        InnerJoin,
        LeftOuterJoin,
        RightOuterJoin
    }
}
