/*
 * Dimension filter conditions numbered 0 to 8; Inclusion is the default value 0 and NotEquals is
 * 8, after LessThan.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    public enum DimensionFilterCondition
    {
        Inclusion,
        StartsWith,
        EndsWith,
        Contains,
        NotContains,
        Equals,
        GreaterThan,
        LessThan,
        NotEquals
    }
}
