/*
 * Hour format choices; Default is 0, the unset HourDisplayFormats value.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum HourCustomDisplayFormat
    {
        Default,
        TwelveHour,
        Numeric,
        NumericWithZeros,
        Custom,
    }
}
