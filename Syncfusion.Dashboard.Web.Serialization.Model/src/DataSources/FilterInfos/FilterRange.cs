/*
 * Top is 0 and the default, Bottom is 1; the trailing comma adds no member.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    public enum FilterRange
    {
        Top,
        Bottom,
    }
}
