using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Class that defines the properties of text run in Richtext editor control.
    /// </summary>
    public class RichTextRun
    {
        /// <summary>
        /// Backing field for HyperLink, which is only read from XML and never written back, so the
        /// value lives on in IsHyperlink.
        /// </summary>
        private bool hyperLink;

        /// <summary>
        /// Gets or sets value indicating BackgroundColor property for text
        /// </summary>
        [XmlAttribute]
        public string BackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets value indicating weather the text is bold or not
        /// </summary>
        [XmlAttribute]
        public bool Bold { get; set; }

        /// <summary>
        /// Gets or sets value indicating  FontFamily property for text
        /// </summary>
        [XmlAttribute]
        public string FontFamily { get; set; }

        /// <summary>
        /// Gets or sets value indicating FontSize property for text
        /// </summary>
        [XmlAttribute]
        public double FontSize { get; set; }

        /// <summary>
        /// Gets or sets value indicating Foreground Color property
        /// </summary>
        [XmlAttribute]
        public string ForegroundColor { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether the text has Hyperlink or not
        /// </summary>
        [XmlAttribute]
        public bool IsHyperlink { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether the text has Hyperlink or not
        /// </summary>
        [XmlAttribute]
        public bool HyperLink
        {
            get
            {
                return this.hyperLink;
            }

            // XmlSerializer calls this setter when it reads a HyperLink attribute, which carries
            // the older name into IsHyperlink.
            set
            {
                this.hyperLink = value;

                // Only true is copied, so a false HyperLink read after IsHyperlink="true" leaves
                // the link flag set; attribute order in the XML does not matter for that case.
                if (this.hyperLink)
                {
                    this.IsHyperlink = this.hyperLink;
                }
            }
        }

        /// <summary>
        /// Gets or sets value indicating the hyperlink data
        /// </summary>
        public RichTextHyperlinkModel HyperlinkData { get; set; }

        /// <summary>
        /// Gets or sets value indicating weather the text is Italic or not
        /// </summary>
        [XmlAttribute]
        public bool Italic { get; set; }

        /// <summary>
        /// Gets or sets value indicating  the text in the run
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets value indicating Underline property for text
        /// </summary>
        [XmlAttribute]
        public bool Underline { get; set; }

        /// <summary>
        /// Check weather to serialize HyperLink property
        /// </summary>
        /// <returns>True if the property is serialized. Otherwise, false.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeHyperLink()
        {
            // Always false, so HyperLink is read on load but never written; saved files carry only
            // IsHyperlink.
            return false;
        }
    }
}
