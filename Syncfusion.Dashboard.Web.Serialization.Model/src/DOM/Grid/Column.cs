namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid
{
    /// <summary>
    /// Column class.
    /// </summary>
    public class Column
    {
        /// <summary>
        /// get and set ColumnType
        /// </summary>
        public string ColumnType { get; set; }

        /// <summary>
        /// get and set DisplayName.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// get and set UniqueColumnName.
        /// </summary>
        public string UniqueColumnName { get; set; }
    }
}
