/*
 * Initial date kinds; Basic is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Filter
{
    public enum InitialDateType
    {
        Basic,
        Exact,
        Relative
    }
}
