/*
 * Week-number format choices; Default is 0, the unset WeekNumberDisplayFormats value.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum WeekNumberCustomDisplayFormat
    {
        Default,
        Numeric,
        NumericWithZeros,
        Custom,
    }
}
