/*
 * How a data value is shown: plain number, currency or percent.
 */
namespace Syncfusion.Dashboard.Core.DataSources
{
    public enum DataValueFormat
    {
        Number,

        Currency,

        Percent
    }
}
