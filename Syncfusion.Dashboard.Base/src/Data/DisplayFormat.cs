/*
 * Display choices; None is 0, so an unset value reads as None.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum DisplayFormat
    {
        None,
        FirstN,
        LastN,
        Default
    }
}
