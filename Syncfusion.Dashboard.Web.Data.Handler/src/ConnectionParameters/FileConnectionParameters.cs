namespace Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters
{
    using Syncfusion.Dashboard.Web.Data.Handler.DataProviders;

    /// <summary>
    /// An Excel workbook source; each sheet is a table.
    /// </summary>
    public class ExcelConnectionParameters
    {
        /// <summary>
        /// Gets or sets the path of the uploaded file.
        /// </summary>
        public string FilePath { get; set; }
    }

    /// <summary>
    /// A JSON file source.
    /// </summary>
    public class JsonConnectionParameters
    {
        /// <summary>
        /// Gets or sets the path of the uploaded file.
        /// </summary>
        public string FilePath { get; set; }
    }

    /// <summary>
    /// A delimited text (CSV) file source; its first row holds the column names.
    /// </summary>
    public class CsvConnectionParameters
    {
        /// <summary>
        /// Gets or sets the path of the uploaded file.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets the field separator.
        /// </summary>
        public SeparatorType SeparatorType { get; set; }

        /// <summary>
        /// Gets or sets the name the user uploaded the file under; the table is named after it.
        /// </summary>
        public string FileName { get; set; }
    }
}
