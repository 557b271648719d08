using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Holds two independent paragraph lists of different types. Both start empty, and nothing here
    /// copies between them.
    /// </summary>
    public class FormattedText
    {
        private List<Paragraph> richTextParagraphs = new List<Paragraph>();
        public List<Paragraph> RichTextParagraphs
        {
            get { return richTextParagraphs; }
            set { richTextParagraphs = value; }
        }
        private List<RichTextParaGraph> paragraphs = new List<RichTextParaGraph>();
        public List<RichTextParaGraph> Paragraphs
        {
            get { return paragraphs; }
            set { paragraphs = value; }
        }
    }
    /// <summary>
    /// Text label widget. FormatText is null until assigned.
    /// </summary>
    public class LabelItem : DashboardItem
    {
        /// <summary>
        /// Gets or sets the RTF Contents for the LabelItem
        /// </summary>
        public FormattedText FormatText { get; set; }

        /// <summary>
        /// Gets or sets the highlighted color for the LabelItem
        /// </summary>
        public string HighlightedColor { get; set; }

        /// <summary>
        /// Gets or sets if the Label is of Title Type
        /// </summary>
        public bool IsTitle { get; set; }

        /// <summary>
        /// Gets or sets the text alignment of the LabelItem
        /// </summary>
        public string VerticalTextAlignment { get; set; }
    }
}
