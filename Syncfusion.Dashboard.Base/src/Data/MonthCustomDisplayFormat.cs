/*
 * Month format choices; Default is 0, the unset MonthDisplayFormats value.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum MonthCustomDisplayFormat
    {
        Default,
        FullName,
        Abbreviation,
        FirstLetter,
        Numeric,
        NumericWithZeros,
        Custom,
    }
}
