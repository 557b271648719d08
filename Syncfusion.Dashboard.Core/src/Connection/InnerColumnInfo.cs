namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Column information as used in the <see cref="FilterInfo"/>
    /// </summary>
    public class InnerColumnInfo
    {
        /// <summary>
        /// Get the datatable identifier that this column references
        /// </summary>
        public string TableIdentifier { get; set; }

        /// <summary>
        /// Get the identifier of the column
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Get or set the QueryField referenced by the current <see cref="InnerColumnInfo"/>
        /// </summary>
        public QueryField SourceQueryField { get; set; }

        /// <summary>
        /// Get the name of the column
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Get or set a value indicating whether the field should have a format function applied to it
        /// </summary>
        public bool IsFormat { get; set; }

        /// <summary>
        /// Format is meaningful only together with IsFormat, and the two are copied together.
        /// </summary>
        public FunctionType Format { get; set; }

        /// <summary>
        /// Create a clone out of the current instance.
        /// </summary>
        /// <returns></returns>
        public InnerColumnInfo Clone()
        {
            // SourceQueryField is copied by reference, so the clone and the source point to the
            // same QueryField instance.
            return new InnerColumnInfo
                       {
                           Id = this.Id,
                           Name = this.Name,
                           SourceQueryField = this.SourceQueryField,
                           TableIdentifier = this.TableIdentifier,
                           Format = this.Format,
                           IsFormat = this.IsFormat
                       };
        }
    }
}
