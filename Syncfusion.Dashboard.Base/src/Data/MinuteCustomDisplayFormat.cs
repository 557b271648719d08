/*
 * Minute format choices; Default is 0, the unset MinuteDisplayFormats value.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum MinuteCustomDisplayFormat
    {
        Default,
        Numeric,
        NumericWithZeros,
        Custom,
    }
}
