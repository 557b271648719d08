/*
 * Number scale choices, from Auto (0, the unset value) through Billions.
 */
namespace Syncfusion.Dashboard.Base.Data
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
