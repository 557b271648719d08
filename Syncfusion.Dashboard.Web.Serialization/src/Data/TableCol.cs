namespace Syncfusion.Dashboard.Web.Serialization.Data
{
    /// <summary>
    /// A column as the designer lists it. The preview and query-schema lists fill Name, ID and IsVisible; the
    /// column list of a data set fills ColumnName, Id and Visibility. Both sets reach the client under their own names.
    /// </summary>
    public class TableCol
    {
        public string Name { get; set; }

        public string ColumnName { get; set; }

        public string AliasName { get; set; }

        public string DataType { get; set; }

        public string DefaultDataType { get; set; }

        public string ID { get; set; }

        public string Id { get; set; }

        public string TableId { get; set; }

        public string TableName { get; set; }

        public string sourceTableId { get; set; }

        public bool IsVisible { get; set; }

        public bool Visibility { get; set; }

        public bool IsExpression { get; set; }

        public bool IsAggregatedExpression { get; set; }
    }
}
