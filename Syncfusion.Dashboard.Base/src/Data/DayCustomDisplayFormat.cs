/*
 * Day format choices; Default is 0, the unset DayDisplayFormats value.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum DayCustomDisplayFormat
    {
        Default,
        Numeric,
        NumericWithZeros,
        Custom,
    }
}
