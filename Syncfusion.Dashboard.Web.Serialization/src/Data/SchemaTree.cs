using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.Serialization.Data
{
    /// <summary>
    /// The schema tree of one database: its schemas by name, in sorted order.
    /// </summary>
    public class DataBase
    {
        public SortedDictionary<string, Schema> Schemas { get; set; } = new SortedDictionary<string, Schema>();
    }

    /// <summary>
    /// The tables, views and procedures of one schema, each by name.
    /// </summary>
    public class Schema
    {
        public Schema()
        {
            Tables = new Dictionary<string, Table>();
            Viewes = new Dictionary<string, View>();
            Procedures = new Dictionary<string, Procedure>();
        }

        public Dictionary<string, Table> Tables { get; set; }

        public Dictionary<string, View> Viewes { get; set; }

        public Dictionary<string, Procedure> Procedures { get; set; }
    }

    /// <summary>
    /// The columns of a table by name.
    /// </summary>
    public class Table : Dictionary<string, Column>
    {
    }

    /// <summary>
    /// The columns of a view by name.
    /// </summary>
    public class View : Dictionary<string, Column>
    {
    }

    /// <summary>
    /// The parameters of a stored procedure by name.
    /// </summary>
    public class Procedure : Dictionary<string, ProcParameter>
    {
    }

    public class Column
    {
        public string Name { get; set; }

        public string DataType { get; set; }

        public bool IsNullable { get; set; }

        public bool IsPrimaryKey { get; set; }

        public bool IsForeignKey { get; set; }

        public ForeignKey ForeignKey { get; set; }
    }

    public class ProcParameter
    {
        public string Name { get; set; }

        public bool IsInput { get; set; }

        public string DataType { get; set; }
    }

    /// <summary>
    /// A foreign key column: the constraint, the column with its schema and table, and the column it refers to.
    /// </summary>
    public class ForeignKey
    {
        public string Constraint { get; set; }

        public string Field { get; set; }

        public string RelationField { get; set; }

        public string RelationSchema { get; set; }

        public string RelationTable { get; set; }

        public string Schema { get; set; }

        public string Table { get; set; }
    }

    public enum SQLDataType
    {
        SqlString,
        SqlGuid,
        SqlBoolean,
        SqlInteger,
        SqlDecimal,
        SqlDate,
        SqlBinary
    }
}
