/*
 * Two connection options; TablesAndViews is 0, the value of an unset option.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum ConnectionOption
    {
        TablesAndViews,
        StoredProcedure
    }
}
