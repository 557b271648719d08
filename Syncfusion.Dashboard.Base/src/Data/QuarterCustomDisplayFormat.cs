/*
 * Quarter format choices; Default is 0, the unset QuarterDisplayFormats value.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum QuarterCustomDisplayFormat
    {
        Default,
        FullName,
        Abbreviation,
        Numeric,
        Custom,
    }
}
