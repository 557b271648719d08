/*
 * Two filter schemes; All is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Filter
{
    public enum FilterActionScheme
    {
        All,
        Selected
    }
}
