/*
 * Node kinds, numbered by position from Folder (0, the unset value) through NamedSet (14).
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum NodeType
    {
        Folder,
        Table,
        View,
        StoredProcedure,
        TableValuedFunction,
        TableColumn,
        Parameter,
        Cube,
        MeasureGroup,
        Measure,
        Dimension,
        Hierarchy,
        Level,
        Member,
        NamedSet
    }
}
