using System.Xml.Serialization;
using System.Collections.Generic;
namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents the RichTextBlock's Paragraph
    /// </summary>
    public class RichTextParaGraph
    {
        /// <summary>
        /// Gets/sets text alignment of the paragraph
        /// </summary>
        [XmlAttribute]
        public string TextAlignment { get; set; }
        /// <summary>
        /// Gets or sets the list of RichTextRun
        /// </summary>
        public List<RichTextRun> Runs { get; set; }
    }

    /// <summary>
    /// Unlike RichTextParaGraph, whose Runs list is null until assigned, this type starts with an
    /// empty Runs list.
    /// </summary>
    public class Paragraph
    {
        private List<RichTextRun> runs = new List<RichTextRun>();

        public List<RichTextRun> Runs
        {
            get { return runs; }
            set { runs = value; }
        }

        /// <summary>
        /// Written as an XML attribute of the paragraph element, not as a child element.
        /// </summary>
        [XmlAttribute]
        public string TextAlignment { get; set; }
    }
}
