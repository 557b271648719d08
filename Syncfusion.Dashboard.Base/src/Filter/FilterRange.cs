/*
 * Two filter ranges: Top (0, the unset value) or Bottom.
 */
namespace Syncfusion.Dashboard.Base.Filter
{
    public enum FilterRange
    {
        Top,
        Bottom
    }
}
