/*
 * Two target value kinds; Variance is 0, the unset value.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum TargetValueType
    {
        Variance,
        TargetValue
    }
}
