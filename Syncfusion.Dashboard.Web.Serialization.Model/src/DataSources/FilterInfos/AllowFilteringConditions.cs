/*
 * Filter inclusion mode with two members; Include is 0 and so the default value.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    public enum AllowFilteringConditions
    {
        Include,
        Exclude
    }
}
