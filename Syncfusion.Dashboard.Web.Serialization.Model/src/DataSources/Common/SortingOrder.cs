/*
 * Sort orders; None is 2, so the default value 0 is Ascending.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    public enum SortingOrder
    {
        Ascending,
        Descending,
        None
    }
}
