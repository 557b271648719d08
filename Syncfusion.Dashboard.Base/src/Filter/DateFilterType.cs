/*
 * Range is 0; AtLeast/Atleast and AtMost/Atmost are separate members each.
 */
namespace Syncfusion.Dashboard.Base.Filter
{
    public enum DateFilterType
    {
        Range,
        AtLeast,
        AtMost,
        Atleast,
        Atmost
    }
}
