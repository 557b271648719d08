/*
 * Schedule frequencies, from Daily (0, the unset value) to Yearly.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum SchedulingType
    {
        Daily,
        Weekly,
        Monthly,
        Yearly
    }
}
