/*
 * KPI calculation kinds numbered 0 to 4; AbsoluteVariation, not ActualValue, is the default value
 * 0.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo
{
    public enum KpiCalculationType
    {
        AbsoluteVariation,
        ActualValue,
        PercentageVariation,
        PercentageOfTarget,
        ValueAndPercentage
    }
}
