/*
 * Value format choices; Default is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum DataValueFormat
    {
        Default,
        Number,
        Currency,
        Percent,
    }
}
