/*
 * Names that differ only in case are separate members, numbered separately.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum DsnType
    {
        UserDsn,
        SystemDsn,
        UserDSN,
        SystemDSN,
        None
    }
}
