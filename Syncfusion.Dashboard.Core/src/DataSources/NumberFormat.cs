/*
 * Scale for displaying numbers: automatic, ones, or thousands up to billions.
 */
namespace Syncfusion.Dashboard.Core.DataSources
{
    public enum NumberFormat
    {
        Auto,

        Ones,

        Thousands,

        Millions,

        Billions
    }
}
