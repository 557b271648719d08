/*
 * Twelve month choices for fiscal years, with Jan as the zero value.
 */
namespace Syncfusion.Dashboard.Core
{
    public enum FiscalYearFormat
    {
        Jan,

        Feb,

        Mar,

        Apr,

        May,

        Jun,

        Jul,

        Aug,

        Sep,

        Oct,

        Nov,

        Dec
    }
}
