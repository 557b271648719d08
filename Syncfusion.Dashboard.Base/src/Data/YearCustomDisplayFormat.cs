/*
 * Year format choices; Default is 0, the unset YearDisplayFormats value.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum YearCustomDisplayFormat
    {
        Default,
        FourDigit,
        TwoDigit,
        Custom,
    }
}
