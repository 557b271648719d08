/*
 * Sort direction, with Undefined as the default zero value.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    public enum QueryOrder
    {
        Undefined,

        Asc,

        Desc
    }
}
