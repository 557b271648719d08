namespace Syncfusion.Dashboard.Core.CustomColor
{
    /// <summary>
    /// Identifies the column that the color settings are based on, and its type.
    /// </summary>
    public class ColumnType
    {
        /// <summary>
        /// Field name.
        /// </summary>
        public string UniqueColumnName { get; set; }

        /// <summary>
        /// Key.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Selected column type.
        /// </summary>
        public ColorColumnType SelectedColumnType { get; set; }
    }
}
