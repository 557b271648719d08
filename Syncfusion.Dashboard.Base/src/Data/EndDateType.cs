/*
 * End-date choices; Never is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum EndDateType
    {
        Never,
        AfterNthOccurrences,
        On
    }
}
