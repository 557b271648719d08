/*
 * Top-or-bottom choice; Top is 0 and so the default value, Bottom is 1.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    public enum TopNCondition
    {
        Top,
        Bottom
    }
}
