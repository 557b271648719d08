/*
 * Lists the kinds of dashboard information entries, numbered 0 to 6 in order; Container is 0 and
 * so the default value.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data
{
    public enum DashboardInfoType
    {
        Container,
        Widget,
        MasterFilterInfo,
        InitialFilterInfo,
        UnSupportedElements,
        RefreshSettingInfo,
        DashboardProperties
    }
}
