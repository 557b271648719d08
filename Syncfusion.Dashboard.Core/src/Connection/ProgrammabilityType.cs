/*
 * Kind of programmability object; QueryTableFactory copies it from source tables.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    public enum ProgrammabilityType
    {
        Undefined,
        StoredProcedure,
        Function
    }
}
