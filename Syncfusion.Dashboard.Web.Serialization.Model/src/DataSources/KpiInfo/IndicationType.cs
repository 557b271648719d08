/*
 * KPI indication direction with two members; GreaterIsGood is 0 and so the default value.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo
{
    public enum IndicationType
    {
        GreaterIsGood,
        LessIsGood
    }
}
