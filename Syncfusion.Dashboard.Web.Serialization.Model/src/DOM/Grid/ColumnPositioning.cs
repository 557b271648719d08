namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid
{
    /// <summary>
    /// ColumnPositioning class.
    /// </summary>
    public class ColumnPositioning
    {
        /// <summary>
        /// get and set UniqueColumnName.
        /// </summary>
		public string UniqueColumnName { get; set; }

        /// <summary>
        /// get and set FieldName.
        /// </summary>
		public string FieldName { get; set; }

        /// <summary>
        /// get and set HeaderText.
        /// </summary>
		public string HeaderText { get; set; }

        /// <summary>
        /// get and set HeaderAlign.
        /// </summary>
		public string HeaderAlign { get; set; }

        /// <summary>
        /// get and set TextAlign.
        /// </summary>
        public string TextAlign { get; set; }
    }
}
