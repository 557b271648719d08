/*
 * ODBC database kinds; None is 0, the value when unset.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum OdbcDbmsType
    {
        None,
        MsSql,
        MySql,
        Oracle,
        MsAccess,
        Hive,
        DashMpp,
        Exasol
    }
}
