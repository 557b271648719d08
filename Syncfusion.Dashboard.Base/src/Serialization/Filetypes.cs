namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Defines the <see cref="Filetypes" />
    /// </summary>
    public class Filetypes
    {
        /// <summary>
        /// Gets or sets the FileName
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the OriginalFileName
        /// </summary>
        public string OriginalFileName { get; set; }

        /// <summary>
        /// Gets or sets the FileType
        /// </summary>
        public FileType FileType { get; set; }

        /// <summary>
        /// Gets or sets the SeparatorType
        /// </summary>
        public SeparatorType SeparatorType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsCSVFirstRowHeader
        /// </summary>
        public bool IsCSVFirstRowHeader { get; set; }
    }
}
