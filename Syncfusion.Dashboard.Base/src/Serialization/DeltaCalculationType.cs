/*
 * Variants that differ in casing or spelling, such as PercentageVariation and Percentagevariation,
 * are separate members with separate values.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum DeltaCalculationType
    {
        AbsoluteVariation,
        ActualValue,
        PercentageVariation,
        PercentageOfTarget,
        ValueAndPercentage,
        Percentagevariation,
        Percentageoftarget,
        ValueandPrecentage,
    }
}
