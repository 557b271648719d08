/*
 * KPI display kinds numbered 0 to 4; None is 3, so the default value 0 is Value.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo
{
    public enum DisplayType
    {
        Value,
        Bar,
        ConditionalFormatting,
        None,
        Template
    }
}
