namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Encapsulation for Query declariation field
    /// </summary>
    public class QueryDeclarationField
    {
        /// <summary>
        /// Get or set the identifier of the <see cref="QueryDeclarationField"/>
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Get or set the data type information <see cref="DataTypeInfo"/> of the <see cref="QueryDeclarationField"/>.
        /// </summary>
        public DataTypeInfo Type { get; set; }

        public QueryDeclarationField Clone()
        {
            // Type is deep-cloned, so the copy does not share its DataTypeInfo with the source.
            return new QueryDeclarationField { Id = this.Id, Type = this.Type?.Clone() };
        }
    }
}
