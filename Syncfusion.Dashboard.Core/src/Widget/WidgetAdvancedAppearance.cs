using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core.Widget
{
    /// <summary>
    /// Represents the appearance of a widget including additional settings such as title color alignement, export options
    /// </summary>
    public class WidgetAdvancedAppearance : WidgetAppearance
    {
        /// <summary>
        /// Creates a new instance of the <see cref="WidgetAdvancedAppearance"/> instance.
        /// </summary>
        /// <param name="showBorder">A value indicating if the title panel border must be shown around the widget.</param>
        /// <param name="cornerRadius">A value indicating the corner radius of the widget (including its titlebar).</param>
        /// <param name="enableComment">A value indicating if comments are supported with the widget.</param>
        /// <param name="titleAlignment">The alignment of the title inside the Header.</param>
        /// <param name="titleColor">The color (in Hexadecimal) of the title text</param>
        public WidgetAdvancedAppearance(bool showBorder = false, byte cornerRadius = 0,bool enableComment = true, WidgetTitleAlignment titleAlignment = WidgetTitleAlignment.Left, string titleColor = "#000000", bool showMaximize = true, bool csvExport = true, bool excelExport = true, bool imageExport = true, bool pdfExport = true)
            : base(showBorder,cornerRadius, enableComment)
        {
            this.TitleAlignment = titleAlignment;
            this.TitleColor = titleColor;
            this.ShowMaximize = showMaximize;
            this.CSVExport = csvExport;
            this.ExcelExport = excelExport;
            this.ImageExport = imageExport;
            this.PDFExport = pdfExport;
        }

        /// <summary>
        /// Gets the title control alignment of the title panel
        /// </summary>
        public WidgetTitleAlignment TitleAlignment { get; set; }

        /// <summary>
        /// Gets the text color of the title panel
        /// </summary>
        public string TitleColor { get; set; }

        /// <summary>
        /// Gets value indicates the maximize option visibility of the widget.
        /// </summary>
        public bool ShowMaximize { get; set; }

        /// <summary>
        /// Gets value indicates the CSV export option visibility of the widget.
        /// </summary>
        public bool CSVExport { get; set; }

        /// <summary>
        /// Gets value indicates the Excel export option visibility of the widget.
        /// </summary>
        public bool ExcelExport { get; set; }

        /// <summary>
        /// Gets value indicates the image export option visibility of the widget.
        /// </summary>
        public bool ImageExport { get; set; }

        /// <summary>
        /// Gets value indicates the PDF export option visibility of the widget.
        /// </summary>
        public bool PDFExport { get; set; }

        protected override WidgetAppearance BuildClone()
        {
            // A default instance is created here and every property is then copied onto it by
            // CloneProperties. A property added to this class must also be copied there, or clones
            // will silently keep its default value.
            return new WidgetAdvancedAppearance();
        }
        
        protected override void CloneProperties(WidgetAppearance clone)
        {
            base.CloneProperties(clone);
            // The type check lets a subclass clone that is not a WidgetAdvancedAppearance still
            // receive the base properties without failing.
            if (clone is WidgetAdvancedAppearance advApp)
            {
                advApp.ExcelExport = this.ExcelExport;
                advApp.PDFExport = this.PDFExport;
                advApp.ImageExport = this.ImageExport;
                advApp.CSVExport = this.CSVExport;
                advApp.ShowMaximize = this.ShowMaximize;
                advApp.TitleAlignment = this.TitleAlignment;
                advApp.TitleColor = this.TitleColor;
            }
            
        }
    }
}
