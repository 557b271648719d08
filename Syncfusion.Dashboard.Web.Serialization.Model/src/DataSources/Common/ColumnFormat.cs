namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    /// <summary>
    /// Specifies Column Format
    /// </summary>
    public partial class ColumnFormat
    {
        /// <summary>
        /// Field that identifies the column, with an alias and visibility used for display.
        /// </summary>
        public string Id { get; set; }
        public string ColumnName { get; set; }
        public string AliasName { get; set; }
        public bool IsVisible { get; set; }
        public string DataType { get; set; }

        /// <summary>
        /// The field a result grid binds the column to.
        /// </summary>
        public string Field { get; set; }

        /// <summary>
        /// The header a result grid shows for the column.
        /// </summary>
        public string HeaderText { get; set; }
    }
}
