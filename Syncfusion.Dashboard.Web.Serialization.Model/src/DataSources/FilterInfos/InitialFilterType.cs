/*
 * Initial filter kinds numbered 0 to 3; Measure is 0 and the default, Date is 3.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    public enum InitialFilterType
    {
        Measure,
        Dimension,
        Boolean,
        Date
    }
}
