/*
 * Lists the format names shared by the per-part format enums, under its own numbering.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum CustomTypeDisplayFormat
    {
        Default,
        FullName,
        Abbreviation,
        FirstLetter,
        TwelveHour,
        Numeric,
        NumericWithZeros,
        FourDigit,
        TwoDigit,
        Custom,
    }
}
